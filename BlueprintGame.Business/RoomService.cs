/*
 * Builds and wires the heist building model: turns pre-building grids into floors of rooms,
 * portals and doors, resolves portals to their doors and neighbouring rooms, links elevators
 * across floors, gathers purchasable secret info, validates the start room and scales police time
 * limits by crew lookout skill. CreateBuilding only gives portals a DoorID, so
 * ConnectDoorsAndRooms must run before anything reads Portal.Door, FromRoom or ToRoom, including
 * GetOriginRoom. The other public methods change the passed building or job in place rather than
 * returning new objects.
 */
namespace BlueprintGame.Business
{
    using Core.Common;
    using Entities;
    using Entities.Buildings;
    using Entities.Buildings.MetaData;
    using Entities.People;
    using ResLib.Constants;
    using ResLib.Enums;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;

    public class RoomService
    {
        /// <summary>
        /// Stretches all three police limits by the crew's best lookout success percentage,
        /// changing the building's PoliceTimeLimit object in place, so calling it twice compounds
        /// the bonus.
        /// </summary>
        public void AdjustPoliceLimit(ActiveJob activeJob)
        {
            var policeTimeLimit = activeJob.CurrentBuilding.PoliceTimeLimit;
            // Enumerable.Max throws on an empty sequence, so the crew must hold at least one
            // member.
            var bestLookoutLevel = activeJob.Crew.Select(x => ActionService.GetPlayerSkillLevel(x, Skill.Lookout)).Max();
            int lookoutBonus() => SkillRoller.GetSkillPercentageSuccess(bestLookoutLevel);

            // Integer arithmetic truncates: with a bonus of 20 and a warning limit of 300, the
            // result is 300 * 120 / 100 = 360; with a limit of 7 and a bonus of 10 it is 77 / 10 =
            // 7.
            policeTimeLimit.WarningLimit = (policeTimeLimit.WarningLimit * (100 + lookoutBonus())) / 100;
            policeTimeLimit.ArrivalLimit = (policeTimeLimit.ArrivalLimit * (100 + lookoutBonus())) / 100;
            policeTimeLimit.CriticalLimit = (policeTimeLimit.CriticalLimit * (100 + lookoutBonus())) / 100;
        }

        /// <summary>
        /// Rebuilds building.JobInfos from scratch with one entry per secret and one per alarm
        /// secret found in rooms, containers, obstructions, valuables and doors across every floor.
        /// </summary>
        public void ArrangeSecrets(Building building)
        {
            var floors = building.Floors;
            var rooms = floors.SelectMany(x => x.Rooms).ToArray();
            var containers = rooms.SelectMany(x => x.Containers).ToArray();
            var doors = floors.SelectMany(x => x.Doors).ToArray();
            var obstructions = containers.Select(x => x.Obstruction);
            var valuables = containers.SelectMany(x => x.Valuables);
            // Rooms are cast to Secretable so the other kinds can be concatenated; the
            // null-conditional check also drops null items such as containers without an
            // obstruction.
            var secretables = rooms.Concat<Secretable>(containers).Concat(obstructions).Concat(valuables).Concat(doors).Where(x => x?.Secret != null);
            // Because the query is lazy, each item's Level is set only when ToList runs below, and
            // it is set before GetSecretInfo is called for that item. InfoCost is looked up by the
            // pair of building level and secret level.
            var secretableJobInfos = secretables.Select(x =>
            {
                x.Level = building.Level;
                return new JobInfo
                {
                    Info = x.GetSecretInfo(),
                    InfoCost = GameConstants.InfoCost[(building.Level, x.Secret.Level)],
                    OriginalSecret = x.Secret,
                };
            });
            // Alarm secrets are listed separately, so a container with both a Secret and an
            // AlarmSecret produces two entries.
            var containerAlarmJobInfos = containers.Where(x => x.AlarmSecret != null).Select(c => new JobInfo
            {
                Info = $"{c.ContainerType} is wired with Alarm",
                InfoCost = GameConstants.InfoCost[(building.Level, c.AlarmSecret.Level)],
                OriginalSecret = c.AlarmSecret
            });
            var doorAlarmJobInfos = doors.Where(x => x.AlarmSecret != null).Select(c => new JobInfo
            {
                Info = "Door is wired with Alarm",
                InfoCost = GameConstants.InfoCost[(building.Level, c.AlarmSecret.Level)],
                OriginalSecret = c.AlarmSecret
            });

            building.JobInfos = secretableJobInfos.Concat(containerAlarmJobInfos).Concat(doorAlarmJobInfos).ToList();
        }

        /// <summary>
        /// Resolves each portal's DoorID to a Door on the same floor and finds the room on the
        /// other side, then pairs elevators that share a FloorPortalID into a cross-floor link.
        /// </summary>
        public void ConnectDoorsAndRooms(Building building)
        {
            building.Floors.ForEach(f =>
            {
                f.Rooms.ForEach(r =>
                {
                    r.Portals.ForEach(p =>
                    {
                        // Single throws unless exactly one door on the floor has this ID. The
                        // start room's Guid.Empty portal matches the car door that CreateFloor
                        // adds to each floor.
                        p.Door = f.Doors.Single(d => d.ID == p.DoorID);
                        p.FromRoom = r;
                        // The neighbour is the other room on the same floor whose portals use the
                        // same door ID; the car portal has none, so its ToRoom stays null.
                        p.ToRoom = f.Rooms.Except(new[] { r }).FirstOrDefault(x => x.Portals.Any(y => y.DoorID == p.DoorID));
                    });
                });
            });

            // Elevators are visited floor by floor, then room by room, so the first and last in
            // each group set the direction of the link. A group of one makes both ends the same
            // room, and middle elevators in larger groups get no FloorPortal.
            building.Floors
                .SelectMany(x => x.Rooms)
                .SelectMany(x => x.Containers)
                .OfType<Elevator>()
                .GroupBy(x => x.FloorPortalID)
                .ForEach(g =>
                {
                    var elevators = g.ToArray();
                    var firstElevator = elevators.First();
                    var lastElevator = elevators.Last();
                    var floorPortal = building.FloorPortals.Single(x => x.ID == g.Key);

                    firstElevator.FloorPortal = floorPortal;
                    lastElevator.FloorPortal = floorPortal;

                    floorPortal.FromRoom = GetRoomOfElevator(firstElevator, building);
                    floorPortal.ToRoom = GetRoomOfElevator(lastElevator, building);

                    floorPortal.FromFloor = GetFloorOfElevator(firstElevator, building);
                    floorPortal.ToFloor = GetFloorOfElevator(lastElevator, building);
                });
        }

        /// <summary>
        /// Builds the floors first and makes the first one active; First throws if the pre-building
        /// has no floors. Portals are still unconnected here.
        /// </summary>
        public Building CreateBuilding(PreBuilding preBuilding)
        {
            var floors = preBuilding.Floors.Select(CreateFloor).ToArray();

            return new Building
            {
                Name = preBuilding.Name,
                BuildingType = preBuilding.BuildingType,
                BlueprintCost = preBuilding.BlueprintCost,
                ItemImage = preBuilding.ItemImage,
                PolaroidImage = preBuilding.PolaroidImage,
                InfoLevel = new DataTable("InfoLevel"),
                PoliceTimeLimit = preBuilding.PoliceTimeLimit,
                Floors = new List<Floor>(floors),
                ActiveFloor = floors.First(),
                FloorPortals = preBuilding.FloorPortals,
                Level = preBuilding.Level,
                DescriptiveText = preBuilding.DescriptiveText,
                MapDescription = preBuilding.MapDescription
            };
        }

        /// <summary>
        /// Returns the outside Center-Center room of the first floor after checking it has exactly
        /// one southward car door and exactly one main door facing elsewhere. It reads portal.Door,
        /// so it needs ConnectDoorsAndRooms to have run.
        /// </summary>
        public Room GetOriginRoom(Building building)
        {
            var floor = building.Floors.First();
            // SingleOrDefault also throws if more than one room matches.
            var originRoom = floor.Rooms.SingleOrDefault(x => x.VerticalLocation == VerticalLocation.Center
                && x.HorizontalLocation == HorizontalLocation.Center && x.IsOutside);

            if (originRoom == null)
            {
                throw new Exception("Jobben må ha ett ute-rom i Center-Center");
            }

            var carDoor = originRoom.Portals.Count(x => x.Direction == Direction.South && x.Door.DoorType == DoorType.Car);

            if (carDoor != 1)
            {
                throw new Exception("Startrommet må ha en bil sørover");
            }

            var mainDoor = originRoom.Portals.Count(x => x.Direction != Direction.South && x.Door.DoorType == DoorType.MainDoor);

            if (mainDoor != 1)
            {
                throw new Exception("Startrommet må ha en hoveddør et annet sted enn sørover");
            }

            return originRoom;
        }

        /// <summary>
        /// Converts a grid of pre-rooms into rooms with portals. HorizontalDoors[row][col] lies
        /// between columns col and col+1, and VerticalDoors[row][col] lies between rows row and
        /// row+1, so the door grids are one short in those dimensions, as the asserts check.
        /// </summary>
        private static Floor CreateFloor(PreFloor preFloor)
        {
            var size = new Size(preFloor.PreRooms.First().Length, preFloor.PreRooms.Length);
            Debug.Assert(preFloor.PreRooms.First().Length == preFloor.VerticalDoors.First().Length);
            Debug.Assert(preFloor.PreRooms.Length == (preFloor.VerticalDoors.Length + 1));
            Debug.Assert(preFloor.PreRooms.First().Length == (preFloor.HorizontalDoors.First().Length) + 1);
            Debug.Assert(preFloor.PreRooms.Length == preFloor.HorizontalDoors.Length);
            // Each floor needs exactly one start room, or Single throws. Its grid position becomes
            // the origin for every room's location.
            var outsideRoom = preFloor.PreRooms.SelectMany(x => x).Where(x => x != null).Single(x => x.IsStartRoom);
            var centerRow = preFloor.PreRooms.Single(x => x.Contains(outsideRoom));
            var centerRowIndex = Array.IndexOf(preFloor.PreRooms, centerRow);
            var centerColumnIndex = Array.IndexOf(centerRow, outsideRoom);
            var rooms = new List<Room>();

            for (var row = 0; row < size.Height; row++)
            {
                for (var col = 0; col < size.Width; col++)
                {
                    var preRoom = preFloor.PreRooms[row][col];

                    if (preRoom == null)
                    {
                        continue;
                    }

                    // Locations are offsets from the start room, with north positive: a start room
                    // at row 2 column 1 gives a room at row 0 column 3 the offsets 2 east and 2
                    // north.
                    var horizontalLocation = (HorizontalLocation)(col - centerColumnIndex);
                    var verticalLocation = (VerticalLocation)(centerRowIndex - row);
                    var portals = new List<Portal>();

                    if (col > 0)
                    {
                        var door = preFloor.HorizontalDoors[row][col - 1];

                        if (door != null)
                        {
                            portals.Add(new Portal
                            {
                                Direction = Direction.West,
                                DoorID = door.ID,
                            });
                        }
                    }

                    if (col < (size.Width - 1))
                    {
                        var door = preFloor.HorizontalDoors[row][col];

                        if (door != null)
                        {
                            portals.Add(new Portal
                            {
                                Direction = Direction.East,
                                DoorID = door.ID,
                            });
                        }
                    }

                    if (row > 0)
                    {
                        var door = preFloor.VerticalDoors[row - 1][col];

                        if (door != null)
                        {
                            portals.Add(new Portal
                            {
                                Direction = Direction.North,
                                DoorID = door.ID,
                            });
                        }
                    }

                    if (row < (size.Height - 1))
                    {
                        var door = preFloor.VerticalDoors[row][col];

                        if (door != null)
                        {
                            portals.Add(new Portal
                            {
                                Direction = Direction.South,
                                DoorID = door.ID,
                            });
                        }
                    }

                    // Adds the car exit, keyed by Guid.Empty. If a grid door also lies to the
                    // south, the start room ends up with two southward portals, and GetOriginRoom
                    // counts only the car one.
                    if (preRoom.IsStartRoom)
                    {
                        portals.Add(new Portal
                        {
                            Direction = Direction.South,
                            DoorID = Guid.Empty
                        });
                    }

                    rooms.Add(new Room
                    {
                        HorizontalLocation = horizontalLocation,
                        VerticalLocation = verticalLocation,
                        Text = preRoom.Text,
                        IsOutside = preRoom.IsOutside,
                        Portals = portals,
                        Containers = preRoom.Containers
                    });
                }
            }

            // Union removes repeated door references, and nulls for empty grid slots are filtered
            // out afterwards.
            var doors = preFloor.VerticalDoors.SelectMany(x => x).Union(preFloor.HorizontalDoors.SelectMany(x => x)).Where(x => x != null).ToList();

            // Every floor gets its own Guid.Empty car door. ConnectDoorsAndRooms searches each
            // floor separately, so these doors never clash.
            doors.Add(new Door
            {
                DoorType = DoorType.Car,
                IsOpen = true,
                ID = Guid.Empty
            });

            return new Floor
            {
                Rooms = rooms,
                Doors = doors,
                FloorNumbering = preFloor.FloorNumbering,
            };
        }

        /// <summary>
        /// Throws unless the elevator appears in exactly one floor's containers.
        /// </summary>
        private static Floor GetFloorOfElevator(Elevator elevator, Building building)
        {
            return building.Floors.Single(f => f.Rooms.SelectMany(r => r.Containers).Any(x => x == elevator));
        }

        /// <summary>
        /// Searches all floors' rooms and throws unless exactly one room holds this elevator.
        /// </summary>
        private static Room GetRoomOfElevator(Elevator elevator, Building building)
        {
            return building.Floors.SelectMany(f => f.Rooms).Single(r => r.Containers.Any(x => x == elevator));
        }
    }
}
