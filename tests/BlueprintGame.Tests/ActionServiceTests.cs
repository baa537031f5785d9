/*
 * Tests ActionService and SkillRoller against a freshly built world. Each test builds a thief with
 * every skill at one rating and picks a door, portal or container from the world's buildings. It
 * asks ActionService for the offered action, runs its Result, and checks the seconds returned and
 * what changed on the target and the thief. xUnit creates a new instance of the class for each
 * test, so each test mutates its own world.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.Business;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    public class ActionServiceTests
    {
        private readonly ActionService _actions = new ActionService();
        private readonly WorldData _world = TestGameController.NewWorld();

        /// <summary>
        /// Writes every existing skill key to the same rating. Keys are copied with ToArray first,
        /// because writing to a Dictionary while enumerating its Keys throws. The room, floor and
        /// start time land in a new JobStatus, and null room or floor are allowed.
        /// </summary>
        private static Person Thief(int skill, Room room = null, Floor floor = null, int atSeconds = 0)
        {
            var person = new Player { JobStatus = new JobStatus { CurrentRoom = room, CurrentFloor = floor, CurrentTime = TimeSpan.FromSeconds(atSeconds) } };
            foreach (var key in person.Skills.Keys.ToArray())
            {
                person.Skills[key] = skill;
            }
            return person;
        }

        /// <summary>
        /// Single throws unless the world holds exactly one building of this type.
        /// </summary>
        private Building Building(BuildingType type) => _world.Buildings.Single(x => x.BuildingType == type);

        /// <summary>
        /// Walks buildings, then floors, then rooms, then containers; a null type takes every
        /// building. Portals below follows the same walk.
        /// </summary>
        private IEnumerable<Container> Containers(BuildingType? type = null) =>
            _world.Buildings.Where(x => type == null || x.BuildingType == type).SelectMany(x => x.Floors).SelectMany(x => x.Rooms).SelectMany(x => x.Containers);

        private IEnumerable<Portal> Portals(BuildingType? type = null) =>
            _world.Buildings.Where(x => type == null || x.BuildingType == type).SelectMany(x => x.Floors).SelectMany(x => x.Rooms).SelectMany(x => x.Portals);

        /// <summary>
        /// A door counts as locked when its obstruction lists any removal. A missing obstruction
        /// gives null, and "== true" turns that into false.
        /// </summary>
        private static bool Locked(Door door) => door.Obstruction?.ObstructionRemovals.Any() == true;

        /// <summary>
        /// Each row is rating, difficulty and expected seconds, with base seconds 10. Rating 0
        /// against 0 fails (null), 200 against 200 doubles to 20, 300 against 100 keeps 10, and
        /// 1000 against 0 halves to 5.
        /// </summary>
        [Theory]
        [InlineData(0, 0, null)]
        [InlineData(200, 200, 20)]
        [InlineData(300, 100, 10)]
        [InlineData(1000, 0, 5)]
        public void SkillRoller_FailsDoublesKeepsOrHalvesTheTime(int rating, int difficulty, int? seconds)
        {
            // Fifty runs must all agree, so at these ratings any chance in the roll must not
            // change the outcome.
            for (var i = 0; i < 50; i++)
            {
                Assert.Equal(seconds, SkillRoller.PerformSkillAndCalculateSeconds(rating, 10, difficulty));
            }
        }

        [Theory]
        [InlineData("door", true)]
        [InlineData("door", false)]
        [InlineData("vault", true)]
        [InlineData("vault", false)]
        [InlineData("case", true)]
        [InlineData("case", false)]
        [InlineData("smash", true)]
        [InlineData("smash", false)]
        [InlineData("safe", true)]
        [InlineData("safe", false)]
        [InlineData("cabinet", true)]
        [InlineData("cabinet", false)]
        public void SkillAction_ClearsTheObstacleOrCostsDoubleTime(string target, bool skilled)
        {
            // Rating 1000 makes the outcome a sure success and -100 a sure failure. Start time 30
            // anchors the busy-period checks below.
            var thief = Thief(skilled ? 1000 : -100, atSeconds: 30);
            var (action, removal, cleared, busy, choice) = SkillTarget(target, thief);

            Assert.Equal(choice, action.ActionChoice);
            Assert.Equal(removal.Seconds, action.BaseSeconds);
            // The action's rating is the thief's skill for the removal minus its difficulty; for
            // example, skill 1000 against difficulty 30 gives 970.
            Assert.Equal(thief.Skills[removal.Skill] - removal.Difficulty, action.ActiveSkillRating);

            var seconds = action.Result();

            Assert.Equal(skilled, cleared());
            // Success halves the removal's seconds and failure doubles them; a failure also leaves
            // the obstacle in place.
            Assert.Equal(skilled ? removal.Seconds / 2 : removal.Seconds * 2, seconds);
            var period = Assert.Single(busy);
            // The single busy period starts at second 30 and spans the action, so with 20 seconds
            // it holds second 49 but not second 29.
            Assert.True(period.Contains(TimeSpan.FromSeconds(30 + seconds - 1)));
            Assert.False(period.Contains(TimeSpan.FromSeconds(29)));
        }

        /// <summary>
        /// Returns the action, the removal it should use, a check that the obstacle is gone, the
        /// target's busy list and the expected choice. A case has both a locksmith and a thug
        /// removal: the primary action unlocks it and the secondary smashes it to Broken. A safe
        /// has one removal and no second way. An alarm cabinet has no obstruction, so its removal
        /// comes from the alarm.
        /// </summary>
        private (AvailableAction, ObstructionRemoval, Func<bool>, List<TimePeriod>, ActionChoice) SkillTarget(string target, Person thief)
        {
            switch (target)
            {
                case "door":
                case "vault":
                    var type = target == "door" ? DoorType.Door : DoorType.VaultDoor;
                    // First throws if no building has a locked door of this type.
                    var portal = Portals().First(x => x.Door.DoorType == type && Locked(x.Door));
                    var door = portal.Door;
                    return (_actions.GetDoorAction(portal, thief), door.Obstruction.ObstructionRemovals.First(), () => door.Obstruction == null, door.BusyPeriods,
                        type == DoorType.Door ? ActionChoice.Locksmith : ActionChoice.Safecrack);
                case "case":
                case "smash":
                    var glass = Containers().First(x => x.ContainerType == ContainerType.Case && x.Obstruction != null);
                    var status = _actions.GetStatus(thief, glass);
                    return target == "case"
                        ? (status.PrimaryAction, glass.Obstruction.ObstructionRemovals.Single(x => x.Skill == Skill.Locksmith),
                            () => glass.Obstruction == null && glass.ActionStatus == ActionStatus.Unlocked, glass.BusyPeriods, ActionChoice.Locksmith)
                        : (status.SecondaryAction, glass.Obstruction.ObstructionRemovals.Single(x => x.Skill == Skill.Thug),
                            () => glass.Obstruction == null && glass.ActionStatus == ActionStatus.Broken, glass.BusyPeriods, ActionChoice.Thug);
                case "safe":
                    var safe = Containers().First(x => x.ContainerType == ContainerType.Safe && x.Obstruction != null);
                    Assert.Null(_actions.GetStatus(thief, safe).SecondaryAction);
                    return (_actions.GetStatus(thief, safe).PrimaryAction, safe.Obstruction.ObstructionRemovals.Single(),
                        () => safe.Obstruction == null && safe.ActionStatus == ActionStatus.Unlocked, safe.BusyPeriods, ActionChoice.Safecrack);
                default:
                    var cabinet = Containers().First(x => x.ContainerType == ContainerType.AlarmCabinet && x.Obstruction == null && x.Alarm != null);
                    return (_actions.GetStatus(thief, cabinet).PrimaryAction, cabinet.Alarm.ObstructionRemovals.Single(),
                        () => cabinet.Alarm == null && cabinet.ActionStatus == ActionStatus.Disarmed, cabinet.BusyPeriods, ActionChoice.Electronics);
            }
        }

        [Fact]
        public void UnlockedDoor_OpensStartingItsDelayedAlarm_ThenLetsThroughAndCloses()
        {
            var thief = Thief(1000, atSeconds: 30);
            var portal = Portals(BuildingType.Gallery).First(x => x.Door.AlarmGroup?.Delay != null && Locked(x.Door));
            var door = portal.Door;
            // A locked door offers no way through.
            Assert.Null(_actions.GetEnterAction(portal, thief));
            _actions.GetDoorAction(portal, thief).Result();
            // The door is opened at second 60 from FromRoom, and the alarm start computed from
            // that moment must equal 60 plus the group's delay.
            thief.JobStatus.CurrentTime = TimeSpan.FromSeconds(60);
            thief.JobStatus.CurrentRoom = portal.FromRoom;

            var open = _actions.GetDoorAction(portal, thief);
            Assert.Equal(ActionChoice.OpenDoor, open.ActionChoice);
            Assert.Null(door.AlarmGroup.AlarmStart);
            // Opening takes 5 seconds and stepping through takes 2, so the move is recorded at
            // second 62 under the room left behind.
            Assert.Equal(5, open.Result());

            Assert.True(door.IsOpen);
            Assert.Equal(TimeSpan.FromSeconds(60) + door.AlarmGroup.Delay, door.AlarmGroup.AlarmStart);
            var enter = _actions.GetEnterAction(portal, thief);
            Assert.Equal(2, enter.Result());
            Assert.Same(portal.ToRoom, thief.JobStatus.CurrentRoom);
            Assert.Same(portal.FromRoom, thief.JobStatus.RoomTransitions[TimeSpan.FromSeconds(62)]);
            // With the door open and the thief through it, the door action on the same portal
            // becomes closing.
            var close = _actions.GetDoorAction(portal, thief);
            Assert.Equal(ActionChoice.CloseDoor, close.ActionChoice);
            close.Result();
            Assert.False(door.IsOpen);
        }

        [Fact]
        public void Car_IsEnteredAndLeft_AndFromItNoDoorCanBeWorked()
        {
            var bonanza = Building(BuildingType.CoinDealer);
            var origin = new RoomService().GetOriginRoom(bonanza);
            var car = origin.Portals.Single(x => x.Door.DoorType == DoorType.Car);
            var mainDoor = origin.Portals.Single(x => x.Door.DoorType == DoorType.MainDoor);
            // The thief stands in the coin dealer's origin room, which holds both the car and the
            // main door.
            var thief = Thief(50, origin, bonanza.Floors[0]);
            Assert.Null(_actions.GetDoorAction(car, thief));

            var enterCar = _actions.GetEnterAction(car, thief);
            Assert.Equal(ActionChoice.Drive, enterCar.ActionChoice);
            // Getting into the car is the Drive choice and takes 3 seconds.
            Assert.Equal(3, enterCar.Result());

            Assert.True(thief.JobStatus.InGetawayCar);
            Assert.Null(_actions.GetDoorAction(mainDoor, thief));
            // The main door is cleared and opened first, so the null from GetEnterAction can come
            // only from sitting in the car. Entering the car portal again then gets out.
            mainDoor.Door.Obstruction = null;
            mainDoor.Door.IsOpen = true;
            Assert.Null(_actions.GetEnterAction(mainDoor, thief));
            _actions.GetEnterAction(car, thief).Result();
            Assert.False(thief.JobStatus.InGetawayCar);
        }

        [Fact]
        public void StealingSwag_MovesTheValuablesToTheThiefAndStartsTheAlarm()
        {
            var thief = Thief(1000, atSeconds: 40);
            var glass = Containers(BuildingType.CoinDealer).First(x => x.ContainerType == ContainerType.Case && x.Alarmed != null);
            var swag = glass.Valuables.ToArray();
            var worth = swag.Sum(x => x.Value);
            // The first primary action unlocks the case, and the next one becomes the grab.
            _actions.GetStatus(thief, glass).PrimaryAction.Result();
            thief.Skills[Skill.Luck] = 0;

            var steal = _actions.GetStatus(thief, glass).PrimaryAction;
            Assert.Equal(ActionChoice.Grab, steal.ActionChoice);
            Assert.Equal(5, steal.Result());

            // All of the case's valuables, at their full worth, must move to the thief, and the
            // alarm must start at second 40, the time the thief was given.
            Assert.Equal(swag, thief.Valuables);
            Assert.Equal(worth, thief.Valuables.Sum(x => x.Value));
            Assert.Empty(glass.Valuables);
            Assert.Equal(TimeSpan.FromSeconds(40), glass.Alarmed.AlarmStart);
            // An emptied case offers no further primary action.
            Assert.Null(_actions.GetStatus(thief, glass).PrimaryAction);
        }

        [Fact]
        public void Painting_IsTakenWithoutUnlocking()
        {
            // Skill 0 suffices, since a painting has no obstacle that needs a skill.
            var thief = Thief(0);
            var painting = Containers(BuildingType.Gallery).First(x => x.ContainerType == ContainerType.Painting);

            var status = _actions.GetStatus(thief, painting);
            status.PrimaryAction.Result();

            Assert.Null(status.SecondaryAction);
            Assert.NotEmpty(thief.Valuables);
            Assert.Empty(painting.Valuables);
        }

        [Fact]
        public void Elevator_TakesTheThiefToTheOtherFloorsRoom()
        {
            var bank = Building(BuildingType.Bank);
            var lift = bank.Floors[0].Rooms.SelectMany(x => x.Containers).OfType<Elevator>().Single();
            var from = bank.Floors[0].Rooms.Single(x => x.Containers.Contains(lift));
            // The target is the upper floor's room that holds an elevator; riding takes 5 seconds
            // and sets both room and floor.
            var to = bank.Floors[1].Rooms.Single(x => x.Containers.OfType<Elevator>().Any());
            var thief = Thief(10, from, bank.Floors[0], 20);

            var ride = _actions.GetStatus(thief, lift).PrimaryAction;
            Assert.Equal(5, ride.Result());

            Assert.Same(to, thief.JobStatus.CurrentRoom);
            Assert.Same(bank.Floors[1], thief.JobStatus.CurrentFloor);
            // Using the lift starts its alarm at the thief's time, 20.
            Assert.Equal(TimeSpan.FromSeconds(20), lift.Alarmed.AlarmStart);
        }

        [Fact]
        public void SkillLevel_AddsTheBonusOfOwnedItemsOfThatSkill()
        {
            var thief = Thief(20);
            thief.OwnedItems.AddRange(_world.AllItems.Where(x => x.Level == Level.Lvl2 && (x.Skill == Skill.Locksmith || x.Skill == Skill.Thug)));

            // Skill 20 plus the Lvl2 locksmith item's bonus of 10 gives 30, and the Lvl2 thug item
            // must add nothing.
            Assert.Equal(30, ActionService.GetPlayerSkillLevel(thief, Skill.Locksmith));
        }
    }
}
