/*
 * Serializable game settings: whether to hide the intro, a high-score list that starts empty, a
 * nullable last save slot, and the resolution and screen size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities
{
    [Serializable]
    public class GameOptions
    {
        public GameOptions()
        {
            this.HighScores = new List<HighScore>();
        }

        public bool HideIntro { get; set; }
        public List<HighScore> HighScores { get; set; }
        public int? LastSaveSlot { get; set; }
        public Resolution Resolution { get; set; }
        public Size ScreenSize { get; set; }
    }
}
