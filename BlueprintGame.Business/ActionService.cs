/*
 * Builds the actions a player can take on doors, portals and containers during a job. Each action
 * is an AvailableAction whose Result delegate applies the change and returns the seconds it took.
 * Which action is offered depends on the door or container state when the action is built
 * (obstruction, open flag, alarm, valuables), while the Result runs later and changes that state.
 * Skill actions share one pattern: GetActionSeconds rolls through SkillRoller, a non-null result
 * removes the obstruction, and a null result leaves it in place and charges double the base
 * seconds. Door and container Results each add a busy period that starts at the player's current
 * time, and some start an alarm through StartAlarm.
 */
using BlueprintGame.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.ResLib.Constants;
using Core.Common;

using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business
{
    /// <summary>
    /// Holds only constants, so each call builds fresh AvailableAction objects. Their Result
    /// lambdas capture the portal, container and player passed in, and act on those objects as they
    /// stand when Result is invoked.
    /// </summary>
    public class ActionService
    {
        /// <summary>
        /// Seconds charged both for getting into and for getting out of the getaway car in
        /// GetEnterAction.
        /// </summary>
        private const int _secondsToDriveAway = 3;
        /// <summary>
        /// Seconds for walking through an open portal; also the offset of the RoomTransitions key
        /// written on entry.
        /// </summary>
        private const int _secondsToEnter = 2;
        /// <summary>
        /// Fixed cost of opening or closing any door or vault door; no skill roll applies to
        /// either.
        /// </summary>
        private const int _secondsToOpenOrCloseDoor = 5;
        /// <summary>
        /// Fixed cost of StealSwag, no matter how many valuables the container holds.
        /// </summary>
        private const int SecondsToStealSwag = 5;

        /// <summary>
        /// Returns null while the player is in the getaway car, for car doors and for obstructed
        /// doors with no removal listed. Otherwise it returns exactly one action: unlock when
        /// obstructed, close when open, open when closed.
        /// </summary>
        public AvailableAction GetDoorAction(Portal portal, Person player)
        {
            var inGetawayCar = player.JobStatus.InGetawayCar;

            if (inGetawayCar)
            {
                // In the car only the car door's exit, built by GetEnterAction, is available.
                return null;
            }

            switch (portal.Door.DoorType)
            {
                case DoorType.Door:
                case DoorType.MainDoor:
                    // Checked before IsOpen, so an obstructed door is never offered open or close,
                    // whatever IsOpen holds.
                    if (portal.Door.Obstruction != null)
                    {
                        // Is Door locked?
                        if (portal.Door.Obstruction.ObstructionRemovals.Any())
                        {
                            // Only the first removal is offered, whatever its skill, unlike
                            // containers, which pick a removal by a required skill.
                            var unlock = portal.Door.Obstruction.ObstructionRemovals.First();
                            return new AvailableAction
                            {
                                Name = "Unlock door",
                                ActionChoice = ActionChoice.Locksmith,
                                ResultText = $"Tries to unlock the door to the {portal.Direction}",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    // The roll happens each time Result runs, whereas
                                    // ActiveSkillRating above was computed once, when the action
                                    // was built.
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        portal.Door.Obstruction = null;
                                    // Failure costs double and leaves the door locked: a removal
                                    // with Seconds 30 charges 60 seconds, and the same unlock is
                                    // offered again next time.
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        // An obstruction with no removals makes the door impassable, because
                        // neither unlock nor open is offered.
                        return null;
                    }

                    // Reached only with no obstruction, so opening and closing never need a skill
                    // roll.
                    if (portal.Door.IsOpen)
                    {
                        return new AvailableAction
                        {
                            Name = "Close door",
                            ActionChoice = ActionChoice.CloseDoor,
                            ResultText = $"Closes the door to the {portal.Direction}",
                            Result = () =>
                            {
                                portal.Door.IsOpen = false;
                                var timeTaken = _secondsToOpenOrCloseDoor;
                                portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }
                    // A closed, unobstructed door can always be opened.
                    return new AvailableAction
                    {
                        Name = "Open door",
                        ActionChoice = ActionChoice.OpenDoor,
                        ResultText = $"Opens the door to the {portal.Direction}",
                        Result = () =>
                        {
                            portal.Door.IsOpen = true;
                            // Opening a normal or main door triggers its alarm group; the vault
                            // branch below opens without calling StartAlarm.
                            StartAlarm(portal.Door.AlarmGroup, player);
                            var timeTaken = _secondsToOpenOrCloseDoor;
                            portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                            return timeTaken;
                        }
                    };
                // Mirrors the normal door branch, but the unlock uses the Safecrack choice and
                // opening never starts an alarm.
                case DoorType.VaultDoor:
                    if (portal.Door.Obstruction != null)
                    {
                        // Vault door
                        if (portal.Door.Obstruction.ObstructionRemovals.Any())
                        {
                            var unlock = portal.Door.Obstruction.ObstructionRemovals.First();
                            return new AvailableAction
                            {
                                Name = "Break into vault door",
                                ActionChoice = ActionChoice.Safecrack,
                                ResultText = $"Tries to unlock the vault door to the {portal.Direction}",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    // The order relative to clearing the obstruction makes no
                                    // difference here, since neither step reads the other.
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    if (seconds != null)
                                        portal.Door.Obstruction = null;
                                    portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        return null;
                    }

                    if (portal.Door.IsOpen)
                    {
                        return new AvailableAction
                        {
                            Name = "Close door",
                            ActionChoice = ActionChoice.CloseDoor,
                            ResultText = $"Closes the door to the {portal.Direction}",
                            Result = () =>
                            {
                                portal.Door.IsOpen = false;
                                var timeTaken = _secondsToOpenOrCloseDoor;
                                portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }
                    return new AvailableAction
                    {
                        Name = "Open door",
                        ActionChoice = ActionChoice.OpenDoor,
                        ResultText = $"Opens the door to the {portal.Direction}",
                        Result = () =>
                        {
                            portal.Door.IsOpen = true;
                            var timeTaken = _secondsToOpenOrCloseDoor;
                            portal.Door.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                            return timeTaken;
                        }
                    };
                // Car doors land here and get no door action; GetEnterAction handles them.
                default:
                    return null;
            }
        }

        /// <summary>
        /// A car portal always yields an action that toggles the car state, whether or not its door
        /// is open. Any other portal yields Enter only when it is open and the player is out of the
        /// car, and null otherwise.
        /// </summary>
        public AvailableAction GetEnterAction(Portal portal, Person player)
        {
            var inGetawayCar = player.JobStatus.InGetawayCar;

            if (portal.Door.DoorType == DoorType.Car)
            {
                return new AvailableAction
                {
                    Name = inGetawayCar ? "Exit car" : "Enter car",
                    ActionChoice = ActionChoice.Drive,
                    ResultText = inGetawayCar ? "Gets out of the car" : "Gets into the getaway car",
                    Result = () =>
                    {
                        // inGetawayCar was captured when the action was built, so running the same
                        // Result twice sets the same value again rather than toggling back.
                        player.JobStatus.InGetawayCar = !inGetawayCar;
                        return _secondsToDriveAway;
                    }
                };
            }
            
            // A closed door needs the door action first; Enter appears only after Open has run.
            if (portal.Door.IsOpen && !inGetawayCar)
            {
                return new AvailableAction
                {
                    Name = "Enter",
                    ActionChoice = ActionChoice.Enter,
                    ResultText = $"Walks through to the {portal.Direction}",
                    Result = () =>
                    {
                        // Records the room being left under the time the walk finishes: at a
                        // CurrentTime of 10:00:00 the key is 10:00:02, and it maps to the previous
                        // room.
                        player.JobStatus.RoomTransitions[player.JobStatus.CurrentTime.Add(new TimeSpan(0, 0, _secondsToEnter))] =
                            player.JobStatus.CurrentRoom;
                        // Result does not advance CurrentTime itself; it only moves the player and
                        // returns the seconds.
                        player.JobStatus.CurrentRoom = portal.ToRoom;
                        return _secondsToEnter;
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// Returns null when the roll fails. Every caller in this class treats null as failure and
        /// falls back to twice the removal's base Seconds.
        /// </summary>
        public static int? GetActionSeconds(ObstructionRemoval obstructionRemoval, Person player)
        {
            var skillLevel = GetPlayerSkillLevel(player, obstructionRemoval.Skill);

            return SkillRoller.PerformSkillAndCalculateSeconds(skillLevel, obstructionRemoval.Seconds, obstructionRemoval.Difficulty);
        }

        /// <summary>
        /// Adds the bonuses of owned items for the skill to the player's own level, where
        /// ValueIfExists is given 10 as the fallback. Example: a level of 12 plus items with
        /// bonuses 2 and 3 gives 17; no skill entry and no items gives 10. Distinct drops entries
        /// that compare equal, so they count once.
        /// </summary>
        public static int GetPlayerSkillLevel(Person player, Skill skillNeeded)
        {
            const int defaultSkillLevel = 10;
            // Could be more than one item of a given skill
            var characterSkillBonus = player.OwnedItems.Where(x => x.Skill == skillNeeded).
                Distinct().Sum(x => x.SkillBonus);
            var skillLevel = player.Skills.ValueIfExists(skillNeeded, defaultSkillLevel);
            return skillLevel + characterSkillBonus;
        }

        /// <summary>
        /// Scales a valuable by the luck success percentage. A Value of 1000 with a 20 percent luck
        /// result becomes 1000 * 120 / 100 = 1200. Luck uses the same skill-plus-item-bonus level
        /// as every other skill.
        /// </summary>
        private static void AdjustValuableByLuck(Valuable valuable, Person player)
        {
            var playerLuck = GetPlayerSkillLevel(player, Skill.Luck);
            // Converts the luck level into the percentage bonus applied below.
            var luckSkillPercent = SkillRoller.GetSkillPercentageSuccess(playerLuck);
            valuable.Value = valuable.Value * (100 + luckSkillPercent) / 100;
        }

        /// <summary>
        /// Clears the obstruction as Unlock does, but marks the container Broken, which GetStatus
        /// maps to a different status icon.
        /// </summary>
        private static void Break(Container container)
        {
            container.Obstruction = null;
            container.ActionStatus = ActionStatus.Broken;
        }

        /// <summary>
        /// Removing the alarm makes the AlarmCabinet disarm branch return null afterwards, since
        /// that branch finds its removal through Alarm.
        /// </summary>
        private static void Disarm(Container container)
        {
            container.Alarm = null;
            container.ActionStatus = ActionStatus.Disarmed;
        }

        /// <summary>
        /// Builds a container's panel: up to two actions, its type icon, and a status icon only
        /// once an action has set ActionStatus. Both actions are computed from the same state, so a
        /// locked Case, Desk or Till with Locksmith and Thug removals offers both at once.
        /// </summary>
        public ContainerStatus GetStatus(Person player, Container container)
        {
            return new ContainerStatus
            {
                Container =  container,
                PrimaryAction = GetPrimaryAction(player, container),
                SecondaryAction = GetSecondaryAction(player, container),
                Icon = ImageBank.ContainerImages[container.ContainerType],
                StatusIcon = container.ActionStatus.HasValue ? ImageBank.StatusImages[container.ActionStatus.Value] : null
            };
        }

        /// <summary>
        /// Higher is easier: a skill level of 14 against a Difficulty of 4 gives 10, and a negative
        /// result means the level is below the difficulty.
        /// </summary>
        private static int GetActiveSkillRating(ObstructionRemoval obstructionRemoval, Person player)
        {
            return GetPlayerSkillLevel(player, obstructionRemoval.Skill) - obstructionRemoval.Difficulty;
        }

        /// <summary>
        /// Starts at the player's current time, so it covers the action about to run: at 10:00:00
        /// with 5 seconds it spans 10:00:00 to 10:00:05.
        /// </summary>
        private static TimePeriod GetBusyPeriod(Person player, int seconds)
        {
            var start = player.JobStatus.CurrentTime;
            return new TimePeriod(start, start.Add(new TimeSpan(0, 0, seconds)));
        }

        /// <summary>
        /// Returns at most one action. Most types offer a removal for one specific skill while
        /// obstructed, and otherwise a steal while valuables remain. Elevators always offer a ride.
        /// Null means nothing to do, which includes an obstruction that lacks a removal for the
        /// required skill.
        /// </summary>
        private static AvailableAction GetPrimaryAction(Person player, Container container)
        {
            switch (container.ContainerType)
            {
                case ContainerType.VideoBox:
                    if (container.Obstruction != null)
                    {
                        // Only a Thug removal counts; a VideoBox obstructed by removals for other
                        // skills offers no action.
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Thug);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Smash video system",
                                ActionChoice = ActionChoice.Thug,
                                ResultText = "Tries to destroy the video",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Break(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }
                        return null;
                    }

                    // An unobstructed VideoBox has nothing to steal or smash.
                    return null; 
                
                case ContainerType.Case:
                    // Only the Locksmith removal is used here; a Thug removal on the same
                    // obstruction appears as the secondary Smash.
                    if (container.Obstruction != null)
                    {
                        // Is case locked?
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Locksmith);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Unlock case",
                                ActionChoice = ActionChoice.Locksmith,
                                ResultText = "Tries to unlock the glass case",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Unlock(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        return null;
                    }
                    // Glass case is unlocked
                    if (container.Valuables.Any())
                    {
                        // Reached once an unlock or smash has cleared the obstruction; StealSwag
                        // empties the container in one action.
                        return new AvailableAction
                        {
                            Name = "Steal swag",
                            ActionChoice = ActionChoice.Grab,
                            ResultText = "Steals the swag from the glass case",
                            Result = () => StealSwag(player, container)
                        };
                    }

                    return null;

                case ContainerType.Elevator:
                    return new AvailableAction
                    {
                        Name = "Use Elevator",
                        ActionChoice = ActionChoice.Elevator,
                        ResultText = "Moved to another floor",
                        Result = () =>
                        {
                            // Fixed cost with no roll and no obstruction check, so an elevator is
                            // always usable.
                            const int secondsToUseElevator = 5;
                            // Any container typed Elevator must be an Elevator instance, or this
                            // cast throws.
                            var elevator = (Elevator)container;
                            elevator.BusyPeriods.Add(GetBusyPeriod(player, secondsToUseElevator));
                            // Exactly one room other than the current one must remain, or Single
                            // throws. For example, rooms Lobby and Roof, ridden from Lobby, give
                            // Roof.
                            var newRoom = elevator.FloorPortal.Rooms.Except(new[] {player.JobStatus.CurrentRoom}).Single();
                            player.JobStatus.CurrentRoom = newRoom;
                            // The same single-remaining rule applies to the floor portal's floors.
                            var newFloor = elevator.FloorPortal.Floors.Except(new[] {player.JobStatus.CurrentFloor}).Single();
                            player.JobStatus.CurrentFloor = newFloor;

                            // Riding starts the elevator's alarm, if it has one, after the move.
                            StartAlarm(container.Alarmed, player);
                            return secondsToUseElevator;
                        }
                    };

                // Desk follows the Case pattern; its Thug option comes from GetSecondaryAction.
                case ContainerType.Desk:
                    if (container.Obstruction != null)
                    {
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Locksmith);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Unlock",
                                ActionChoice = ActionChoice.Locksmith,
                                ResultText = "Tries to unlock the desk",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Unlock(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        return null;
                    }
                    // Desk is unlocked
                    if (container.Valuables.Any())
                    {
                        return new AvailableAction
                        {
                            Name = "Steal swag",
                            ActionChoice = ActionChoice.Grab,
                            ResultText = "Steals the swag from the desk",
                            Result = () => StealSwag(player, container)
                        };
                    }
                    return null;

                case ContainerType.Safe:
                    if (container.Obstruction != null)
                    {
                        // Safes open only through a Safecracker removal, and GetSecondaryAction
                        // offers nothing for them.
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Safecracker);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Unlock",
                                ActionChoice = ActionChoice.Safecrack,
                                ResultText = "Tries to unlocks the safe",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Unlock(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        return null;
                    }
                    // Safe is unlocked
                    if (container.Valuables.Any())
                    {
                        return new AvailableAction
                        {
                            Name = "Steal swag",
                            ActionChoice = ActionChoice.Grab,
                            ResultText = "Steals the swag from the safe",
                            Result = () => StealSwag(player, container)
                        };
                    }

                    return null;

                // Paintings ignore Obstruction entirely: a painting with valuables can be taken at
                // once.
                case ContainerType.Painting:
                    if (container.Valuables.Any())
                    {
                        return new AvailableAction
                        {
                            Name = "Steal swag",
                            ActionChoice = ActionChoice.Grab,
                            ResultText = "Steals the painting",
                            Result = () => StealSwag(player, container)
                        };
                    }

                    return null;

                // Stages run in order: unlock the cabinet, then disarm its alarm. A surveillance
                // obstruction can be smashed instead of unlocked.
                case ContainerType.AlarmCabinet:
                    // The case is locked
                    if (container.Obstruction != null)
                    {
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Locksmith);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Unlock",
                                ActionChoice = ActionChoice.Locksmith,
                                ResultText = "Tries to unlock the alarm cabinet",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Unlock(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        // The camera has been disabled but the unit is still recording
                        var smash = container.Obstruction?.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Thug);
                        // Smash is offered only for an internal obstruction with no Locksmith
                        // removal. A successful smash keeps the obstruction, so the action stays
                        // on offer, and it triggers the alarm.
                        if (smash != null && container.Obstruction.ObstructionType == ObstructionType.SurveillanceCenter)
                        {
                            return new AvailableAction
                            {
                                Name = "Smash surveillance",
                                ActionChoice = ActionChoice.Thug,
                                ResultText = "Tries to destroy video evidence for the building",
                                ActiveSkillRating = GetActiveSkillRating(smash, player),
                                BaseSeconds = smash.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(smash, player);
                                    var timeTaken = seconds ?? smash.Seconds * 2;
                                    // Success marks the cabinet Broken and starts its alarm;
                                    // failure costs double and changes nothing.
                                    if (seconds != null)
                                    {
                                        container.ActionStatus = ActionStatus.Broken;
                                        StartAlarm(container.Alarmed, player);
                                    }
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }

                        return null;
                    }

                    // Is the alarm on or off
                    var disarm = container.Alarm?.ObstructionRemovals.
                        FirstOrDefault(x => x.Skill == Skill.Electronics);
                    // Reached only with no obstruction. Once Disarm clears Alarm, this branch
                    // returns null.
                    if (disarm != null)
                    {
                        return new AvailableAction
                        {
                            Name = "Disarm alarm",
                            ActionChoice = ActionChoice.Electronics,
                            ResultText = "Tries to disarm the alarm for the building",
                            ActiveSkillRating = GetActiveSkillRating(disarm, player),
                            BaseSeconds = disarm.Seconds,
                            Result = () =>
                            {
                                var seconds = GetActionSeconds(disarm, player);
                                if (seconds != null)
                                    Disarm(container);
                                var timeTaken = seconds ?? disarm.Seconds * 2;
                                container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }

                    return null;

                // Till mirrors Case: Locksmith here, Thug in GetSecondaryAction, and theft once
                // either has cleared the obstruction.
                case ContainerType.Till:
                    if (container.Obstruction != null)
                    {
                        var unlock = container.Obstruction.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Locksmith);
                        if (unlock != null)
                        {
                            return new AvailableAction
                            {
                                Name = "Unlock",
                                ActionChoice = ActionChoice.Locksmith,
                                ResultText = "Tries to unlock the till",
                                ActiveSkillRating = GetActiveSkillRating(unlock, player),
                                BaseSeconds = unlock.Seconds,
                                Result = () =>
                                {
                                    var seconds = GetActionSeconds(unlock, player);
                                    if (seconds != null)
                                        Unlock(container);
                                    var timeTaken = seconds ?? unlock.Seconds * 2;
                                    container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                    return timeTaken;
                                }
                            };
                        }
                        return null;
                    }
                    if (container.Valuables.Any())
                    {
                        return new AvailableAction
                        {
                            Name = "Steal swag",
                            ActionChoice = ActionChoice.Grab,
                            ResultText = "Steals the swag from the till",
                            Result = () => StealSwag(player, container)
                        };
                    }
                    return null;
                // Container types not listed above have no primary action.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Thug options that sit beside the Locksmith unlock of the primary action. They use
        /// null-conditional access because the obstruction may already be gone.
        /// </summary>
        private static AvailableAction GetSecondaryAction(Person player, Container container)
        {
            switch (container.ContainerType)
            {
                case ContainerType.Case:
                    var unlockCase = container.Obstruction?.ObstructionRemovals.
                        FirstOrDefault(x => x.Skill == Skill.Thug);
                    // Obstruction is read when the action is built. A successful Break nulls it,
                    // so the option is gone on the next status.
                    if (unlockCase != null)
                    {
                        return new AvailableAction
                        {
                            Name = "Smash",
                            ActionChoice = ActionChoice.Thug,
                            ResultText = "Tries to smash the glass case",
                            ActiveSkillRating = GetActiveSkillRating(unlockCase, player),
                            BaseSeconds = unlockCase.Seconds,
                            Result = () =>
                            {
                                var seconds = GetActionSeconds(unlockCase, player);
                                if (seconds != null)
                                    Break(container);
                                var timeTaken = seconds ?? unlockCase.Seconds * 2;
                                container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }
                    // An unobstructed case returns null here, which leaves only the primary steal
                    // action.
                    return null;
                case ContainerType.Till:
                    var unlockTill = container.Obstruction?.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Thug);
                    if (unlockTill != null)
                    {
                        return new AvailableAction
                        {
                            Name = "Break open",
                            ActionChoice = ActionChoice.Thug,
                            ResultText = "Tries to break open the till",
                            ActiveSkillRating = GetActiveSkillRating(unlockTill, player),
                            BaseSeconds = unlockTill.Seconds,
                            Result = () =>
                            {
                                var seconds = GetActionSeconds(unlockTill, player);
                                if (seconds != null)
                                    Break(container);
                                var timeTaken = seconds ?? unlockTill.Seconds * 2;
                                container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }
                    return null;
                case ContainerType.Desk:
                    var unlockDesk = container.Obstruction?.ObstructionRemovals.
                            FirstOrDefault(x => x.Skill == Skill.Thug);
                    if (unlockDesk != null)
                    {
                        return new AvailableAction
                        {
                            Name = "Break open",
                            ActionChoice = ActionChoice.Thug,
                            ResultText = "Tries to break open the desk",
                            ActiveSkillRating = GetActiveSkillRating(unlockDesk, player),
                            BaseSeconds = unlockDesk.Seconds,
                            Result = () =>
                            {
                                var seconds = GetActionSeconds(unlockDesk, player);
                                if (seconds != null)
                                    Break(container);
                                var timeTaken = seconds ?? unlockDesk.Seconds * 2;
                                container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));
                                return timeTaken;
                            }
                        };
                    }
                    return null;
                // Other types, Safe and VideoBox among them, have no secondary action.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets AlarmStart to the current time plus Delay, or plus zero when Delay is null: at
        /// 10:00:00 with a 30-second delay the alarm starts at 10:00:30. Each call overwrites any
        /// earlier AlarmStart.
        /// </summary>
        private static void StartAlarm(Alarmed alarmed, Person person)
        {
            if (alarmed != null)
                alarmed.AlarmStart = person.JobStatus.CurrentTime + (alarmed.Delay ?? new TimeSpan());
        }
        private static int StealSwag(Person player, Container container)
        {
            // Valuables reach the player before the luck adjustment. Clear has to come last,
            // because ForEach walks the container's list.
            player.Valuables.AddRange(container.Valuables);
            container.Valuables.ForEach(x => AdjustValuableByLuck(x, player));
            container.Valuables.Clear();
            var timeTaken = SecondsToStealSwag;
            // The busy period and the alarm both use the time the steal starts.
            container.BusyPeriods.Add(GetBusyPeriod(player, timeTaken));

            StartAlarm(container.Alarmed, player);

            return timeTaken;
        }

        /// <summary>
        /// Clears the obstruction the same way Break does; only the ActionStatus differs, which
        /// selects the Unlocked status icon.
        /// </summary>
        private static void Unlock(Container container)
        {
            container.Obstruction = null;
            container.ActionStatus = ActionStatus.Unlocked;
        }

        /// <summary>
        /// Bundles the door and enter actions for one portal, and either may be null. A closed door
        /// gives Open with no Enter, and a car door gives only the enter or exit action.
        /// </summary>
        public DoorStatus GetStatus(Portal portal, Person player)
        {
            return new DoorStatus
            {
                Door = portal?.Door,
                DoorAction = GetDoorAction(portal, player),
                EnterAction = GetEnterAction(portal, player)
            };
        }

        /// <summary>
        /// The duration is measured when Result runs. A target of 10:01:30.5 from 10:00:00 gives
        /// 90, because the int cast drops the fraction, and a target already past gives a negative
        /// number.
        /// </summary>
        public AvailableAction GetWaitAction(TimeSpan time, Person person)
        {
            return new AvailableAction
            {
                Name = "Wait",
                ActionChoice = ActionChoice.Enter,
                ResultText = "Waits a while",
                Result = () => (int) (time - person.JobStatus.CurrentTime).TotalSeconds
            };
        }
    }
}
