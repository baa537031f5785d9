/*
 * Turns a skill rating into dice-based results for a success percentage and for how long a task
 * takes.
 */
using BlueprintGame.ResLib;

namespace BlueprintGame.Business
{
    public static class SkillRoller
    {
        public static int GetSkillPercentageSuccess(int skillRating)
        {
            return Dice.Roll(skillRating + 1) - 1;
        }

        public static int? PerformSkillAndCalculateSeconds(int skillRating, int originalSeconds, int difficulty)
        {
            var difficultyRoll = Dice.Roll(100) + difficulty;
            
            // A higher roll is worse. With skill 60 and difficulty 10: a total above 120 fails and
            // returns null, 61 to 120 doubles the time, below 20 halves it, and 20 to 60 keeps it
            // unchanged.
            if (difficultyRoll > (skillRating * 2))
            {
                return null;
            }

            if (difficultyRoll > skillRating)
            {
                return originalSeconds * 2;
            }

            if (difficultyRoll < (skillRating / 3))
            {
                return originalSeconds / 2;
            }

            return originalSeconds;
        }
    }
}
