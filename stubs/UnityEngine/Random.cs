// Stand-in for the Unity engine's Random: one seed gives one sequence, which the save scrambling
// needs to undo itself.

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static int seed
        {
            set
            {
                _random = new System.Random(value);
            }
        }

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }
}
