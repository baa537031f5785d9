/*
 * Pairs a door with two separate actions: one on the door itself and one for entering.
 */
using System;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class DoorStatus
    {
        public Door Door { get; set; }
        public AvailableAction DoorAction { get; set; }
        public AvailableAction EnterAction { get; set; }

    }
}
