/*
 * Drives JobService on a TestGameController with its own new world. StartJob puts the chosen
 * building in the active job, starts it through OfficeService.DoJob and then overwrites the police
 * limits. Tests set the thief's time, skills, loot or camera state, call JobService, and read back
 * the controller's current screen, siren count and police level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    public class JobServiceTests
    {
        private readonly TestGameController _game = TestGameController.WithNewWorld();
        private readonly JobService _job;

        public JobServiceTests()
        {
            // The field initialiser runs before the constructor, so _game already exists when
            // JobService receives it.
            _job = new JobService(_game);
        }

        private Player Thief => _game.WorldData.Character;

        /// <summary>
        /// Starts a job on the building from the office, then fixes the police limits so the bands are known.
        /// </summary>
        private Building StartJob(BuildingType type, int warning = 100, int critical = 200, int arrival = 300)
        {
            var building = _game.WorldData.Buildings.Single(x => x.BuildingType == type);
            _game.WorldData.ActiveJob = new ActiveJob { CurrentBuilding = building };
            new OfficeService(_game).DoJob();
            // The limits are written after DoJob, so they replace any values set when the job
            // started.
            building.PoliceTimeLimit.WarningLimit = warning;
            building.PoliceTimeLimit.CriticalLimit = critical;
            building.PoliceTimeLimit.ArrivalLimit = arrival;
            return building;
        }

        /// <summary>
        /// With bands at 100, 200 and 300, the level drops from 147 at second 50 to 71 at 150 and
        /// 17 at 250. At 300 the police arrive: the screen turns to JobCaught and the siren sounds
        /// once.
        /// </summary>
        [Theory]
        [InlineData(50, 147)]
        [InlineData(150, 71)]
        [InlineData(250, 17)]
        [InlineData(300, null)]
        public void PoliceLevel_FallsThroughTheBandsUntilThePoliceArrive(int seconds, int? policeLevel)
        {
            StartJob(BuildingType.CoinDealer);
            Thief.JobStatus.CurrentTime = TimeSpan.FromSeconds(seconds);

            _job.SetPersonAsActive(Thief);

            Assert.Equal(policeLevel == null ? ScreenCanvas.JobCaught : ScreenCanvas.Job, _game.CurrentScreen);
            Assert.Equal(policeLevel == null ? 1 : 0, _game.Sirens);
            if (policeLevel != null)
            {
                Assert.Equal(policeLevel, _game.WorldData.ActiveJob.GraphicsStatus.PoliceLevel);
            }
        }

        /// <summary>
        /// At second 60, loot of 200 finishes the coin job and 199 is not enough. At 250, past the
        /// critical limit of 200, drive 0 is caught while drive 1000 gets away. At the bank a
        /// camera sighting ends in capture unless its video box is broken.
        /// </summary>
        [Theory]
        [InlineData(BuildingType.CoinDealer, 60, 10, false, false, 200, ScreenCanvas.JobDone)]
        [InlineData(BuildingType.CoinDealer, 60, 10, false, false, 199, ScreenCanvas.JobDoneNotEnough)]
        [InlineData(BuildingType.CoinDealer, 250, 0, false, false, 200, ScreenCanvas.JobCaught)]
        [InlineData(BuildingType.CoinDealer, 250, 1000, false, false, 200, ScreenCanvas.JobDone)]
        [InlineData(BuildingType.Bank, 60, 10, true, false, 100000, ScreenCanvas.JobCaughtByCamera)]
        [InlineData(BuildingType.Bank, 60, 10, true, true, 100000, ScreenCanvas.JobDone)]
        public void DrivingAway_EndsTheJobByTimeCameraAndLoot(BuildingType type, int seconds, int drive, bool seen, bool monitorSmashed, int loot, ScreenCanvas expected)
        {
            var building = StartJob(type);
            Thief.JobStatus.CurrentTime = TimeSpan.FromSeconds(seconds);
            Thief.Skills[Skill.Drive] = drive;
            Thief.Valuables.Add(new Valuable { Value = loot });
            _game.WorldData.ActiveJob.SeenByCamera = seen;
            if (monitorSmashed)
            {
                building.Floors.SelectMany(x => x.Rooms).SelectMany(x => x.Containers).First(x => x.ContainerType == ContainerType.VideoBox).ActionStatus = ActionStatus.Broken;
            }

            // Driving away may show a message box, which would block the test, so the wrapper
            // closes any that open.
            Game.DismissingMessageBoxes(_job.TryDriveAway);

            Assert.Equal(expected, _game.CurrentScreen);
            Assert.Equal(seconds > 200 ? 1 : 0, _game.Sirens);
        }

        private static IEnumerable<MapElement> Flatten(MapElement element) => new[] { element }.Concat(element.MapElements.SelectMany(Flatten));

        private void ClickDoorAction(Room room, Door door, string name)
        {
            var floor = _job.GetBuildingFloor(Point.Empty);
            // The index assumes the floor's map elements list the room's containers and then its
            // portals, in the room's order.
            var portal = floor.MapElements[room.Containers.Count + room.Portals.FindIndex(x => x.Door == door)];
            Flatten(portal).Single(x => x.Tooltip?.StartsWith(name) == true).Action();
        }

        [Fact]
        public void OpeningAnAlarmedDoor_CallsThePolice_GuardsJobServiceDoorAlarmFix()
        {
            var building = StartJob(BuildingType.Diamond, 1000, 2000, 3000);
            var door = building.Floors[0].Doors.First(x => x.DoorType == DoorType.Door && x.AlarmGroup != null && x.Obstruction != null);
            var room = building.Floors[0].Rooms.First(x => x.Portals.Any(p => p.Door == door));
            Thief.JobStatus.CurrentRoom = room;
            Thief.Skills[Skill.Locksmith] = 1000;

            ClickDoorAction(room, door, "Unlock door");
            // Unlocking alone leaves the critical limit untouched at 2000.
            Assert.Equal(2000, building.PoliceTimeLimit.CriticalLimit);
            var openedAt = (int)Thief.JobStatus.CurrentTime.TotalSeconds;
            ClickDoorAction(room, door, "Open door");

            Assert.True(door.IsOpen);
            Assert.Equal(TimeSpan.FromSeconds(openedAt), door.AlarmGroup.AlarmStart);
            // Opening the alarmed door starts its alarm at that second and pulls the critical
            // limit down to it, so the police level must fall to between 0 and 34.
            Assert.Equal(openedAt, building.PoliceTimeLimit.CriticalLimit);
            Assert.InRange(_game.WorldData.ActiveJob.GraphicsStatus.PoliceLevel, 0, 34);
        }
    }
}
