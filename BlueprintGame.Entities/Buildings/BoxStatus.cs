/*
 * Serializable enumeration of three states: Busy, Smashed and Unlocked.
 */
using BlueprintGame.ResLib.Constants;
using System;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public enum BoxStatus
    {
        Busy,
        Smashed,
        Unlocked,
    }

}
