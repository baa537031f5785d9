/*
 * Top-level serializable game state that ties together the active job and safe, buildings, items,
 * the player, NPCs and the last screen. No constructor is declared, so every list and reference
 * starts null and must be assigned before use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities
{
    [Serializable]
    public class WorldData
    {
        public ActiveJob ActiveJob { get; set; }
        public List<Item> AllItems { get; set; }
        public List<Building> Buildings { get; set; }
        public ActiveSafe ActiveSafe { get; set; }
        public Player Character { get; set; }
        public Person CurrentPerson { get; set; }
        public ScreenCanvas? LastScreen { get; set; }
        public List<Npc> Npcs { get; set; }
        public Level SelectedEquipmentPage { get; set; }

        public Image LastScreenshot { get; set; }
    }
}
