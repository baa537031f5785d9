/*
 * Presents a Secret as job information with a text and a cost. Its level, category, pencil colour
 * and known flag are read straight from OriginalSecret.
 */
using System;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class JobInfo
    {
        public string Info { get; set; }
        public int InfoCost { get; set; }
        public SecretLevel InfoLevel => this.OriginalSecret.Level;
        /// <summary>
        /// Writes through to OriginalSecret, so marking this info known also marks every other
        /// holder of that same Secret object as known. OriginalSecret must be set before any of
        /// these members is read.
        /// </summary>
        public bool IsKnown { get => this.OriginalSecret.IsKnown; set => this.OriginalSecret.IsKnown = value; }
        public JobInfoType JobInfoType => this.OriginalSecret.Category;
        public Secret OriginalSecret { get; set; }
        public PencilColor? PencilColor => this.OriginalSecret.PencilColor;
    }
}
