/*
 * Describes one floor under construction: jagged arrays of rooms and of horizontal and vertical
 * doors. It also has factory methods that create doors and rooms for the floor.
 */
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings.MetaData
{
    public class PreFloor
    {
        public Door[][] HorizontalDoors;
        public Level Level;
        public PreRoom[][] PreRooms;
        public Door[][] VerticalDoors;

        public PreFloor(Level level)
        {
            Level = level;
        }

        public string FloorNumbering { get; set; }

        public Door CreateDoor()
        {
            // The door, outside-door and vault-door factories differ only in DoorType. Each one
            // copies this floor's Level onto the new door.
            return new Door(DoorType.Door, null)
            {
                Level = Level
            };
        }

        public Door CreateOutsideDoor()
        {
            return new Door(DoorType.MainDoor, null)
            {
                Level = Level
            };
        }

        public PreRoom CreateRoom(string text)
        {
            // A new room starts with an empty container array and this floor's Level.
            return new PreRoom(text, new Container[] { })
            {
                Level = Level
            };
        }

        public PreRoom CreateStartRoom(string text)
        {
            // Uses the PreRoom constructor that takes two boolean flags instead of a container
            // array, and sets no Level.
            return new PreRoom(text, true, true);
        }

        public Door CreateVaultDoor()
        {
            return new Door(DoorType.VaultDoor, null)
            {
                Level = Level
            };
        }
    }
}
