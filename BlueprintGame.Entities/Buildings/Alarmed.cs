/*
 * Assigns an alarm group and an optional delay to whatever holds it. The constructor leaves
 * AlarmStart null.
 */
using System;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Alarmed
    {
        public Alarmed(AlarmGroup alarmGroup, TimeSpan? delay = null)
        {
            this.AlarmGroup = alarmGroup;
            this.Delay = delay;
        }

        public AlarmGroup AlarmGroup { get; set; }

        public TimeSpan? AlarmStart { get; set; }
        public TimeSpan? Delay { get; set; }
    }
}
