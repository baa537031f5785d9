/*
 * Plain data for a piece of secret information: category, level, known flag and an optional pencil
 * colour.
 */
using System;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Secret
    {
        public JobInfoType Category { get; set; }
        public bool IsKnown { get; set; }
        public SecretLevel Level { get; set; }
        public PencilColor? PencilColor { get; set; }
    }
}
