/*
 * Checks how RoomService builds buildings from their pre-definitions and the world returned by
 * TestGameController.NewWorld. Rooms must sit at the right place around the start room, and each
 * floor gets exactly one open car door. Doors must connect both ways, the bank's elevators must
 * link its two floors, a bad origin room must be refused, and intel must be priced from the cost
 * table. RoomBuilder must also draw each container in a slot of its own. xUnit creates a new
 * instance for every test, so _world is built anew each time, and one test's changes to it never
 * reach another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.Business;
using BlueprintGame.Data;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    public class RoomServiceTests
    {
        private readonly RoomService _rooms = new RoomService();
        private readonly WorldData _world = TestGameController.NewWorld();

        /// <summary>
        /// West, and any value other than North, South and East, maps to East.
        /// </summary>
        private static Direction Opposite(Direction d) =>
            d == Direction.North ? Direction.South : d == Direction.South ? Direction.North : d == Direction.East ? Direction.West : Direction.East;

        [Fact]
        public void CreateBuilding_PlacesEveryRoomAroundTheStartRoomAndAddsTheCar()
        {
            // GetBuildings is given a callback that turns each pre-definition into a building;
            // this callback builds, checks and returns it.
            new PopulateTables().GetBuildings(pre =>
            {
                var building = _rooms.CreateBuilding(pre);

                Assert.Equal(pre.Name, building.Name);
                Assert.Equal(pre.Level, building.Level);
                Assert.Same(building.Floors[0], building.ActiveFloor);
                Assert.Equal(pre.Floors.Length, building.Floors.Count);
                for (var i = 0; i < pre.Floors.Length; i++)
                {
                    var preFloor = pre.Floors[i];
                    var floor = building.Floors[i];
                    // The start room's row and column anchor the layout, while null cells in the
                    // grid are gaps with no room.
                    var startRow = Array.FindIndex(preFloor.PreRooms, r => r.Any(x => x?.IsStartRoom == true));
                    var startCol = Array.FindIndex(preFloor.PreRooms[startRow], x => x?.IsStartRoom == true);
                    var preRooms = preFloor.PreRooms.SelectMany((r, row) => r.Select((x, col) => (x, row, col))).Where(x => x.x != null).ToArray();
                    Assert.Equal(preRooms.Length, floor.Rooms.Count);
                    foreach (var (preRoom, row, col) in preRooms)
                    {
                        // Rooms are matched to their pre-rooms by the same Containers list
                        // instance.
                        var room = floor.Rooms.Single(x => x.Containers == preRoom.Containers);
                        // Columns count right from the start room and rows count up from it: with
                        // the start room at row 2, column 2, a room at row 1, column 3 gets
                        // horizontal 1 and vertical 1.
                        Assert.Equal((HorizontalLocation)(col - startCol), room.HorizontalLocation);
                        Assert.Equal((VerticalLocation)(startRow - row), room.VerticalLocation);
                    }
                    var car = Assert.Single(floor.Doors, x => x.DoorType == DoorType.Car);
                    Assert.True(car.IsOpen);
                    // Door count is every non-null grid door plus the single car door.
                    Assert.Equal(preFloor.VerticalDoors.Concat(preFloor.HorizontalDoors).SelectMany(x => x).Count(x => x != null) + 1, floor.Doors.Count);
                }
                return building;
            });
        }

        [Fact]
        public void ConnectedBuildings_HaveAnOriginWithCarAndMainDoor_AndEveryDoorLeadsBackToItsNeighbour()
        {
            Assert.All(_world.Buildings, building =>
            {
                // The origin room must be on the ground floor and have a south car portal that
                // leads to no room.
                var origin = _rooms.GetOriginRoom(building);
                Assert.Contains(building.Floors[0].Rooms, x => x == origin);
                Assert.Contains(origin.Portals, x => x.Direction == Direction.South && x.Door.DoorType == DoorType.Car && x.ToRoom == null);

                foreach (var room in building.Floors.SelectMany(x => x.Rooms))
                {
                    // Car portals are skipped since they have no ToRoom; every other portal must
                    // have exactly one partner in the neighbouring room that shares its Door,
                    // faces the opposite way and leads back.
                    foreach (var portal in room.Portals.Where(x => x.Door.DoorType != DoorType.Car))
                    {
                        Assert.Same(room, portal.FromRoom);
                        var back = Assert.Single(portal.ToRoom.Portals, x => x.Door == portal.Door);
                        Assert.Equal(Opposite(portal.Direction), back.Direction);
                        Assert.Same(room, back.ToRoom);
                    }
                }
            });
        }

        [Fact]
        public void ConnectedBank_LinksItsElevatorsAcrossTheTwoFloors()
        {
            var bank = _world.Buildings.Single(x => x.BuildingType == BuildingType.Bank);
            // Elevators are collected in floor order, so lifts[0] is on the ground floor.
            var lifts = bank.Floors.SelectMany(x => x.Rooms).SelectMany(x => x.Containers).OfType<Elevator>().ToArray();

            Assert.Equal(2, lifts.Length);
            var portal = lifts[0].FloorPortal;
            // Both lifts share one FloorPortal that spans floors 0 and 1, with its FromRoom
            // holding the first lift and its ToRoom the second.
            Assert.Same(portal, lifts[1].FloorPortal);
            Assert.Equal(new[] { bank.Floors[0], bank.Floors[1] }, portal.Floors);
            Assert.Contains(lifts[0], portal.FromRoom.Containers);
            Assert.Contains(lifts[1], portal.ToRoom.Containers);
        }

        [Theory]
        [InlineData("indoors")]
        [InlineData("no car")]
        [InlineData("no main door")]
        public void GetOriginRoom_RejectsABuildingWithoutAProperStart(string fault)
        {
            var building = _world.Buildings[0];
            var origin = _rooms.GetOriginRoom(building);
            // Each case breaks one requirement of the origin room: it is not outside, it has no
            // car portal, or it has no main door portal.
            switch (fault)
            {
                case "indoors":
                    origin.IsOutside = false;
                    break;
                case "no car":
                    origin.Portals.RemoveAll(x => x.Door.DoorType == DoorType.Car);
                    break;
                default:
                    origin.Portals.RemoveAll(x => x.Door.DoorType == DoorType.MainDoor);
                    break;
            }

            // ThrowsAny also accepts exception types derived from Exception.
            Assert.ThrowsAny<Exception>(() => _rooms.GetOriginRoom(building));
        }

        [Fact]
        public void ArrangeSecrets_PricesEveryIntelByBuildingAndSecretLevel()
        {
            Assert.All(_world.Buildings, building =>
            {
                // Each alarmed door adds exactly one "Door is wired with Alarm" intel entry.
                var doorAlarms = building.Floors.SelectMany(x => x.Doors).Count(x => x.AlarmSecret != null);
                Assert.Equal(doorAlarms, building.JobInfos.Count(x => x.Info == "Door is wired with Alarm"));
                Assert.All(building.JobInfos, x =>
                {
                    Assert.False(x.IsKnown);
                    // All intel starts unknown and is priced from InfoCost by the pair of building
                    // level and intel level.
                    Assert.Equal(GameConstants.InfoCost[(building.Level, x.InfoLevel)], x.InfoCost);
                });
            });
            Assert.All(_world.Buildings, x => Assert.NotEmpty(x.JobInfos));
        }

        [Fact]
        public void EveryContainerOfTheFourBuildings_HasItsOwnSlotInItsRoom_GuardsRoomBuilderSlotFix()
        {
            var builder = new RoomBuilder();
            var crowded = new List<string>();
            foreach (var building in _world.Buildings)
            {
                foreach (var floor in building.Floors)
                {
                    // Only rooms holding more than one container can have two containers placed in
                    // the same slot.
                    foreach (var room in floor.Rooms.Where(x => x.Containers.Count > 1))
                    {
                        // A throwaway player placed in the room, so that the builder draws that
                        // room's canvas.
                        var thief = new Player { JobStatus = new JobStatus { CurrentRoom = room, CurrentFloor = floor } };
                        var slots = builder.CreateCanvas(thief).GfxContainers.Select(x => x.ContainerLocation).ToArray();
                        Assert.Equal(room.Containers.Count, slots.Length);
                        // Crowded rooms are collected rather than asserted at once, so a single
                        // failure lists every affected room.
                        if (slots.Distinct().Count() != slots.Length)
                        {
                            crowded.Add($"{building.Name}/{room.Text}");
                        }
                    }
                }
            }

            Assert.Empty(crowded);
        }
    }
}
