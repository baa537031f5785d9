/*
 * One finished run's score record, which ToString renders as a single text line.
 */
using System;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities
{
    [Serializable]
    public class HighScore
    {
        public BackgroundType Background { get; set; }
        public string BuildingName { get; set; }
        public int CashEarned { get; set; }
        public string CharacterName { get; set; }
        public DateTime FinishedAt { get; set; }
        public string FinishedAtText => FinishedAt.ToShortDateString();
        public string TimedFinished { get; set; }

        public override string ToString()
        {
            // BuildingName must not be null, or ToUpper throws. For example, a building named
            // "bank" with 500 cash gives a line starting "[BANK]" and containing "500 - " followed
            // by the short date, a hyphen and TimedFinished.
            return $"[{BuildingName.ToUpper()}] {CharacterName} ({Background}): {CashEarned} - {FinishedAtText}-{TimedFinished}";
        }
    }
}
