/*
 * Tracks one person during a job: current floor, room and time, getaway-car state, and a map from
 * time to room. CurrentTime starts at zero and the map starts empty. Each time key holds only one
 * room.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;


using BlueprintGame.Entities.Buildings;

namespace BlueprintGame.Entities.People
{
    [Serializable]
    public class JobStatus
    {
        public JobStatus()
        {
            this.CurrentTime = new TimeSpan();
            this.RoomTransitions = new Dictionary<TimeSpan, Room>();
        }

        public Floor CurrentFloor { get; set; }
        public Room CurrentRoom { get; set; }
        public TimeSpan CurrentTime { get; set; }
        public bool InGetawayCar { get; set; }
        public Dictionary<TimeSpan, Room> RoomTransitions { get; set; }
    }
}
