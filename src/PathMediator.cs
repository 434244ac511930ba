using System.Collections.Generic;

public static class PathMediator
{
    /// <summary>
    /// Unique ids of the animals available on the path.
    /// </summary>
    public static HashSet<int> AvailableAnimals { get; } = new HashSet<int>();

    public static void AddAvailableAnimal(int uniqueId)
    {
        AvailableAnimals.Add(uniqueId);
    }
}
