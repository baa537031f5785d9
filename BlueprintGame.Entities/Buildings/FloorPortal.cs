/*
 * Links a room on one floor to a room on another. Floors and Rooms build a new two-element array
 * on each read, with the "from" side first.
 */
using System;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class FloorPortal
    {
        public Floor[] Floors => new[] { this.FromFloor, this.ToFloor };

        public Floor FromFloor { get; set; }

        public Room FromRoom { get; set; }
        public Guid ID { get; set; }

        public Room[] Rooms => new[] { this.FromRoom, this.ToRoom };
        public Floor ToFloor { get; set; }

        public Room ToRoom { get; set; }
    }
}
