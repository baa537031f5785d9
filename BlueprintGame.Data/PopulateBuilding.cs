/*
 * Builds the fixed layouts of four heist targets as PreBuilding objects: a two-floor bank, a coin
 * shop, a gallery and a jeweller. Each public building method sets the display data, then calls a
 * floor factory. The floor factory creates a PreFloor at the building's level and fills it, in
 * that order, with a room grid, a vertical door grid and a horizontal door grid. The same floor is
 * passed to every step, so rooms and real doors are made through it. Door grids are read against
 * the room grid by position, so the three arrays of one floor must keep matching shapes. Alarmed
 * doors, cases and paintings are linked to alarm cabinets only through a shared AlarmGroup value.
 */
using System;
using System.Collections.Generic;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.Buildings.MetaData;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using ContainerLocation = BlueprintGame.ResLib.Enums.ContainerLocation;

namespace BlueprintGame.Data
{
    /// <summary>
    /// Holds no fields, and every building method builds new objects on each call. Grid rule used
    /// by every floor: with R rows of C rooms, the horizontal door array is R by C-1, and [i][j]
    /// sits between rooms [i][j] and [i][j+1]. The vertical door array is R-1 by C, and [i][j] sits
    /// between rooms [i][j] and [i+1][j]. A null entry puts no door there; Door.Opening() is made
    /// statically rather than through the floor.
    /// </summary>
    public class PopulateBuilding
    {

        /// <summary>
        /// The bank is the only two-floor building. Level.Lvl4 is passed to the constructor and also
        /// set again as Level, so both must change together.
        /// </summary>
        public PreBuilding GetAmericanBuilding()
        {
            // Floors are listed ground floor first. The FloorPortal sets nothing but its ID, so
            // the link between the two floors depends on the two elevators carrying that same
            // Guid. Only this building sets FloorPortals and BlueprintCost.
            return new PreBuilding(Level.Lvl4)
            {
                Name = "American Bank",
                BuildingType = BuildingType.Bank,
                ItemImage = Resources.Barclays240x210,
                PolaroidImage = Resources.barclays_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(600, 600, 120),
                BlueprintCost = 100_000,
                MapDescription = "The central bank of the city, filled to the brim with valuables in its vaults.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "The central bank of the city's aim is price stability and financial stability, and to generate added value through investment management."
                    },
                    {
                        FolderInfoPage.Valuables,
                        "During the night, all the service desks are emptied, and the cash reserve is placed in a safe behind a locked door."
                    },
                    {
                        FolderInfoPage.Obstacles,
                        "The real valuables are placed behind three heavy vault doors in the basement."
                    },
                    {
                        FolderInfoPage.Security,
                        "The cops circle the block every 20 minutes or so. The security in the bank is almost impossible to surpass."
                    }
                },
                Floors = new[] {GetAmericanPreFloor1(), GetAmericanPreFloor2()},
                
                FloorPortals = new[]
                {
                    new FloorPortal()
                    {
                        ID = new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38")
                    }
                },
                Level=Level.Lvl4
            };
        }

        /// <summary>
        /// Ground floor is a 5x4 room grid whose bottom row holds only the street start room at
        /// [4][2].
        /// </summary>
        private PreFloor GetAmericanPreFloor1()
        {
            var floor = new PreFloor(Level.Lvl4)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetAmericanRooms(floor);
            floor.VerticalDoors = GetAmericanVerticalDoors(floor);
            floor.HorizontalDoors = GetAmericanHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// The basement has the same 5x4 shape as the ground floor. The last row of its vertical
        /// grid is all null, so its Outside start room at [4][2] joins no room. The Elevator room
        /// at [0][2] is the way in, through the opening below it into Hallway r8.
        /// </summary>
        private PreFloor GetAmericanPreFloor2()
        {
            var floor = new PreFloor(Level.Lvl4)
            {
                FloorNumbering = "Basement"
            };

            floor.PreRooms = GetAmericanRooms2(floor);
            floor.VerticalDoors = GetAmericanVerticalDoors2(floor);
            floor.HorizontalDoors = GetAmericanHorizontalDoors2(floor);
            return floor;
        }

        /// <summary>
        /// vault1, vault2 and vault3 sit in column 2 of rows 1 to 3. Each one joins a hallway (r8,
        /// r12, r16) to the Vault room east of it (r9, r13, r17). Row 0 is all null, so Inner
        /// Archive, Archive, Elevator and the top-right Vault have no side doors. That Vault is
        /// reached only through the opening above r9, which puts it behind vault1 as well.
        /// </summary>
        private static Door[][] GetAmericanHorizontalDoors2(PreFloor floor)
        {
            Door vault1, vault2, vault3;
            vault1 = floor.CreateVaultDoor().SetVaultLock(Quality.ThreeStars);
            vault2 = floor.CreateVaultDoor().SetVaultLock(Quality.ThreeStars);
            vault3 = floor.CreateVaultDoor().SetVaultLock(Quality.ThreeStars);

            return new Door[][]
            {
                new Door[] { null, null, null },
                new Door[] { Door.Opening(), Door.Opening(), vault1 },
                new Door[] { Door.Opening(), null, vault2 },
                new Door[] { Door.Opening(), null, vault3 },
                new Door[] { null, null, null }

            };
        }

        /// <summary>
        /// Placement of each variable: m joins Toilet r1 to Hallway r2. n, with a two-star lock,
        /// joins r2 to the Stairwell r3, so the elevator sits behind that lock. o and p join the
        /// Junior Office, Hallway r6 and Senior Office. r, with a four-star lock, is the only door
        /// into Security r14 and opens from Hallway r15. s, with a two-star lock, joins r15 to the
        /// Tills r16 where the street door lands.
        /// </summary>
        private static Door[][] GetAmericanHorizontalDoors(PreFloor floor)
        {
            Door m, n, o, p, q, r, s;
            m = floor.CreateDoor();
            n = floor.CreateDoor().SetLock(Quality.TwoStars);
            o = floor.CreateDoor();
            p = floor.CreateDoor().SetLock(Quality.OneStar);
            q = floor.CreateDoor();
            r = floor.CreateDoor().SetLock(Quality.FourStars);
            s = floor.CreateDoor().SetLock(Quality.TwoStars);

            return new Door[][]
            {
                new Door[] { m, n, null },
                new Door[] { o, p, null },
                new Door[] { q, null, Door.Opening() },
                new Door[] { r, s, Door.Opening() },
                new Door[] { null, null, null }
            };
        }

        /// <summary>
        /// a1 and a2 in row 0 shut the Inner Archive and the Archive off from the hallways below
        /// them. a3 at [1][0] joins Hallway r5 to Main Vault r10. Trace: r11, r14 and r15 connect
        /// only to r10 and to each other through openings. So a3 is the single way into all four
        /// Main Vault rooms.
        /// </summary>
        private static Door[][] GetAmericanVerticalDoors2(PreFloor floor)
        {
            Door a1, a2, a3;
            a1 = floor.CreateVaultDoor().SetVaultLock(Quality.TwoStars);
            a2 = floor.CreateVaultDoor().SetVaultLock(Quality.TwoStars);
            a3 = floor.CreateVaultDoor().SetVaultLock(Quality.TwoStars);

            return new Door[][]
            {
                new Door[] { a1, a2, Door.Opening(), Door.Opening() },
                new Door[] { a3, null, Door.Opening(), null },
                new Door[] { Door.Opening(), Door.Opening(), Door.Opening(), null },
                new Door[] { null, null, null, null }
            };
        }

        /// <summary>
        /// a1 at [3][2] is the only street door: it joins the Tills r16 to the Outside start room.
        /// a2 at [0][3] joins the Dining Room r4 to Storage r8, and the Dining Room has no other
        /// door. a6 at [1][3] joins Storage to the Tills r13, so both rooms lie behind a6. The
        /// secret pair on a6, (Second, Blue), equals the SecretContainer on r14's Alpha cabinet.
        /// </summary>
        private static Door[][] GetAmericanVerticalDoors(PreFloor floor)
        {
            Door a1, a2, a6;
            a1 = floor.CreateOutsideDoor().SetLock(Quality.FourStars);
            a2 = floor.CreateDoor();
            // This alarm uses AlarmGroup.Alpha. The cabinet for that group is r14 (Security), so the
            // door and the cabinet are paired by group.
            a6 = floor.CreateDoor().SetLock(Quality.TwoStars).SetAlarm(AlarmGroup.Alpha, (SecretLevel.Second, PencilColor.Blue));

            return new Door[][]
            {
                new Door[] { null, Door.Opening(), null, a2 },
                new Door[] { null, Door.Opening(), null, a6 },
                new Door[] { null, Door.Opening(), Door.Opening(), Door.Opening() },
                new Door[] { null, null, a1, null }

            };
        }

        /// <summary>
        /// Variable numbers do not give grid cells; only the return array places rooms. r10_0 is
        /// the start room and there is no r10.
        /// </summary>
        private static PreRoom[][] GetAmericanRooms(PreFloor floor)
        {
            var r1 = floor.CreateRoom("Toilet");
            // In each chain, the SetLocation and Secret calls are written straight after the Add
            // they are meant for. The chain's result is what is stored in the room grid.
            var r2 = floor.CreateRoom("Hallway").AddPainting(Quality.TwoStars)
                .SetLocation(ContainerLocation.NorthWest);
            // The Guid must match the FloorPortal ID and the basement's elevator. AlarmGroup.Beta
            // ties this elevator to the Quality.FourStars alarm cabinet in r14.
            var r3 = floor.CreateRoom("Stairwell")
                .AddElevator(new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38"), AlarmGroup.Beta, null, (SecretLevel.Third, PencilColor.Orange))
                .AddVideoSurveillance().SetLocation(ContainerLocation.EastEast).SecretContainer(SecretLevel.First, PencilColor.Pink);
            // The Dining Room is reachable only from Storage through a2, which is itself behind
            // the alarmed door a6.
            var r4 = floor.CreateRoom("Dining Room").AddPainting(Quality.NoStars).SetLocation(ContainerLocation.NorthWest)
                .AddPainting(Quality.NoStars).SetLocation(ContainerLocation.SouthEast);

            var r5 = floor.CreateRoom("Junior Office").AddEmptyDesk(Quality.OneStar)
                .SetLocation(ContainerLocation.WestWest);
            var r6 = floor.CreateRoom("Hallway");
            var r7 = floor.CreateRoom("Senior Office")
                .AddJeweleryInDesk(Quality.ThreeStars).SetLocation(ContainerLocation.NorthEast);

            // The three-star cash safe is in the room that a6 guards. Its SecretValuables pair is
            // (First, Green).
            var r8 = floor.CreateRoom("Storage")
                .AddCashInSafe(Quality.ThreeStars).SetLocation(ContainerLocation.SouthWest).SecretValuables(SecretLevel.First, PencilColor.Green);
            var r9 = floor.CreateRoom("Junior Office").AddEmptyDesk(Quality.OneStar)
                .SetLocation(ContainerLocation.WestWest);
            var r11 = floor.CreateRoom("Hallway");
            // The two Tills rooms r12 and r13 are joined by an opening at horizontal [2][2]. Their
            // one-star cash desks are placed at different compass spots.
            var r12 = floor.CreateRoom("Tills").AddCashInDesk(Quality.OneStar)
                .SetLocation(ContainerLocation.NorthWest).AddCashInDesk(Quality.OneStar)
                .SetLocation(ContainerLocation.EastEast);
            var r13 = floor.CreateRoom("Tills")
                .AddCashInDesk(Quality.OneStar).SetLocation(ContainerLocation.NorthWest).AddCashInDesk(Quality.OneStar)
                .SetLocation(ContainerLocation.EastEast).AddCashInDesk(Quality.OneStar).SetLocation(ContainerLocation.SouthEast);
            // The Alpha cabinet's secret pair (Second, Blue) matches door a6. The Beta cabinet's
            // pair (Third, Orange) matches the Stairwell elevator's alarm. Keep each pair equal to
            // the one on its group's alarm when editing.
            var r14 = floor.CreateRoom("Security")
                .AddSurveillanceCenter(Quality.OneStar).SetLocation(ContainerLocation.SouthWest).SecretContainer(SecretLevel.Third, PencilColor.Green)
                .AddAlarmCabinet(Quality.ThreeStars,AlarmGroup.Alpha).SetLocation(ContainerLocation.NorthEast).SecretContainer(SecretLevel.Second,PencilColor.Blue).AddAlarmCabinet(Quality.FourStars, AlarmGroup.Beta).SetLocation(ContainerLocation.EastEast).SecretContainer(SecretLevel.Third, PencilColor.Orange);
            var r15 = floor.CreateRoom("Hallway").AddVideoSurveillance().SetLocation(ContainerLocation.WestWest);
            var r16 = floor.CreateRoom("Tills").AddVideoSurveillance().SetLocation(ContainerLocation.NorthEast);
            var r17 = floor.CreateRoom("Tills")
                .AddCashInDesk(Quality.OneStar).SetLocation(ContainerLocation.SouthEast);

            // Every floor in this class has exactly one CreateStartRoom, placed in the bottom row
            // at column 2.
            var r10_0 = floor.CreateStartRoom("Outside");

            // Row 4 is null except [4][2], so a1 at vertical [3][2] is the only door that touches
            // the start room.
            return new[]
            {
                new[] { r1, r2, r3, r4 },
                new[] { r5, r6, r7, r8 },
                new[] { r9, r11, r12, r13 },
                new[] { r14, r15, r16, r17 },
                new[] { null, null, r10_0, null },
            };

        }

        /// <summary>
        /// Secret markings follow quality here. Every four-star valuable uses
        /// SecretValuables(Third, Pink). Every three-star safe or painting uses (Second, Orange).
        /// The two-star and lower items carry none.
        /// </summary>
        private static PreRoom[][] GetAmericanRooms2(PreFloor floor)
        {
            var r1 = floor.CreateRoom("Inner Archive").AddCashInSafe(Quality.FourStars).SetLocation(ContainerLocation.NorthWest).SecretValuables(SecretLevel.Third,PencilColor.Pink)
                .AddEmptyDesk(Quality.TwoStars).SetLocation(ContainerLocation.SouthWest);
            var r2 = floor.CreateRoom("Archive").AddEmptyDesk(Quality.TwoStars).SetLocation(ContainerLocation.SouthWest).AddEmptyDesk(Quality.OneStar).SetLocation(ContainerLocation.SouthEast);
            // This elevator passes only the Guid. Unlike the Stairwell elevator upstairs, it has
            // no alarm group and no secret pair.
            var r3 = floor.CreateRoom("Elevator")
                .AddElevator(new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38"))
                .SetLocation(ContainerLocation.NorthWest);
            var r4 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.NorthWest).SecretValuables(SecretLevel.Third, PencilColor.Pink)
                .AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.SouthWest).SecretValuables(SecretLevel.Third, PencilColor.Pink)
                .AddCashInSafe(Quality.FourStars).SetLocation(ContainerLocation.SouthEast).SecretValuables(SecretLevel.Third, PencilColor.Pink);
            var r5 = floor.CreateRoom("Hallway");
            var r7 = floor.CreateRoom("Hallway");
            var r8 = floor.CreateRoom("Hallway");
            var r9 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.SouthEast).SecretValuables(SecretLevel.Third, PencilColor.Pink)
                .AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.NorthEast).SecretValuables(SecretLevel.Third, PencilColor.Pink);
            // The Main Vault rooms r10 and r11 hold cash desks rather than safes. They sit behind
            // vault lock a3 with r14 and r15.
            var r10 = floor.CreateRoom("Main Vault").AddCashInDesk(Quality.OneStar).SetLocation(ContainerLocation.SouthWest);
            var r11 = floor.CreateRoom("Main Vault").AddCashInDesk(Quality.TwoStars).SetLocation(ContainerLocation.SouthEast);
            var r12 = floor.CreateRoom("Hallway");
            var r13 = floor.CreateRoom("Vault").AddPainting(Quality.ThreeStars).SetLocation(ContainerLocation.NorthWest).SecretValuables(SecretLevel.Second,PencilColor.Orange)
                .AddPainting(Quality.ThreeStars).SetLocation(ContainerLocation.EastEast).SecretValuables(SecretLevel.Second, PencilColor.Orange)
                .AddPainting(Quality.ThreeStars).SetLocation(ContainerLocation.SouthEast).SecretValuables(SecretLevel.Second, PencilColor.Orange)
                .AddPainting(Quality.ThreeStars).SetLocation(ContainerLocation.NorthEast).SecretValuables(SecretLevel.Second, PencilColor.Orange)
                .AddPainting(Quality.ThreeStars).SetLocation(ContainerLocation.WestWest).SecretValuables(SecretLevel.Second, PencilColor.Orange);
            var r14 = floor.CreateRoom("Main Vault").AddCashInSafe(Quality.TwoStars).SetLocation(ContainerLocation.NorthEast).AddCashInSafe(Quality.ThreeStars).SetLocation(ContainerLocation.WestWest).SecretValuables(SecretLevel.Second,PencilColor.Orange);
            var r15 = floor.CreateRoom("Main Vault").AddCashInSafe(Quality.TwoStars).SetLocation(ContainerLocation.NorthEast).AddCashInSafe(Quality.ThreeStars).SetLocation(ContainerLocation.WestWest).SecretValuables(SecretLevel.Second, PencilColor.Orange);
            var r16 = floor.CreateRoom("Hallway");
            var r17 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.SouthEast).SecretValuables(SecretLevel.Third, PencilColor.Pink)
                .AddCashInSafe(Quality.FourStars).SetLocation(ContainerLocation.NorthWest).SecretValuables(SecretLevel.Third, PencilColor.Pink);

            // The basement's vertical grid has no door in its last row, so nothing on this floor
            // leads to this start room.
            var r19 = floor.CreateStartRoom("Outside");

            // Rows keep four entries each to match the vertical grid's four columns and the
            // horizontal grid's five rows.
            return new[]
            {
                new[] { r1, r2, r3, r4 },
                new[] { r5, r7, r8, r9 },
                new[] { r10, r11, r12, r13 },
                new[] { r14, r15, r16, r17 },
                new[] { null, null, r19, null }
            };
        }


        #region Bonanza

        /// <summary>
        /// The Bonanza coin shop is a single-floor Level.Lvl1 building. The constructor argument and
        /// the Level property are kept equal.
        /// </summary>
        public PreBuilding GetBonanzaBuilding()
        {
            // A single floor with neither FloorPortals nor BlueprintCost set, as in the other
            // one-floor buildings.
            return new PreBuilding(Level.Lvl1)
            {
                Name = "Bonanza Coins",
                BuildingType = BuildingType.CoinDealer,
                ItemImage = Resources.Bonanza240x210,
                PolaroidImage = Resources.bonanza_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(180, 60, 60),
                Floors = new[] { GetBonanzaPreFloor() },
                MapDescription = "Coin shop in a small town neighbourhood. Most of the coins are on display in the front room, in glass cases.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Bonanza Coins is located in a small town neighbourhood of Manchester. It is run by a stingy old man, who is paranoid about his antique coins. Most of the coins are on display in the front room, in glass cases."
                    },
                    {
                        FolderInfoPage.Valuables,
                        "It can be hard to figure out which coins are the most valuable - as there are a lot of them on display."
                    },
                    {
                        FolderInfoPage.Obstacles,
                        "The outer door is always locked at night. Each individual case inside will also be locked. The owner is rumoured to hide his most precious coins in a safe in his office."
                    },
                    {
                        FolderInfoPage.Security,
                        "The cops circle the block every 5 minutes or so. If they see something is off, they will investigate."
                    }
                },
                Level=Level.Lvl1
            };
        }


        /// <summary>
        /// The room grid is 4x3, so this grid is 4x2. Row 1 holds two unlocked doors: Bathroom to
        /// Hallway and Hallway to Inner exhibition. Row 2 openings join the three exhibition rooms.
        /// Row 0 is null, so the Office and the Cashier desk share no door. The (Door)null casts
        /// give each implicitly typed row an element type, since a bare null has none.
        /// </summary>
        private static Door[][] GetBonanzaDoors_Horizontal(PreFloor floor)
        {
            return new[]
            {
                new[] { (Door)null, null },
                new[] { floor.CreateDoor(), floor.CreateDoor() },
                new[] { Door.Opening(), Door.Opening() },
                new[] { (Door)null, null }
            };
        }

        /// <summary>
        /// a, with a one-star lock at [2][2], leads from the street into the Showcase by the main
        /// door. Openings in column 2 run up from there through Inner exhibition to the Cashier
        /// desk. Trace to the Office: Showcase, Inner exhibition, unlocked door to Hallway, then b.
        /// </summary>
        private static Door[][] GetBonanzaDoors_Vertical(PreFloor floor)
        {
            var a = floor.CreateOutsideDoor().SetLock(Quality.OneStar);
            // b, the lock with Quality.NoStars, sits at [0][1] between the Office and the Hallway below
            // it.
            var b = floor.CreateDoor().SetLock(Quality.NoStars);

            return new[]
            {
                new[] { null, b, Door.Opening()},
                new[] { null, null, Door.Opening() },
                new[] { null, null, a }
            };
        }

        /// <summary>
        /// Same order as the other floor factories: rooms first, then vertical doors, then
        /// horizontal doors, all made through this floor.
        /// </summary>
        private static PreFloor GetBonanzaPreFloor()
        {
            var floor = new PreFloor(Level.Lvl1)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetBonanzaRooms(floor);
            floor.VerticalDoors = GetBonanzaDoors_Vertical(floor);
            floor.HorizontalDoors = GetBonanzaDoors_Horizontal(floor);
            return floor;
        }

        /// <summary>
        /// Cells [0][0], [3][0] and [3][1] are null, so no room exists there. The grid is irregular
        /// rather than a full rectangle.
        /// </summary>
        private static PreRoom[][] GetBonanzaRooms(PreFloor floor)
        {


            // The one-star cash desk is marked SetOpen. The Alpha cabinet carries the secret pair
            // (Third, Green), while the Alpha case in the Showcase carries SecretAlarm(First,
            // Green). AddValuable follows AddCoinsInSafe in the same chain, and the only
            // SetLocation after the safe comes after both calls.
            var r2_1 = floor.CreateRoom("Office").AddCashInDesk(Quality.OneStar).SetOpen().SetLocation(ContainerLocation.WestWest).AddAlarmCabinet(Quality.OneStar, AlarmGroup.Alpha).SetLocation(ContainerLocation.EastEast).SecretContainer(SecretLevel.Third, PencilColor.Green)
                .AddCoinsInSafe(Quality.ThreeStars).SecretValuables(SecretLevel.Third,PencilColor.Orange).AddValuable(ValuableType.Coins, Quality.OneStar).SetLocation(ContainerLocation.NorthWest);
            var r2_2 = floor.CreateRoom("Bathroom and broom closet").AddPainting(Quality.NoStars);
            var r2_3 = floor.CreateRoom("Hallway");
            var r2_4 = floor.CreateRoom("Cashier desk").AddCashInDesk(Quality.OneStar).SetLocation(ContainerLocation.NorthWest);

            var r3_2 = floor.CreateRoom("Inner exhibition").AddCoinsInCase(Quality.TwoStars).SetLocation(ContainerLocation.SouthEast).SecretValuables(SecretLevel.Second,PencilColor.Pink);
            // obstructionQuality is passed by name, so other optional parameters can be skipped.
            // The same form is used on the window cases in r4_1 and r4_4.
            var r3_4 = floor.CreateRoom("Inner window exhibition").AddCoinsInCase(Quality.OneStar, obstructionQuality: Quality.TwoStars)
                .SetLocation(ContainerLocation.NorthWest).SecretValuables(SecretLevel.Second, PencilColor.Blue).AddCoinsInCase(Quality.ThreeStars, obstructionQuality: Quality.TwoStars)
                .SetLocation(ContainerLocation.WestWest).SecretValuables(SecretLevel.Second, PencilColor.Orange);
            var r4_1 = floor.CreateRoom("Window exhibition").AddCoinsInCase(Quality.OneStar, obstructionQuality: Quality.TwoStars)
                .SetLocation(ContainerLocation.NorthWest).AddCoinsInCase(Quality.TwoStars).SetLocation(ContainerLocation.WestWest).SecretValuables(SecretLevel.Second, PencilColor.Pink);
            // AlarmGroup.Alpha links this case to the Office's alarm cabinet.
            var r4_4 = floor.CreateRoom("Showcase area by the main door").AddCoinsInCase(Quality.ThreeStars, AlarmGroup.Alpha, obstructionQuality:Quality.TwoStars)
                .SetLocation(ContainerLocation.SouthEast).SecretAlarm(SecretLevel.First,PencilColor.Green);
            // The street start room sits at [3][2], below the Showcase and joined to it by door a.
            var r5_2 = floor.CreateStartRoom("Outside Bonanza Coins");


            // The trailing comma in the first row is allowed in C# and adds no element, so that
            // row still has three entries.
            return new[]
            {
                new[] {null, r2_1, r2_4,}, 
                new []{r2_2, r2_3,r3_2 },
                new []{r3_4, r4_1,r4_4},
                new []{null, null, r5_2 }
            };
        }
        #endregion


        #region Bruni

        /// <summary>
        /// The Bruni gallery is a single-floor Level.Lvl2 building with a 5x4 room grid.
        /// </summary>
        public PreBuilding GetBruniBuilding()
        {
            // A single Lvl2 floor. The floor factory passes the same level to PreFloor, so both
            // values must change together.
            return new PreBuilding(Level.Lvl2)
            {
                Name = "Bruni Gallery",
                BuildingType = BuildingType.Gallery,
                ItemImage = Resources.Bruni240x210,
                PolaroidImage = Resources.bruni_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(300, 300, 60),
                Floors = new[] { GetBruniPreFloor() },
                MapDescription =
                    "This renowned art gallery has a vast exhibition of valuable paintings, visible through huge glass windows.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Bruni Gallery is a huge exhibition of valuable paintings. Most of the paintings can be seen from the street through huge glass windows. As the collection is large, you need to prioritize."
                    },
                    {
                        FolderInfoPage.Valuables,
                        "There are some precious paintings in the building, and a few status. The storage area should have some paintings as well."

                    },
                    {
                        FolderInfoPage.Obstacles,
                        "The main door is locked, so you will need a good locksmith."
                    },
                    {
                        FolderInfoPage.Security,
                        "The cops circle the block every 10 minutes or so. If they see something is off, they will investigate. In addition, some of the valuables are protected with an alarm."
                    }
                },
                Level=Level.Lvl2
            };
        }

        /// <summary>
        /// This is a 5x3 grid. The variable called lockedOfficeDoor is at [0][0], between the Office
        /// and the Repair Room. It is not the street door.
        /// </summary>
        private static Door[][] GetBruniHorizontalDoors(PreFloor floor)
        {
            // This is a one-star lock. The other door out of the Office is repairedRoomDoor in the
            // vertical grid.
            var lockedOfficeDoor = floor.CreateDoor().SetLock(Quality.OneStar);

            return new[] {
                new[] { lockedOfficeDoor, Door.Opening(), Door.Opening() },
                new[] { null, Door.Opening(), Door.Opening() },
                new[] { Door.Opening(), null, Door.Opening() },
                new[] { null, Door.Opening(), Door.Opening() },
                new[] { (Door)null, null, null }
            };
        }

        /// <summary>
        /// Rooms are set first, then the vertical and horizontal doors, all created through this
        /// one floor.
        /// </summary>
        private static PreFloor GetBruniPreFloor()
        {
            var floor = new PreFloor(Level.Lvl2)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetBruniRooms(floor);
            floor.VerticalDoors = GetBruniVerticalDoors(floor);
            floor.HorizontalDoors = GetBruniHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// Names do not give cells. For example, r2_1 is the start room at [4][2], and r2_2 (Inner
        /// Storage) is at [0][3]. No room here calls SetLocation.
        /// </summary>
        private static PreRoom[][] GetBruniRooms(PreFloor floor)
        {
            // The Alpha cabinet's secret pair (First, Blue) equals the alarm secret on
            // lockedMainDoor. The Beta cabinet's (Second, Orange) equals every SecretAlarm given
            // to Beta items in this gallery.
            var r1_1 = floor.CreateRoom("Office")
                .AddCashInDesk(Quality.NoStars).AddAlarmCabinet(Quality.TwoStars, AlarmGroup.Alpha).SecretContainer(SecretLevel.First, PencilColor.Blue).AddAlarmCabinet(Quality.ThreeStars, AlarmGroup.Beta)
                .SecretContainer(SecretLevel.Second, PencilColor.Orange);
            var r1_2 = floor.CreateRoom("Repair Room").AddPainting(Quality.OneStar).AddPainting(Quality.NoStars);
            // Storage is reachable only from the Repair Room, which is reached only through the
            // Office's one-star door. The same holds for the Inner Storage beside it.
            var r1_3 = floor.CreateRoom("Storage")
                .AddPainting(Quality.OneStar).AddPainting(Quality.ThreeStars).SecretValuables(SecretLevel.Third,PencilColor.Pink).AddAntiqueInCase(Quality.ThreeStars);
            var r2_2 = floor.CreateRoom("Inner Storage").AddPainting(Quality.NoStars).AddPainting(Quality.TwoStars).AddPainting(Quality.OneStar).AddPainting(Quality.NoStars);

            // Both alarmed paintings use AlarmGroup.Beta. The matching cabinet is the second one
            // added in the Office.
            var r2_3 = floor.CreateRoom("Inner Collection").AddPainting(Quality.TwoStars, AlarmGroup.Beta).SecretAlarm(SecretLevel.Second, PencilColor.Orange).AddPainting(Quality.ThreeStars, AlarmGroup.Beta).SecretValuables(SecretLevel.Third,PencilColor.Pink).SecretAlarm(SecretLevel.Second, PencilColor.Orange).AddAntiqueInCase(Quality.OneStar).AddAntiqueInCase(Quality.OneStar);
            var r3_1 = floor.CreateRoom("Left Prize Wall").AddPainting(Quality.OneStar).AddPainting(Quality.OneStar).AddPainting(Quality.TwoStars, AlarmGroup.Beta)
                .SecretAlarm(SecretLevel.Second, PencilColor.Orange);
            var r3_2 = floor.CreateRoom("Center Prize Wall").AddPainting(Quality.ThreeStars).SecretValuables(SecretLevel.Third, PencilColor.Pink).AddPainting(Quality.OneStar);
            var r3_3 = floor.CreateRoom("Right Prize Wall").AddPainting(Quality.OneStar).AddPainting(Quality.TwoStars, AlarmGroup.Beta).SecretAlarm(SecretLevel.Second, PencilColor.Orange).AddPainting(Quality.ThreeStars, AlarmGroup.Beta).SecretValuables(SecretLevel.Third, PencilColor.Pink).SecretAlarm(SecretLevel.Second, PencilColor.Orange);

            // The single statue case carries a Beta alarm, so disabling the Office's Beta cabinet
            // covers it along with the alarmed paintings.
            var r4_1 = floor.CreateRoom("Prized Statue").AddAntiqueInCase(Quality.ThreeStars, AlarmGroup.Beta).SecretAlarm(SecretLevel.Second, PencilColor.Orange);


            var r4_2 = floor.CreateRoom("Passing Hall")
                .AddPainting(Quality.OneStar);
            var r4_3 = floor.CreateRoom("Hallway").AddPainting(Quality.TwoStars);
            var r4_4 = floor.CreateRoom("Paintings Alcove").AddPainting(Quality.OneStar).AddPainting(Quality.OneStar).AddPainting(Quality.OneStar).AddPainting(Quality.TwoStars);
            var r5_1 = floor.CreateRoom("Window Statues")
                .AddAntiqueInCase(Quality.OneStar).AddPainting(Quality.OneStar).AddPainting(Quality.ThreeStars).SecretValuables(SecretLevel.Third, PencilColor.Pink).AddAntiqueInCase(Quality.TwoStars);
            var r5_2 = floor.CreateRoom("Paintings by Window").AddPainting(Quality.OneStar).AddPainting(Quality.OneStar);
            var r5_3 = floor.CreateRoom("Lobby");
            var r5_4 = floor.CreateRoom("Window Painting").AddPainting(Quality.OneStar).AddPainting(Quality.OneStar);
            // The street start room sits at [4][2], below the Lobby and joined to it by
            // lockedMainDoor.
            var r2_1 = floor.CreateStartRoom("Outside");

            return new[]{
                new[]{r1_1,r1_2,r1_3,r2_2},
                new[]{r2_3,r3_1,r3_2,r3_3},
                new[]{r4_1,r4_2,r4_3,r4_4},
                new[]{r5_1,r5_2,r5_3,r5_4},
                new PreRoom[]{null,null,r2_1,null }
            };
        }
        /// <summary>
        /// lockedMainDoor at [3][2] is the only door between the Lobby and the street. It is also
        /// the only SetAlarm call in this class with a TimeSpan argument. repairedRoomDoor at
        /// [0][0] joins the Office to the Inner Collection below it. Trace: street, Lobby,
        /// Paintings by Window, Passing Hall, Prized Statue, Inner Collection, repairedRoomDoor,
        /// Office, lockedOfficeDoor, Repair Room, Storage, Inner Storage. Row 0 has no other
        /// vertical door, so the storage rooms lie behind both locks.
        /// </summary>
        private static Door[][] GetBruniVerticalDoors(PreFloor floor)
        {
            var lockedMainDoor = floor.CreateOutsideDoor().SetLock(Quality.ThreeStars).SetAlarm(AlarmGroup.Alpha, TimeSpan.FromMinutes(10), (SecretLevel.First, PencilColor.Blue));
            var repairedRoomDoor = floor.CreateDoor().SetLock(Quality.TwoStars);

            return new[] {
                new[] { repairedRoomDoor, null, null, null },
                new[] { Door.Opening(), Door.Opening(), Door.Opening(),null },
                new[] { Door.Opening(), Door.Opening(), Door.Opening(), null },
                new Door[] {null, null, lockedMainDoor, null }
            };
        }

        #endregion



        #region Pandora

        /// <summary>
        /// The Pandora jeweller is a single-floor Level.Lvl3 building with the largest grid here: 6
        /// rows by 5 columns.
        /// </summary>
        public PreBuilding GetPandoraBuilding()
        {
            // A single Lvl3 floor. The grid has 6 rows of 5 rooms, with the street start room
            // alone in the bottom row.
            return new PreBuilding(Level.Lvl3)
            {
                Name = "Pandora",
                BuildingType = BuildingType.Diamond,
                ItemImage = Resources.Pandora240x210,
                PolaroidImage = Resources.pandora_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(300, 300, 60),
                Floors = new[] { GetPandoraPreFloor() },
                MapDescription = "One of the finest jewelers in town. This is the largest selection of certificated diamonds in the city.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Pandora's has the largest selection of certificated diamonds in the city. The high level of security makes it near impossible to break into."
                    },
                    {
                        FolderInfoPage.Valuables,
                        "They offer both loose diamonds and exquisite jewellery. The jewellery here is of very varying quality."

                    },
                    {
                        FolderInfoPage.Obstacles,
                        "Most doors are locked, and the most valuable pieces are locked behind a great vault door and there in multiple safes."
                    },
                    {
                        FolderInfoPage.Security,
                        "The cops circle the block every 10 minutes or so. If they see something is off, they will investigate."
                    }
                },
                Level = Level.Lvl3
            };
        }

        /// <summary>
        /// The only public floor factory; the other floor factories are private.
        /// </summary>
        public PreFloor GetPandoraPreFloor()
        {
            var floor = new PreFloor(Level.Lvl3)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetPandoraRooms(floor);
            floor.VerticalDoors = GetPandoraVerticalDoors(floor);
            floor.HorizontalDoors = GetPandoraHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// This is a 6x4 grid. lockedAlarmDoor at [4][3] uses AlarmGroup.Beta, whose cabinet is the
        /// second one in Security.
        /// </summary>
        private static Door[][] GetPandoraHorizontalDoors(PreFloor floor)
        {
            // lockedSecretDoor at [2][1] joins Office r2_5 to Hallway r2_4. staffEnterence at
            // [2][3] joins Hallway r2_3 to Security r3_1 and is the only door into Security.
            // kitchenShowroomDoor at [4][0] joins the Kitchen to Showroom r1_3.
            var lockedSecretDoor = floor.CreateDoor().SetLock(Quality.TwoStars);
            var staffEnterence = floor.CreateDoor().SetLock(Quality.ThreeStars);
            // The only SetAlarm call in this class without a secret pair. It joins Showroom r1_5
            // to Storage r2_1, which leads up through an opening to Storage r2_2.
            var lockedAlarmDoor = floor.CreateDoor().SetLock(Quality.OneStar).SetAlarm(AlarmGroup.Beta);
            var kitchenShowroomDoor = floor.CreateDoor();

            return new[] {
                new[] { null, Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { null, Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { Door.Opening(), lockedSecretDoor, Door.Opening(), staffEnterence },
                new[] { null, Door.Opening(), Door.Opening(), null },
                new[] { kitchenShowroomDoor, Door.Opening(), Door.Opening(), lockedAlarmDoor },
                new[] { (Door)null, null, null, null }
            };
        }

        /// <summary>
        /// vault1 at [1][0] joins Vault r3_2 to Office r2_6 below it. The opening at [0][0] joins
        /// r3_2 to Vault r3_3. Neither vault room has a horizontal door, so vault1 is the way into
        /// both. alarmdoor1 at [1][2] joins Hallway r2_4 to Workshop r3_8 and is the only door into
        /// the eight-room workshop block. lockedDoor1 joins Office r2_6 to the Toilet, and
        /// lockedDoor2 joins Hallway r2_3 to Showroom r1_8.
        /// </summary>
        private static Door[][] GetPandoraVerticalDoors(PreFloor floor)
        {
            var mainEnterence = floor.CreateOutsideDoor().SetLock(Quality.ThreeStars);

            var vault1 = floor.CreateVaultDoor().SetVaultLock(Quality.FourStars).SetAlarm(AlarmGroup.Alpha, (SecretLevel.First, PencilColor.Pink));
            var alarmdoor1 = floor.CreateDoor().SetLock(Quality.TwoStars).SetAlarm(AlarmGroup.Beta, (SecretLevel.Second, PencilColor.Orange));
            var lockedDoor1 = floor.CreateDoor().SetLock(Quality.TwoStars);
            var lockedDoor2 = floor.CreateDoor().SetLock(Quality.TwoStars);
            var toiletKitchenDoor = floor.CreateDoor();


            return new[] {
                new[] { Door.Opening(), Door.Opening(), Door.Opening(), Door.Opening(),Door.Opening()},
                new[] { vault1, null, alarmdoor1, null, null },
                new[] { lockedDoor1, null, null, lockedDoor2, null },
                new[] { toiletKitchenDoor, Door.Opening(), Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { null, null, mainEnterence, null, null}
            };
        }

        /// <summary>
        /// Names do not give cells. For example, r3_3 (a Vault) is at [0][0] and r1_1 (Kitchen) is
        /// at [4][0]. Only the return array places rooms.
        /// </summary>
        private static PreRoom[][] GetPandoraRooms(PreFloor floor)
        {
            var r1_1 = floor.CreateRoom("Kitchen").AddPainting(Quality.NoStars).SetLocation(ContainerLocation.WestWest)
                .AddPainting(Quality.NoStars).SetLocation(ContainerLocation.NorthEast);
            var r1_2 = floor.CreateRoom("Toilet");
            var r1_3 = floor.CreateRoom("Showroom").AddCashInDesk(Quality.TwoStars).SetLocation(ContainerLocation.NorthEast)
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.EastEast);
            var r1_4 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.NorthWest)
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.EastEast);
            var r1_5 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.NorthWest)
                .AddCashInDesk(Quality.TwoStars).SetLocation(ContainerLocation.WestWest);
            var r1_6 = floor.CreateRoom("Showroom").AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.NorthWest)
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.EastEast);
            var r1_7 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.EastEast)
                .AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.SouthWest);
            var r1_8 = floor.CreateRoom("Showroom").AddJeweleryInCase(Quality.OneStar).SetLocation(ContainerLocation.NorthWest)
                .AddVideoSurveillance().SetLocation(ContainerLocation.SouthEast).SecretContainer(SecretLevel.First, PencilColor.Blue);
            var r2_1 = floor.CreateRoom("Storage").AddJeweleryInSafe(Quality.OneStar).SetLocation(ContainerLocation.SouthEast);
            var r2_2 = floor.CreateRoom("Storage").AddJeweleryInSafe(Quality.OneStar).SetLocation(ContainerLocation.SouthEast)
                .AddJeweleryInSafe(Quality.TwoStars).SetLocation(ContainerLocation.NorthWest).SecretContainer(SecretLevel.First, PencilColor.Pink).SecretValuables(SecretLevel.Second, PencilColor.Blue)
                .AddJeweleryInSafe(Quality.TwoStars).SetLocation(ContainerLocation.EastEast).SecretContainer(SecretLevel.First, PencilColor.Pink).SecretValuables(SecretLevel.Second, PencilColor.Pink);
            var r2_3 = floor.CreateRoom("Hallway").AddPainting(Quality.NoStars).SetLocation(ContainerLocation.NorthWest);
            var r2_4 = floor.CreateRoom("Hallway").AddPainting(Quality.NoStars).SetLocation(ContainerLocation.WestWest);
            var r2_5 = floor.CreateRoom("Office").AddEmptyDesk(Quality.OneStar);
            var r2_6 = floor.CreateRoom("Office").AddAntiqueInCase(Quality.ThreeStars).AddAntiqueInCase(Quality.TwoStars).AddVideoSurveillance().SetLocation(ContainerLocation.EastEast)
                .SecretContainer(SecretLevel.Second, PencilColor.Pink);
            // The Alpha cabinet's pair (First, Pink) equals vault1's alarm secret. The Beta
            // cabinet's pair (Second, Orange) equals alarmdoor1's. lockedAlarmDoor is also Beta
            // but has no secret.
            var r3_1 = floor.CreateRoom("Security").AddAlarmCabinet(Quality.ThreeStars,AlarmGroup.Alpha).SetLocation(ContainerLocation.NorthEast).SecretContainer(SecretLevel.First,PencilColor.Pink)
                .AddAlarmCabinet(Quality.TwoStars,AlarmGroup.Beta).SetLocation(ContainerLocation.WestWest).SecretContainer(SecretLevel.Second, PencilColor.Orange)
                .AddSurveillanceCenter(Quality.TwoStars).SetLocation(ContainerLocation.SouthEast).SecretContainer(SecretLevel.Second, PencilColor.Green);
            // Every safe in both Vault rooms has SecretContainer(First, Pink), the same pair as
            // vault1 and the Alpha cabinet. Only the four-star safe in r3_3 also has
            // SecretValuables.
            var r3_2 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.TwoStars).SetLocation(ContainerLocation.SouthWest).SecretContainer(SecretLevel.First, PencilColor.Pink)
                .AddJeweleryInSafe(Quality.TwoStars).SetLocation(ContainerLocation.SouthEast).SecretContainer(SecretLevel.First, PencilColor.Pink);
            var r3_3 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.ThreeStars).SetLocation(ContainerLocation.SouthWest).SecretContainer(SecretLevel.First, PencilColor.Pink)
                .AddJeweleryInSafe(Quality.ThreeStars).SetLocation(ContainerLocation.SouthEast).SecretContainer(SecretLevel.First, PencilColor.Pink).AddJeweleryInSafe(Quality.ThreeStars)
                .SetLocation(ContainerLocation.EastEast).SecretContainer(SecretLevel.First, PencilColor.Pink).AddJeweleryInSafe(Quality.FourStars).SetLocation(ContainerLocation.NorthWest)
                .SecretContainer(SecretLevel.First, PencilColor.Pink).SecretValuables(SecretLevel.Third, PencilColor.Green);
            var r3_4 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.OneStar);
            var r3_5 = floor.CreateRoom("Workshop").AddEmptyDesk(Quality.OneStar);
            var r3_6 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.OneStar);
            var r3_7 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.OneStar);
            var r3_8 = floor.CreateRoom("Workshop").AddEmptyDesk(Quality.OneStar);
            var r4_1 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.OneStar);
            var r4_2 = floor.CreateRoom("Workshop").AddJeweleryInSafe(Quality.OneStar);
            var r4_3 = floor.CreateRoom("Workshop").AddJeweleryInSafe(Quality.TwoStars);


            var r5_3 = floor.CreateStartRoom("Outside");



            // Trace from the street: main entrance, Showroom r1_4, then up to r1_6 and across to
            // r1_8. From there lockedDoor2 leads to the hallways, then lockedSecretDoor to the
            // Offices, then vault1. A second way to the Offices goes from r1_4 through Showroom
            // r1_3, the Kitchen, the Toilet and lockedDoor1.
            return new[]{
                new[]{r3_3,r4_3,r4_1,r3_7,r3_5},
                new[]{r3_2,r4_2,r3_8,r3_6,r3_4},
                new[]{r2_6,r2_5,r2_4,r2_3,r3_1},
                new[]{r1_2,r1_7,r1_6,r1_8,r2_2},
                new[]{r1_1,r1_3,r1_4,r1_5,r2_1},
                new[]{null,null, r5_3,null,null }
            };
        }
        #endregion
    }
}
