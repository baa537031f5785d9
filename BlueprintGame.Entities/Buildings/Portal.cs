/*
 * Links two rooms through a door in a given direction and shows the door's state as text.
 */
using System;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Portal
    {
        public Direction Direction { get; set; }
        public Door Door { get; set; }
        public Guid DoorID { get; set; }
        public Room FromRoom { get; set; }
        public Room ToRoom { get; set; }

        public override string ToString()
        {
            // Door must be set, because both this method and Status read it.
            return $"{this.Door.DoorType} ({Direction}): {Status()}";
        }

        private string Status()
        {
            // An open door reads "Open" whatever its obstruction. Otherwise an obstruction makes
            // it "Locked", and no obstruction leaves it "Unlocked".
            if (this.Door.IsOpen)
                return "Open";
            return this.Door.Obstruction != null ? "Locked" : "Unlocked";
        }
    }
}
