/*
 * Describes a container: its valuables, busy time periods, alarm links, obstruction and location.
 * It gives two texts, a hidden-secret line and a one-line status summary that lists the valuables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using static BlueprintGame.ResLib.Dice;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Container : Secretable
    {
        public Container()
        {
            // Both lists start empty so the summary can enumerate them without a null check.
            // BusyPeriods has no setter, so callers can add to this list but never replace it.
            Valuables = new List<Valuable>();
            BusyPeriods = new List<TimePeriod>();
        }

        public ActionStatus? ActionStatus { get; set; }
        public AlarmCentral Alarm { get; set; }
        public Alarmed Alarmed { get; set; }

        public Secret AlarmSecret { get; set; }
        public List<TimePeriod> BusyPeriods { get; }
        public ContainerType ContainerType { get; set; }
        public ContainerLocation? Location { get; set; }
        public Obstruction Obstruction { get; set; }
        public List<Valuable> Valuables { get; set; }

        public override string GetSecretInfo()
        {
            return "Hidden " + ContainerType;
        }

        public override string ToString()
        {
            return $"{ContainerType}: {ActionStatus.AsString()}, contains {ValuableText()}";
        }

        private string ValuableText()
        {
            // An empty list yields "no valuables"; two items yield their two ValuableType names
            // joined by ", ".
            return !Valuables.Any() ? "no valuables" : string.Join(", ", Valuables.Select(x => x.ValuableType));
        }
    }
}
