using System;

namespace BlueprintGame.ResLib
{
    public static class Dice
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Returns 1 to n.
        /// </summary>
        public static int Roll(int n)
        {
            lock (Random) return Random.Next(1, n + 1);
        }

        /// <summary>
        /// Returns value plus or minus up to percent % of it, never below 0.
        /// </summary>
        public static int AddVariance(int value, int percent)
        {
            int range = value * percent / 100;
            lock (Random) return Math.Max(0, value + Random.Next(-range, range + 1));
        }
    }
}
