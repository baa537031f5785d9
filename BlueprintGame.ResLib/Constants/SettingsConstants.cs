/*
 * Holds the options file name and maps save-slot keys to save file names. The keys are 0, 1, 10
 * and 11, not a contiguous range.
 */
using System.Collections.Generic;

namespace BlueprintGame.ResLib.Constants
{
    public static class SettingsConstants
    {
        public static readonly string OptionsFileName = "options.bin";
        public static readonly Dictionary<int, string> SaveGames = new Dictionary<int, string>
        {
            {0, "Savegame1.sav"},
            {1, "Savegame2.sav"},
            {10, "Savegame3.sav"},
            {11, "Savegame4.sav"}

        };
    }
}
