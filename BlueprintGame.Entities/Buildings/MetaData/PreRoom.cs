/*
 * Builds the contents of one room as a fluent chain. Each Add call creates a Container with its
 * valuables, lock or alarm obstruction and optional Alarmed trigger, appends it to Containers,
 * remembers it in _lastContainer and returns the same PreRoom. The modifier calls (AddValuable,
 * SecretAlarm, SecretContainer, SecretValuables, SetLocation, SetOpen) change only that last
 * container, so each must come right after the Add it belongs to. Values, difficulties and
 * obstruction levels are computed from the Level field at the moment each Add runs, so Level has
 * to be assigned before the chain starts. Open times come from SecondsThroughStandard, except the
 * Thug route on cases, which uses SecondsThroughSimple.
 */
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

using static BlueprintGame.ResLib.Constants.GameConstants;

namespace BlueprintGame.Entities.Buildings.MetaData
{
    /// <summary>
    /// Holds a room's text, its two flags, its Level and an ordered container list; Add calls
    /// append in call order, after any containers passed to the constructor.
    /// </summary>
    public class PreRoom
    {
        #region Fields

        /// <summary>
        /// Set only by the second constructor; the params constructor leaves it false.
        /// </summary>
        public bool IsOutside;

        /// <summary>
        /// False in both constructors unless the second one is given true through its optional
        /// argument.
        /// </summary>
        public bool IsStartRoom;

        /// <summary>
        /// Read by every Add call except AddElevator and AddVideoSurveillance, to price valuables
        /// and rate obstructions. Neither constructor sets it, so assign it before the first Add;
        /// reassigning it later does not change containers already built.
        /// </summary>
        public Level Level;

        /// <summary>
        /// Room text passed to both constructors and stored as given.
        /// </summary>
        public string Text;

        /// <summary>
        /// Cursor for the fluent modifiers: it points at the container made by the most recent Add
        /// call (AddValuable reuses it rather than moving it). Neither constructor sets it, so it
        /// stays null until the first Add, and containers passed to the params constructor can
        /// never be reached through it.
        /// </summary>
        private Container _lastContainer;
        #endregion
        #region Constructors

        /// <summary>
        /// Wraps containers that are already built; ToList copies the array into a new list, so
        /// later changes to the array do not reach Containers. IsOutside and IsStartRoom stay
        /// false.
        /// </summary>
        public PreRoom(string text, params Container[] containers)
        {
            Text = text;
            Containers = containers.ToList();
        }

        /// <summary>
        /// Starts with an empty container list, ready for an Add chain.
        /// </summary>
        public PreRoom(string text, bool isOutside, bool isStartRoom = false)
        {
            Text = text;
            IsOutside = isOutside;
            IsStartRoom = isStartRoom;
            // The list must exist before any Add, because every Add appends to it directly.
            Containers = new List<Container>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Add calls append to whatever list is assigned at the time of the call, so replacing the
        /// list midway splits a chain's containers across two lists.
        /// </summary>
        public List<Container> Containers { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The cabinet is guarded by an AlarmCentral obstruction in the Alarm slot,
        /// not by Obstruction. SetOpen on it leaves the cabinet still guarded.
        /// </summary>
        public PreRoom AddAlarmCabinet(Quality quality, AlarmGroup alarmGroup)
        {
            // Neither Alarmed nor Valuables is set here and no alarmDelay is taken; the alarm
            // group lives on the AlarmCentral obstruction itself.
            _lastContainer = new Container
            {
                ContainerType = ContainerType.AlarmCabinet,
                Alarm =
                    new AlarmCentral()
                    {
                        AlarmGroup = alarmGroup,
                        ObstructionType = ObstructionType.AlarmCentral,
                        Level = Level,
                        Quality = quality,
                        ObstructionRemovals = new List<ObstructionRemoval>()
                        {
                            new ObstructionRemoval()
                            {
                                // The only removal route is Electronics at the Standard time. Its
                                // difficulty depends on quality, the current Level and the skill
                                // together.
                                Difficulty = DifficultyBySkill(quality, Level, Skill.Electronics),
                                Seconds = SecondsThroughStandard[quality],
                                Skill = Skill.Electronics
                            },
                        }
                    }
            };
            // Appending and then returning this is what lets calls chain; the same two steps close
            // every Add method below.
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// alarmDelay only matters together with alarmGroup: without a group no Alarmed is created
        /// and the delay is dropped. The same rule holds for every builder that takes both
        /// arguments.
        /// </summary>
        public PreRoom AddAntiqueInCase(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            // The base value is looked up by the (Level, quality) pair in ValueByQuality and then
            // passed through Dice.AddVariance with 50, so identical calls can yield different
            // values on each build. Every Add that creates a valuable uses this same formula.
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Case,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Antique, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            // A case can be opened in two ways. Thug uses the Simple time
                            // table while Locksmith uses the Standard one, so the Thug
                            // route through a case can take a different time.
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Locksmith),
                            Seconds =  SecondsThroughStandard[quality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty =  DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds =  SecondsThroughSimple[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// A desk holds one cash valuable behind a lock that either Locksmith or Thug can remove.
        /// </summary>
        public PreRoom AddCashInDesk(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Desk,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Cash, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            // Unlike on a case, both routes here use the Standard time table, so
                            // the two routes take the same seconds; only DifficultyBySkill, which
                            // takes the skill, can set them apart.
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Locksmith),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty = DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds =  SecondsThroughStandard[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Safe holding one cash valuable, priced by the same formula as the case and desk
        /// builders.
        /// </summary>
        public PreRoom AddCashInSafe(Quality quality,
            AlarmGroup? alarmGroup = null,
            TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Safe,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Cash, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            // A safe has only one route, Safecracker, so players without
                            // that skill cannot open it.
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Safecracker),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Safecracker
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Lets the lock's quality differ from the coins' quality; the valuable's Value and Quality
        /// still come from quality.
        /// </summary>
        public PreRoom AddCoinsInCase(Quality quality,
            AlarmGroup? alarmGroup = null,
            TimeSpan? alarmDelay = null,
            Quality? obstructionQuality = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            // Falls back to quality when no override is given. Example: quality Q1 with
            // obstructionQuality Q2 prices the coins from (Level, Q1) but rates the lock's
            // Quality, both difficulties and both open times from Q2; with the override omitted,
            // all of them use Q1.
            var _obstructionQuality = obstructionQuality ?? quality;

            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Case,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Coins, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = _obstructionQuality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            // Both routes use _obstructionQuality rather than quality so that they
                            // match the lock's Quality set just above.
                            Difficulty =
                            DifficultyBySkill(_obstructionQuality, Level, Skill.Locksmith),
                            Seconds =  SecondsThroughStandard[_obstructionQuality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty =  DifficultyBySkill(_obstructionQuality, Level, Skill.Thug),
                            Seconds =  SecondsThroughSimple[_obstructionQuality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Same shape as AddCashInSafe with coins instead of cash: a single Safecracker route at
        /// the Standard time.
        /// </summary>
        public PreRoom AddCoinsInSafe(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Safe,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Coins, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Safecracker),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Safecracker
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Builds an Elevator linked to another floor through floorPortalID. No Obstruction or
        /// Valuables is assigned, so only the optional alarm guards it. When alarmSecret is given,
        /// AlarmSecret is filled directly with the Security category, which SecretAlarm would
        /// otherwise do in a separate call.
        /// </summary>
        public PreRoom AddElevator(Guid floorPortalID, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null, (SecretLevel, PencilColor)? alarmSecret = null)
        {
            // Stored in _lastContainer like any other container, so SecretAlarm or SetLocation can
            // still follow; a later SecretAlarm replaces the secret set here.
            _lastContainer = new Elevator()
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                AlarmSecret = alarmSecret != null
                ? new Secret()
                {
                    Level = alarmSecret.Value.Item1,
                    PencilColor = alarmSecret.Value.Item2,
                    Category = JobInfoType.Security
                }
                : null,
                ContainerType = ContainerType.Elevator,
                FloorPortalID = floorPortalID
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// A lockable desk with an empty Valuables list for AddValuable to fill afterwards; its
        /// lock routes match AddCashInDesk.
        /// </summary>
        public PreRoom AddEmptyDesk(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Desk,
                Valuables = new List<Valuable>(),
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Locksmith),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty = DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// A safe with a Safecracker-only lock at the Standard time and no valuable of its own.
        /// </summary>
        public PreRoom AddEmptySafe(Quality quality,
            AlarmGroup? alarmGroup = null,
            TimeSpan? alarmDelay = null)
        {
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Safe,
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Safecracker),
                            Seconds =  SecondsThroughStandard[quality],
                            Skill = Skill.Safecracker
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Case with one jewelery valuable; like every case here, Thug opens it on the Simple time
        /// table while Locksmith uses the Standard one.
        /// </summary>
        public PreRoom AddJeweleryInCase(Quality quality,
            AlarmGroup? alarmGroup = null,
            TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Case,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Jewelery, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Locksmith),
                            Seconds =  SecondsThroughStandard[quality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty =  DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds =  SecondsThroughSimple[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Desk variant: Locksmith and Thug both use the Standard table, as in the other desks.
        /// </summary>
        public PreRoom AddJeweleryInDesk(Quality quality,
            AlarmGroup? alarmGroup = null,
            TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Desk,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Jewelery, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Locksmith),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Locksmith
                        },
                        new ObstructionRemoval
                        {
                            Difficulty = DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Safe variant with no quality override as in AddCoinsInCase, so the lock and the jewelery
        /// share one quality.
        /// </summary>
        public PreRoom AddJeweleryInSafe(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Safe,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Jewelery, Value = value, Quality = quality }
                },
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.Lock,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Safecracker),
                            Seconds = SecondsThroughStandard[quality],
                            Skill = Skill.Safecracker
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// A painting gets no Obstruction, so nothing has to be removed and only the optional alarm
        /// stands in the way; SetOpen after it changes nothing.
        /// </summary>
        public PreRoom AddPainting(Quality quality, AlarmGroup? alarmGroup = null, TimeSpan? alarmDelay = null)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            _lastContainer = new Container
            {
                Alarmed = alarmGroup.HasValue ? new Alarmed(alarmGroup.Value, alarmDelay) : null,
                ContainerType = ContainerType.Painting,
                Valuables = new List<Valuable>
                {
                    new Valuable { ValuableType = ValuableType.Painting, Value = value, Quality = quality }
                },
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Disabling the video centre takes Thug at the Standard time. There is no alarm
        /// parameter.
        /// </summary>
        public PreRoom AddSurveillanceCenter(Quality quality)
        {
            // The container type is VideoBox while the obstruction type is SurveillanceCenter;
            // SecretContainer reads ContainerType and therefore files a secret on it under
            // Security.
            _lastContainer = new Container
            {
                ContainerType = ContainerType.VideoBox,
                Obstruction = new Obstruction
                {
                    ObstructionType = ObstructionType.SurveillanceCenter,
                    Level = Level,
                    Quality = quality,
                    ObstructionRemovals = new List<ObstructionRemoval>
                    {
                        new ObstructionRemoval
                        {
                            Difficulty =
                            DifficultyBySkill(quality, Level, Skill.Thug),
                            Seconds =  SecondsThroughStandard[quality],
                            Skill = Skill.Thug
                        }
                    }
                }
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Adds another valuable to the last container instead of creating a new container, priced
        /// by the same (Level, quality) formula. Containers is left as it is and _lastContainer
        /// keeps pointing at the same container, so repeated calls stack valuables in it.
        /// </summary>
        public PreRoom AddValuable(ValuableType valuableType, Quality quality)
        {
            var value = Dice.AddVariance(ValueByQuality[(Level, quality)], 50);
            // Requires a preceding Add in this chain whose container has a Valuables list, because
            // the constructors leave _lastContainer null.
            _lastContainer.Valuables.Add(new Valuable
            {
                ValuableType = valuableType,
                Value = value,
                Quality = quality
            });
            return this;
        }

        /// <summary>
        /// A bare camera with no obstruction, alarm or valuables. It does not read Level, so it can
        /// be added before Level is set.
        /// </summary>
        public PreRoom AddVideoSurveillance()
        {
            _lastContainer = new Container
            {
                ContainerType = ContainerType.VideoCamera
            };
            Containers.Add(_lastContainer);
            return this;
        }

        /// <summary>
        /// Attaches a Security-category secret about the alarm to the last container; before the
        /// first Add it does nothing.
        /// </summary>
        public PreRoom SecretAlarm(SecretLevel level, PencilColor? pencilColor = null)
        {
            if (_lastContainer is not null)
            {
                _lastContainer.AlarmSecret = new Secret
                {
                    Category = JobInfoType.Security,
                    Level = level,
                    PencilColor = pencilColor
                };
            }
            return this;
        }

        /// <summary>
        /// Attaches a secret about the last container itself, with its category chosen by container
        /// type; before the first Add it returns without change.
        /// </summary>
        public PreRoom SecretContainer(SecretLevel level, PencilColor? pencilColor = null)
        {
            if (_lastContainer is null)
            {
                return this;
            }
            else
            {
                // The map is rebuilt on each call. Only the eight listed types are keys, so a
                // container of any other type, such as the one AddElevator creates, makes the
                // lookup below throw KeyNotFoundException.
                var infoType = new Dictionary<ContainerType, JobInfoType>
                {
                    { ContainerType.AlarmCabinet, JobInfoType.Security},
                    { ContainerType.VideoBox, JobInfoType.Security },
                    { ContainerType.Desk, JobInfoType.Valuables },
                    { ContainerType.Safe, JobInfoType.Valuables },
                    { ContainerType.Case, JobInfoType.Valuables },
                    { ContainerType.Painting, JobInfoType.Valuables },
                    { ContainerType.VideoCamera, JobInfoType.Security },
                    { ContainerType.Till, JobInfoType.Valuables }
                };
                // AlarmCabinet, VideoBox and VideoCamera give the secret the Security category; the
                // rest give Valuables.
                var jobInfoType = infoType[_lastContainer.ContainerType];

                // Writes Secret, not AlarmSecret, so one container can carry both a container
                // secret and an alarm secret.
                _lastContainer.Secret = new Secret
                {
                    Category = jobInfoType,
                    Level = level,
                    PencilColor = pencilColor
                };
                return this;
            }
        }

        /// <summary>
        /// Gives each valuable already in the last container its own new Secret in the Valuables
        /// category. Valuables added by a later AddValuable get none, so call this after them.
        /// </summary>
        public PreRoom SecretValuables(SecretLevel level, PencilColor? pencilColor = null)
        {
            _lastContainer?.Valuables.ForEach(x => x.Secret = new Secret
            {
                Category = JobInfoType.Valuables,
                Level = level,
                PencilColor = pencilColor
            });
            return this;
        }

        /// <summary>
        /// Stores where in the room the last container sits; before the first Add it does nothing.
        /// </summary>
        public PreRoom SetLocation(ContainerLocation location)
        {
            if (_lastContainer is not null)
            {
                _lastContainer.Location = location;
            }
            return this;
        }

        /// <summary>
        /// Removes the lock, safe or surveillance obstruction from the last container while leaving
        /// its Alarmed trigger, its secrets and its valuables in place.
        /// </summary>
        public PreRoom SetOpen()
        {
            // Requires a preceding Add in this chain, since the constructors never set
            // _lastContainer.
            _lastContainer.Obstruction = null;
            return this;
        }
        #endregion
    }
}
