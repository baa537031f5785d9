/*
 * Describes a building that can be robbed: its floors, the portals between floors, gathered
 * JobInfos, info levels, texts and images. The constructor starts JobInfos and Floors as empty
 * lists. DescriptiveText, FloorPortals and InfoLevel start null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Building
    {
        public Building()
        {
            this.JobInfos = new List<JobInfo>();
            this.Floors = new List<Floor>();
        }

        public Floor ActiveFloor { get; set; }
        public int BlueprintCost { get; set; }
        public BuildingType BuildingType { get; set; }
        public string Description { get; set; }
        public Dictionary<FolderInfoPage, String> DescriptiveText { get; set; }
        public FloorPortal[] FloorPortals { get; set; }
        public List<Floor> Floors { get; set; }

        public DataTable InfoLevel { get; set; }
        public SecretLevel? InfoLevelObstacles { get; set; }
        public SecretLevel? InfoLevelSecurity { get; set; }
        public SecretLevel? InfoLevelValuables { get; set; }

        public bool IsRobbed { get; set; }
        public Image ItemImage { get; set; }
        public List<JobInfo> JobInfos { get; set; }
        public Level Level { get; set; }
        public string MapDescription { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Counts distinct JobInfoType values, not entries. For example, three infos of types A, A
        /// and B give 2.
        /// </summary>
        public int NrOfInformation => this.JobInfos.Select(x => x.JobInfoType).Distinct().Count();
        public Image PolaroidImage { get; set; }
        public PoliceTimeLimit PoliceTimeLimit { get; set; }
        /// <summary>
        /// Returns the position of ActiveFloor in Floors, or -1 when IndexOf does not find it, as
        /// with an unset floor.
        /// </summary>
        public int SelectedFloorNumber => this.Floors.IndexOf(this.ActiveFloor);

        public override String ToString()
        {
            return "Building: " + this.Name;
        }
    }
}
