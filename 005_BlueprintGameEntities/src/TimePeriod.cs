using System;

namespace BlueprintGame.Entities
{
    /// <summary>
    /// Interval of job time between Start and End.
    /// </summary>
    [Serializable]
    public class TimePeriod
    {
        public TimePeriod(TimeSpan start, TimeSpan end)
        {
            this.Start = start;
            this.End = end;
        }

        public TimeSpan End { get; set; }

        public TimeSpan Start { get; set; }

        /// <summary>
        /// Checks only the upper bound: any time before End counts, even one before Start.
        /// </summary>
        public bool Contains(TimeSpan currentTime)
        {
            return currentTime < this.End;
        }
    }
}
