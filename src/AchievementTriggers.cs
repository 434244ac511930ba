using System.Collections.Generic;

public static class AchievementTriggers
{
    /// <summary>
    /// Unique ids of the animals whose special-animal achievement is unlocked.
    /// </summary>
    public static HashSet<int> UnlockedSpecialAnimals { get; } = new HashSet<int>();

    public static void UnlockSpecialAnimal(int uniqueId)
    {
        UnlockedSpecialAnimals.Add(uniqueId);
    }
}
