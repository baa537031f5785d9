/*
 * Wraps a list of NPCs that starts empty, so members can be added at once.
 */
using System;
using System.Collections.Generic;

using BlueprintGame.Entities.People;
using BlueprintGame.ResLib;

namespace BlueprintGame.Entities
{
    [Serializable]
    public class CrewMembers
    {
        public CrewMembers()
        {
            Crew = new List<Npc>();
        }

        public List<Npc> Crew { get; set; }
    }
}
