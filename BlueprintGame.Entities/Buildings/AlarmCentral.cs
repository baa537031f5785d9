/*
 * A kind of Obstruction that also records which AlarmGroup it belongs to.
 */
using System;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class AlarmCentral : Obstruction
    {
        public AlarmGroup AlarmGroup { get; set; }
    }
}
