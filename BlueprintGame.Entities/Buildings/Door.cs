/*
 * Models a door or doorway whose hidden state can be reported through GetSecretInfo. Constructors
 * fix its type, open state and optional obstruction, and fluent setters attach an alarm, an alarm
 * secret or a lock afterwards. Each setter returns the same instance, so calls chain, as in new
 * Door(DoorType.Door).SetLock(q).SetAlarm(g). Lock difficulty reads the door's Level when the lock
 * is set, so a later change to Level does not alter an existing lock.
 */
namespace BlueprintGame.Entities.Buildings
{
    using System;
    using System.Collections.Generic;
    using BlueprintGame.ResLib.Constants;
    using BlueprintGame.ResLib.Enums;

    [Serializable]
    public class Door : Secretable
    {
        public Door()
            : this(DoorType.Door)
        {
        }

        public Door(DoorType doorType, bool isOpen)
            : this(doorType, null, isOpen)
        {
        }

        public Door(DoorType doorType, Obstruction obstruction = null)
            : this(doorType, obstruction, false)
        {
        }

        /// <summary>
        /// Every public constructor funnels here, so each instance gets a fresh ID and its own
        /// empty BusyPeriods list. Doors built with identical arguments still differ by ID.
        /// </summary>
        private Door(DoorType doorType, Obstruction obstruction, bool isOpen)
        {
            this.DoorType = doorType;
            this.Obstruction = obstruction;
            this.IsOpen = isOpen;
            this.ID = Guid.NewGuid();
            this.BusyPeriods = new List<TimePeriod>();
        }

        public Alarmed AlarmGroup { get; set; }

        public Secret AlarmSecret { get; set; }

        /// <summary>
        /// Get-only, so callers can add to or clear the list but cannot replace it.
        /// </summary>
        public List<TimePeriod> BusyPeriods { get; }

        public DoorType DoorType { get; set; }

        public Guid ID { get; set; }

        public bool IsOpen { get; set; }

        public bool IsStartingRoom { get; set; }

        public Obstruction Obstruction { get; set; }

        public override string GetSecretInfo()
        {
            // Formats the enum name, so a plain door reports "Hidden Door".
            return $"Hidden {this.DoorType}";
        }

        public Door SetAlarm(AlarmGroup alarmGroup, TimeSpan delay, (SecretLevel, PencilColor)? alarmSecret = null)
        {
            this.AlarmGroup = new Alarmed(alarmGroup, delay);
            // A null tuple leaves any earlier AlarmSecret in place rather than clearing it.
            if (alarmSecret != null)
            {
                this.AlarmSecret = new Secret()
                {
                    Category = JobInfoType.Obstacles,
                    Level = alarmSecret.Value.Item1,
                    PencilColor = alarmSecret.Value.Item2
                };
            }

            return this;
        }

        public Door SetAlarm(AlarmGroup alarmGroup, (SecretLevel, PencilColor)? alarmSecret = null)
        {
            // Same as the other overload, except Alarmed receives null instead of a delay.
            this.AlarmGroup = new Alarmed(alarmGroup, null);
            if (alarmSecret != null)
            {
                this.AlarmSecret = new Secret()
                {
                    Category = JobInfoType.Obstacles,
                    Level = alarmSecret.Value.Item1,
                    PencilColor = alarmSecret.Value.Item2
                };
            }

            return this;
        }

        public Door SetLock(Quality quality)
        {
            // Replaces any obstruction given to the constructor. Its single removal route uses the
            // Locksmith skill, with the time looked up by quality in the standard table.
            this.Obstruction = new Obstruction()
            {
                ObstructionType = ObstructionType.Lock, ObstructionRemovals = new List<ObstructionRemoval>()
                {
                    new ObstructionRemoval()
                    {
                        Difficulty = GameConstants.DifficultyBySkill(quality, this.Level, Skill.Locksmith), Seconds = GameConstants.SecondsThroughStandard[quality],
                        Skill = Skill.Locksmith
                    }
                }
            };

            return this;
        }

        public Door SetVaultLock(Quality quality)
        {
            // Uses the Safecracker skill and the complex time table instead of the standard one.
            this.Obstruction = new Obstruction()
            {
                ObstructionType = ObstructionType.Lock, ObstructionRemovals = new List<ObstructionRemoval>()
                {
                    new ObstructionRemoval()
                    {
                        Difficulty = GameConstants.DifficultyBySkill(quality, this.Level, Skill.Safecracker), Seconds = GameConstants.SecondsThroughComplex[quality],
                        Skill = Skill.Safecracker
                    }
                }
            };

            return this;
        }

        /// <summary>
        /// Shorthand for a doorway that starts open and has no obstruction.
        /// </summary>
        public static Door Opening() => new Door(ResLib.Enums.DoorType.Opening, true);
    }
}
