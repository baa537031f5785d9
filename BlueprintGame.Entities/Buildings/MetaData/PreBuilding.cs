/*
 * Gathers a building's setup data before it is built: level, blueprint cost, floors, floor
 * portals, images, descriptive texts per folder page and the police time limits.
 */
using System.Collections.Generic;
using System.Drawing;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings.MetaData
{
    public class PreBuilding
    {
        public PreBuilding(Level level)
        {
            Level = level;
            // The blueprint cost comes from a lookup by level and can be changed later through the
            // setter.
            BlueprintCost = GameConstants.BlueprintCosts[level];
            // FloorPortals and DescriptiveText start empty, but Floors stays null until a caller
            // assigns it.
            FloorPortals = new FloorPortal[0];
            DescriptiveText = new Dictionary<FolderInfoPage, string>();
        }

        public int BlueprintCost { get; set; }
        public BuildingType BuildingType { get; set; }
        public Dictionary<FolderInfoPage, string> DescriptiveText { get; set; }
        public FloorPortal[] FloorPortals { get; set; }
        public PreFloor[] Floors { get; set; }
        public Bitmap ItemImage { get; set; }
        public Level Level { get; set; }
        public string MapDescription { get; set; }
        public string Name { get; set; }
        public Bitmap PolaroidImage { get; set; }
        public PoliceTimeLimit PoliceTimeLimit { get; set; }
    }
}
