/*
 * A Person that also carries an NpcCharacter value.
 */
using System;

using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

using Core.Common;

namespace BlueprintGame.Entities.People
{
    [Serializable]
    public class Npc : Person
    {
        public NpcCharacter NpcCharacter { get; set; }
    }
}
