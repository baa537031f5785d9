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
        /// True from Start up to, but not including, End.
        /// </summary>
        public bool Contains(TimeSpan currentTime)
        {
            return currentTime >= this.Start && currentTime < this.End;
        }
    }
}
