/*
 * Stores balance numbers for costs, values, timings and difficulty, keyed by Level, Quality,
 * SecretLevel or Skill. DifficultyBySkill computes its score from enum integer values; every other
 * member is a lookup table. Any key combination missing from a table throws when read through the
 * indexer.
 */
using System.Collections.Generic;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.ResLib.Constants
{
    public static class GameConstants
    {
        /// <summary>
        /// The result is (quality + level) × 10 plus the skill's penalty, using the enums' integer
        /// values. For example, quality 2 and level 1 with Locksmith give 30 − 30 = 0. Skills
        /// without a penalty entry, such as Drive, Luck or Lookout, throw KeyNotFoundException.
        /// </summary>
        public static int DifficultyBySkill(Quality quality, Level level, Skill skill)
        {
            // This table is rebuilt on every call.
            var skillPenalty = new Dictionary<Skill, int>
            {
                { Skill.Electronics, -10 },
                { Skill.Locksmith, -30 },
                { Skill.Safecracker, -20 },
                { Skill.Thug, -10 }
            };

            return ((int)quality + (int)level) * 10 + skillPenalty[skill];
        }

        /// <summary>
        /// At each level the Second and Third tiers cost 2× and 4× the First; for example, Lvl3
        /// gives 250, 500 and 1000. The tuple element names on the right side don't change the
        /// type, so the assignment compiles.
        /// </summary>
        public static readonly Dictionary<(Level, SecretLevel), int> InfoCost = new Dictionary<(Level lvl, SecretLevel sLvl), int>()
        {
            { (Level.Lvl1, SecretLevel.First), 50 },
            { (Level.Lvl1, SecretLevel.Second), 100 },
            { (Level.Lvl1, SecretLevel.Third), 200 },
            { (Level.Lvl2, SecretLevel.First), 100 },
            { (Level.Lvl2, SecretLevel.Second), 200 },
            { (Level.Lvl2, SecretLevel.Third), 400 },
            { (Level.Lvl3, SecretLevel.First), 250 },
            { (Level.Lvl3, SecretLevel.Second), 500 },
            { (Level.Lvl3, SecretLevel.Third), 1000 },
            { (Level.Lvl4, SecretLevel.First), 500 },
            { (Level.Lvl4, SecretLevel.Second), 1000 },
            { (Level.Lvl4, SecretLevel.Third), 2000 },
        };

        /// <summary>
        /// Has one entry for each of the 20 level and quality pairs (4 levels × 5 qualities).
        /// Values rise with both keys, from 2 up to 130000 at Lvl4 FourStars.
        /// </summary>
        public static readonly Dictionary<(Level, Quality), int> ValueByQuality = new Dictionary<(Level, Quality), int>()
        {
            { (Level.Lvl1, Quality.NoStars), 2 },
            { (Level.Lvl1, Quality.OneStar), 200 },
            { (Level.Lvl1, Quality.TwoStars), 1500 },
            { (Level.Lvl1, Quality.ThreeStars), 3000 },
            { (Level.Lvl1, Quality.FourStars), 6000 },
            { (Level.Lvl2, Quality.NoStars), 10 },
            { (Level.Lvl2, Quality.OneStar), 500 },
            { (Level.Lvl2, Quality.TwoStars), 3000 },
            { (Level.Lvl2, Quality.ThreeStars), 8000 },
            { (Level.Lvl2, Quality.FourStars), 15000 },
            { (Level.Lvl3, Quality.NoStars), 50 },
            { (Level.Lvl3, Quality.OneStar), 1000 },
            { (Level.Lvl3, Quality.TwoStars), 5000 },
            { (Level.Lvl3, Quality.ThreeStars), 15000 },
            { (Level.Lvl3, Quality.FourStars), 30000 },
            { (Level.Lvl4, Quality.NoStars), 100 },
            { (Level.Lvl4, Quality.OneStar), 2000 },
            { (Level.Lvl4, Quality.TwoStars), 10000 },
            { (Level.Lvl4, Quality.ThreeStars), 40000 },
            { (Level.Lvl4, Quality.FourStars), 130000 },
        };

        /// <summary>
        /// Matches NextBlueprintCosts only at Lvl1 (200). From Lvl2 upward the values are lower:
        /// 2000 against 5000.
        /// </summary>
        public static Dictionary<Level, int> BlueprintCosts = new Dictionary<Level, int>
        {
            { Level.Lvl1, 200 },
            { Level.Lvl2, 2000 },
            { Level.Lvl3, 10000 },
            { Level.Lvl4, 50000 }
        };

        /// <summary>
        /// Sell is exactly half of Buy at every level.
        /// </summary>
        public static Dictionary<Level, (int Buy, int Sell)> ItemCosts = new Dictionary<Level, (int Buy, int Sell)>
        {
            { Level.Lvl1, (100, 50) },
            { Level.Lvl2, (500, 250) },
            { Level.Lvl3, (1000, 500) },
            { Level.Lvl4, (5000, 2500) }
        };

        public static Dictionary<Level, int> NextBlueprintCosts = new Dictionary<Level, int>
        {
            { Level.Lvl1, 200 },
            { Level.Lvl2, 5000 },
            { Level.Lvl3, 20000 },
            { Level.Lvl4, 100000 }
        };

        public static Dictionary<Level, int> NpcCost = new Dictionary<Level, int>
        {
            { Level.Lvl1, 500 },
            { Level.Lvl2, 1000 },
            { Level.Lvl3, 2000 },
            { Level.Lvl4, 4000 }
        };

        /// <summary>
        /// This is the longest of the three timing tables; each quality takes at least as many
        /// seconds here as in the Simple or Standard tables.
        /// </summary>
        public static Dictionary<Quality, int> SecondsThroughComplex = new Dictionary<Quality, int>
        {
            { Quality.NoStars, 30 },
            { Quality.OneStar, 40 },
            { Quality.TwoStars, 60 },
            { Quality.ThreeStars, 80 },
            { Quality.FourStars, 120 }
        };

        /// <summary>
        /// NoStars and OneStar share the same 5 seconds, so the first step up in quality adds no
        /// time.
        /// </summary>
        public static Dictionary<Quality, int> SecondsThroughSimple = new Dictionary<Quality, int>
        {
            { Quality.NoStars, 5 },
            { Quality.OneStar, 5 },
            { Quality.TwoStars, 10 },
            { Quality.ThreeStars, 20 },
            { Quality.FourStars, 30 }
        };

        /// <summary>
        /// OneStar and TwoStars both take 20 seconds.
        /// </summary>
        public static Dictionary<Quality, int> SecondsThroughStandard = new Dictionary<Quality, int>
        {
            { Quality.NoStars, 10 },
            { Quality.OneStar, 20 },
            { Quality.TwoStars, 20 },
            { Quality.ThreeStars, 25 },
            { Quality.FourStars, 30 }
        };

        /// <summary>
        /// This field is not readonly, so any code can reassign it at runtime.
        /// </summary>
        public static int StartingSkillPoints = 20;
    }
}
