/*
 * One floor of a building: its rooms, its doors and a numbering string. Both lists start empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

using BlueprintGame.ResLib;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Floor
    {
        public Floor()
        {
            this.Rooms = new List<Room>();
            this.Doors = new List<Door>();
        }

        public List<Door> Doors { get; set; }
        public String FloorNumbering { get; set; }
        public List<Room> Rooms { get; set; }
    }
}
