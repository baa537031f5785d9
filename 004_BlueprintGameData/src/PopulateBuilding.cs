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
    /// Builds the four playable buildings from fixed seed data. Every floor follows the same grid
    /// rule: with a room grid of R rows and C columns, HorizontalDoors is R rows by C-1 columns and
    /// VerticalDoors is R-1 rows by C columns. Keep the three arrays in step whenever a room row or
    /// column is added.
    /// </summary>
    public class PopulateBuilding
    {

        /// <summary>
        /// The bank is the only two-floor building. Level.D is passed to the constructor and also
        /// set again as Level, so both must change together.
        /// </summary>
        public PreBuilding GetAmericanBuilding()
        {
            // Floor order matters: the ground floor, which holds the outside start room, comes
            // first and the basement second.
            var model = new PreBuilding(Level.D)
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
                        FolderInfoPage.Building2,
                        "During the night, all the service desks are emptied, and the cash reserve is placed in a safe behind a locked door."
                    },
                    {
                        FolderInfoPage.Building3,
                        "The real valuables are placed behind three heavy vault doors in the basement."
                    },
                    {
                        FolderInfoPage.Risk,
                        "The cops circle the block every 20 minutes or so. The security in the bank is almost impossible to surpass."
                    }
                },
                Floors = new[] {GetAmericanPreFloor1(), GetAmericanPreFloor2()},
                
                FloorPortals = new[]
                {
                    new FloorPortal()
                    {
                        // This ID must equal the Guid passed to AddElevator on both floors,
                        // because that shared value is the only thing linking the two elevator
                        // rooms. Change all three together or the floors lose their link.
                        ID = new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38")
                    }
                },
                Level=Level.D
            };
            return model;
        }

        /// <summary>
        /// Rooms are created and assigned before the doors. All three arrays use the same floor
        /// instance, so everything comes from one factory.
        /// </summary>
        private PreFloor GetAmericanPreFloor1()
        {
            var floor = new PreFloor(Level.D)
            {
                FloorNumbering = "Ground floor"
            };

            // The room grid is 5 rows by 4 columns, so the doors below must be 5x3 horizontally
            // and 4x4 vertically.
            floor.PreRooms = GetAmericanRooms(floor);
            floor.VerticalDoors = GetAmericanVerticalDoors(floor);
            floor.HorizontalDoors = GetAmericanHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// Same shape as the ground floor: a 5x4 room grid with the outside start room in the
        /// bottom row, column 2.
        /// </summary>
        private PreFloor GetAmericanPreFloor2()
        {
            var floor = new PreFloor(Level.D)
            {
                FloorNumbering = "Basement"
            };

            floor.PreRooms = GetAmericanRooms2(floor);
            floor.VerticalDoors = GetAmericanVerticalDoors2(floor);
            floor.HorizontalDoors = GetAmericanHorizontalDoors2(floor);
            return floor;
        }

        /// <summary>
        /// Entry [i][j] sits between rooms[i][j] and rooms[i][j+1]. The third column holds the
        /// three vault doors, which separate the hallways in column 2 from the vaults in column 3
        /// on rows 1 to 3.
        /// </summary>
        private static Door[][] GetAmericanHorizontalDoors2(PreFloor floor)
        {
            // Each vault door is its own instance. Reusing one Door object in two grid cells would
            // make the two cells share their state.
            Door vault1, vault2, vault3;
            vault1 = floor.CreateVaultDoor().SetVaultLock(Quality.D);
            vault2 = floor.CreateVaultDoor().SetVaultLock(Quality.D);
            vault3 = floor.CreateVaultDoor().SetVaultLock(Quality.D);

            // The first and last rows are all null. Row 0 has no side connections, and row 4 is
            // the outside row, which only connects upward.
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
        /// This is a 5x3 grid. Entry [i][j] joins rooms[i][j] and rooms[i][j+1]. For example, n at
        /// [0][1] joins the Hallway (r2) and the Stairwell (r3).
        /// </summary>
        private static Door[][] GetAmericanHorizontalDoors(PreFloor floor)
        {
            // Each letter is a separate door, so that the lock quality of one never carries over
            // to another.
            Door m, n, o, p, q, r, s;
            m = floor.CreateDoor();
            n = floor.CreateDoor().SetLock(Quality.C);
            o = floor.CreateDoor();
            p = floor.CreateDoor().SetLock(Quality.B);
            q = floor.CreateDoor();
            r = floor.CreateDoor().SetLock(Quality.E);
            s = floor.CreateDoor().SetLock(Quality.C);

            // Row 4 must stay all null because the only neighbour of the outside start room is
            // reached through the vertical door a1.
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
        /// Entry [i][j] joins rooms[i][j] and rooms[i+1][j]. a1, a2 and a3 lead from the Inner
        /// Archive, the Archive and the Hallway at [1][0] into the rooms next to them.
        /// </summary>
        private static Door[][] GetAmericanVerticalDoors2(PreFloor floor)
        {
            Door a1, a2, a3;
            a1 = floor.CreateVaultDoor().SetVaultLock(Quality.C);
            a2 = floor.CreateVaultDoor().SetVaultLock(Quality.C);
            a3 = floor.CreateVaultDoor().SetVaultLock(Quality.C);

            // The last row sits between the bottom building row and the basement's outside row. It
            // is all null, so the basement's outside cell connects to nothing.
            return new Door[][]
            {
                new Door[] { a1, a2, Door.Opening(), Door.Opening() },
                new Door[] { a3, null, Door.Opening(), null },
                new Door[] { Door.Opening(), Door.Opening(), Door.Opening(), null },
                new Door[] { null, null, null, null }
            };
        }

        /// <summary>
        /// This is a 4x4 grid between vertically adjacent rooms. a1 at [3][2] joins Tills (r16) to
        /// the outside start room r10_0, which makes it the only way in from the street.
        /// </summary>
        private static Door[][] GetAmericanVerticalDoors(PreFloor floor)
        {
            Door a1, a2, a6;
            a1 = floor.CreateOutsideDoor().SetLock(Quality.E);
            a2 = floor.CreateDoor();
            // This alarm uses AlarmGroup.A. The cabinet for that group is r14 (Security), so the
            // door and the cabinet are paired by group.
            a6 = floor.CreateDoor().SetLock(Quality.C).SetAlarm(AlarmGroup.A, (SecretLevel.AlmostInvisible, PencilColor.B));

            // Column 0 is all null, so the Toilet, the Junior Offices and Security connect only
            // sideways.
            return new Door[][]
            {
                new Door[] { null, Door.Opening(), null, a2 },
                new Door[] { null, Door.Opening(), null, a6 },
                new Door[] { null, Door.Opening(), Door.Opening(), Door.Opening() },
                new Door[] { null, null, a1, null }

            };
        }

        /// <summary>
        /// Each SetLocation and Secret* call in a chain applies to the item added just before it.
        /// Reordering the calls moves those settings onto a different item.
        /// </summary>
        private static PreRoom[][] GetAmericanRooms(PreFloor floor)
        {
            var r1 = floor.CreateRoom("Toilet");
            var r2 = floor.CreateRoom("Hallway").AddPainting(Quality.C)
                .SetLocation(ContainerLocation.NW);
            // The Guid must match the FloorPortal ID and the basement's elevator. AlarmGroup.B
            // ties this elevator to the Quality.E alarm cabinet in r14.
            var r3 = floor.CreateRoom("Stairwell")
                .AddElevator(new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38"), AlarmGroup.B, null, (SecretLevel.Invisible, PencilColor.D))
                .AddVideoSurveillance().SetLocation(ContainerLocation.Center).SecretContainer(SecretLevel.Hidden, PencilColor.A);
            var r4 = floor.CreateRoom("Dining Room").AddPainting(Quality.A).SetLocation(ContainerLocation.NW)
                .AddPainting(Quality.A).SetLocation(ContainerLocation.SE);

            var r5 = floor.CreateRoom("Junior Office").AddEmptyDesk(Quality.B)
                .SetLocation(ContainerLocation.N);
            var r6 = floor.CreateRoom("Hallway");
            var r7 = floor.CreateRoom("Senior Office")
                .AddJeweleryInDesk(Quality.D).SetLocation(ContainerLocation.NE);

            var r8 = floor.CreateRoom("Storage")
                .AddCashInSafe(Quality.D).SetLocation(ContainerLocation.SW).SecretValuables(SecretLevel.Hidden, PencilColor.C);
            var r9 = floor.CreateRoom("Junior Office").AddEmptyDesk(Quality.B)
                .SetLocation(ContainerLocation.N);
            var r11 = floor.CreateRoom("Hallway");
            var r12 = floor.CreateRoom("Tills").AddCashInDesk(Quality.B)
                .SetLocation(ContainerLocation.NW).AddCashInDesk(Quality.B)
                .SetLocation(ContainerLocation.Center);
            var r13 = floor.CreateRoom("Tills")
                .AddCashInDesk(Quality.B).SetLocation(ContainerLocation.NW).AddCashInDesk(Quality.B)
                .SetLocation(ContainerLocation.Center).AddCashInDesk(Quality.B).SetLocation(ContainerLocation.SE);
            var r14 = floor.CreateRoom("Security")
                .AddSurveillanceCenter(Quality.B).SetLocation(ContainerLocation.SW).SecretContainer(SecretLevel.Invisible, PencilColor.C)
                .AddAlarmCabinet(Quality.D,AlarmGroup.A).SetLocation(ContainerLocation.NE).SecretContainer(SecretLevel.AlmostInvisible,PencilColor.B).AddAlarmCabinet(Quality.E, AlarmGroup.B).SetLocation(ContainerLocation.Center).SecretContainer(SecretLevel.Invisible, PencilColor.D);
            var r15 = floor.CreateRoom("Hallway").AddVideoSurveillance().SetLocation(ContainerLocation.N);
            var r16 = floor.CreateRoom("Tills").AddVideoSurveillance().SetLocation(ContainerLocation.NE);
            var r17 = floor.CreateRoom("Tills")
                .AddCashInDesk(Quality.B).SetLocation(ContainerLocation.SE);

            // This start room must stay at [4][2], directly below r16, because the outside door a1
            // occupies vertical door slot [3][2].
            var r10_0 = floor.CreateStartRoom("Outside");

            // The bottom row is padded with null so that every row has 4 columns, matching the
            // door grids.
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
        /// The basement reuses the 5x4 layout. r3 carries the elevator end with the same Guid as
        /// the ground floor.
        /// </summary>
        private static PreRoom[][] GetAmericanRooms2(PreFloor floor)
        {
            var r1 = floor.CreateRoom("Inner Archive").AddCashInSafe(Quality.E).SetLocation(ContainerLocation.NW).SecretValuables(SecretLevel.Invisible,PencilColor.A)
                .AddEmptyDesk(Quality.C).SetLocation(ContainerLocation.SW);
            var r2 = floor.CreateRoom("Archive").AddEmptyDesk(Quality.C).SetLocation(ContainerLocation.SW).AddEmptyDesk(Quality.B).SetLocation(ContainerLocation.SE);
            var r3 = floor.CreateRoom("Elevator")
                .AddElevator(new Guid("F5657CF6-E639-4266-BC56-C5E4140BED38"))
                .SetLocation(ContainerLocation.NW);
            var r4 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.NW).SecretValuables(SecretLevel.Invisible, PencilColor.A)
                .AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.SW).SecretValuables(SecretLevel.Invisible, PencilColor.A)
                .AddCashInSafe(Quality.E).SetLocation(ContainerLocation.SE).SecretValuables(SecretLevel.Invisible, PencilColor.A);
            var r5 = floor.CreateRoom("Hallway");
            var r7 = floor.CreateRoom("Hallway");
            var r8 = floor.CreateRoom("Hallway");
            var r9 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.SE).SecretValuables(SecretLevel.Invisible, PencilColor.A)
                .AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.NE).SecretValuables(SecretLevel.Invisible, PencilColor.A);
            var r10 = floor.CreateRoom("Main Vault").AddCashInDesk(Quality.B).SetLocation(ContainerLocation.SW);
            var r11 = floor.CreateRoom("Main Vault").AddCashInDesk(Quality.C).SetLocation(ContainerLocation.SE);
            var r12 = floor.CreateRoom("Hallway");
            var r13 = floor.CreateRoom("Vault").AddPainting(Quality.D).SetLocation(ContainerLocation.NW).SecretValuables(SecretLevel.AlmostInvisible,PencilColor.D)
                .AddPainting(Quality.D).SetLocation(ContainerLocation.Center).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D)
                .AddPainting(Quality.D).SetLocation(ContainerLocation.SE).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D)
                .AddPainting(Quality.D).SetLocation(ContainerLocation.NE).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D)
                .AddPainting(Quality.D).SetLocation(ContainerLocation.N).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D);
            var r14 = floor.CreateRoom("Main Vault").AddCashInSafe(Quality.C).SetLocation(ContainerLocation.NE).AddCashInSafe(Quality.D).SetLocation(ContainerLocation.N).SecretValuables(SecretLevel.AlmostInvisible,PencilColor.D);
            var r15 = floor.CreateRoom("Main Vault").AddCashInSafe(Quality.C).SetLocation(ContainerLocation.NE).AddCashInSafe(Quality.D).SetLocation(ContainerLocation.N).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D);
            var r16 = floor.CreateRoom("Hallway");
            var r17 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.SE).SecretValuables(SecretLevel.Invisible, PencilColor.A)
                .AddCashInSafe(Quality.E).SetLocation(ContainerLocation.NW).SecretValuables(SecretLevel.Invisible, PencilColor.A);

            // Bottom-row start room. Both grids around it hold null here, so it has no door into
            // the basement.
            var r19 = floor.CreateStartRoom("Outside");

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
        /// The Bonanza coin shop is a single-floor Level.A building. The constructor argument and
        /// the Level property are kept equal.
        /// </summary>
        public PreBuilding GetBonanzaBuilding()
        {
            var model = new PreBuilding(Level.A)
            {
                Name = "Bonanza Coins",
                BuildingType = BuildingType.CoinShop,
                ItemImage = Resources.Bonanza240x210,
                PolaroidImage = Resources.bonanza_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(180, 60, 60),
                Floors = new[] { GetBonanzaPreBuilding() },
                MapDescription = "Coin shop in a small town neighbourhood. Most of the coins are on display in the front room, in glass cases.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Bonanza Coins is located in a small town neighbourhood of Manchester. It is run by a stingy old man, who is paranoid about his antique coins. Most of the coins are on display in the front room, in glass cases."
                    },
                    {
                        FolderInfoPage.Building2,
                        "It can be hard to figure out which coins are the most valuable - as there are a lot of them on display."
                    },
                    {
                        FolderInfoPage.Building3,
                        "The outer door is always locked at night. Each individual case inside will also be locked. The owner is rumoured to hide his most precious coins in a safe in his office."
                    },
                    {
                        FolderInfoPage.Risk,
                        "The cops circle the block every 5 minutes or so. If they see something is off, they will investigate."
                    }
                },
                Level=Level.A
            };


            return model;
        }


        /// <summary>
        /// Rooms are 4 rows by 3 columns, so this grid is 4x2. Entry [i][j] joins rooms[i][j] and
        /// rooms[i][j+1].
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
        /// This is a 3x3 grid, one row fewer than the rooms. a at [2][2] joins r4_4 to the outside
        /// start room r5_2.
        /// </summary>
        private static Door[][] GetBonanzaDoors_Vertical(PreFloor floor)
        {
            var a = floor.CreateOutsideDoor().SetLock(Quality.B);
            // b, the lock with Quality.A, sits at [0][1] between the Office and the Hallway below
            // it.
            var b = floor.CreateDoor().SetLock(Quality.A);

            return new[]
            {
                new[] { (Door)null, b, Door.Opening()},
                new[] { null, null, Door.Opening() },
                new[] { null, null, a }
            };
        }

        private static PreFloor GetBonanzaPreBuilding()
        {
            var floor = new PreFloor(Level.A)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetBonanzaRooms(floor);
            floor.VerticalDoors = GetBonanzaDoors_Vertical(floor);
            floor.HorizontalDoors = GetBonanzaDoors_Horizontal(floor);
            return floor;
        }

        /// <summary>
        /// The names r&lt;row&gt;_&lt;col&gt; do not all match grid positions. The returned array
        /// alone decides where each room sits.
        /// </summary>
        private static PreRoom[][] GetBonanzaRooms(PreFloor floor)
        {


            // This chain adds a desk, an alarm cabinet, a safe and an extra coins valuable. The
            // last SetLocation applies to the most recently added item.
            var r2_1 = floor.CreateRoom("Office").AddCashInDesk(Quality.B).SetOpen().SetLocation(ContainerLocation.N).AddAlarmCabinet(Quality.B, AlarmGroup.A).SetLocation(ContainerLocation.Center).SecretContainer(SecretLevel.Invisible, PencilColor.C)
                .AddCoinsInSafe(Quality.D).SecretValuables(SecretLevel.Invisible,PencilColor.D).AddValuable(ValuableType.Coins, Quality.B).SetLocation(ContainerLocation.NW);
            var r2_2 = floor.CreateRoom("Bathroom and broom closet").AddPainting(Quality.A);
            var r2_3 = floor.CreateRoom("Hallway");
            var r2_4 = floor.CreateRoom("Cashier desk").AddCashInDesk(Quality.B).SetLocation(ContainerLocation.NW);

            var r3_2 = floor.CreateRoom("Inner exhibition").AddCoinsInCase(Quality.C).SetLocation(ContainerLocation.SE).SecretValuables(SecretLevel.AlmostInvisible,PencilColor.A);
            var r3_4 = floor.CreateRoom("Inner window exhibition").AddCoinsInCase(Quality.B, quality2: Quality.C)
                .SetLocation(ContainerLocation.NW).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.B).AddCoinsInCase(Quality.D, quality2: Quality.C)
                .SetLocation(ContainerLocation.N).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.D);
            var r4_1 = floor.CreateRoom("Window exhibition").AddCoinsInCase(Quality.B, quality2: Quality.C)
                .SetLocation(ContainerLocation.NW).AddCoinsInCase(Quality.C).SetLocation(ContainerLocation.N).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.A);
            // AlarmGroup.A links this case to the Office's alarm cabinet.
            var r4_4 = floor.CreateRoom("Showcase area by the main door").AddCoinsInCase(Quality.D, AlarmGroup.A, quality2:Quality.C)
                .SetLocation(ContainerLocation.SE).SecretAlarm(SecretLevel.Hidden,PencilColor.C);
            var r5_2 = floor.CreateStartRoom("Outside Bonanza Coins");


            // Nulls pad the corners so that each row has 3 columns. The start room must stay at
            // [3][2], below the outside door.
            return new[]
            {
                new[] {(PreRoom) null, r2_1, r2_4,}, 
                new []{r2_2, r2_3,r3_2 },
                new []{r3_4, r4_1,r4_4},
                new []{(PreRoom) null, (PreRoom) null, r5_2 }
            };
        }
        #endregion


        #region Bruni

        /// <summary>
        /// The Bruni gallery is a single-floor Level.B building with a 5x4 room grid.
        /// </summary>
        public PreBuilding GetBruniBuilding()
        {
            var model = new PreBuilding(Level.B)
            {
                Name = "Bruni Gallery",
                BuildingType = BuildingType.ArtGallery,
                ItemImage = Resources.Bruni240x210,
                PolaroidImage = Resources.bruni_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(300, 300, 60),
                Floors = new[] { GetBruniPreBuilding() },
                MapDescription =
                    "This renowned art gallery has a vast exhibition of valuable paintings, visible through huge glass windows.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Bruni Gallery is a huge exhibition of valuable paintings. Most of the paintings can be seen from the street through huge glass windows. As the collection is large, you need to prioritize."
                    },
                    {
                        FolderInfoPage.Building2,
                        "There are some precious paintings in the building, and a few status. The storage area should have some paintings as well."

                    },
                    {
                        FolderInfoPage.Building3,
                        "The main door is locked, so you will need a good locksmith."
                    },
                    {
                        FolderInfoPage.Risk,
                        "The cops circle the block every 10 minutes or so. If they see something is off, they will investigate. In addition, some of the valuables are protected with an alarm."
                    }
                },
                Level=Level.B
            };


            return model;
        }

        /// <summary>
        /// This is a 5x3 grid. The variable called lockedMainDoor is at [0][0], between the Office
        /// and the Repair Room. It is not the street door.
        /// </summary>
        private static Door[][] GetBruniHorizontalDoors(PreFloor floor)
        {
            var lockedMainDoor = floor.CreateDoor().SetLock(Quality.B);

            return new[] {
                new[] { lockedMainDoor, Door.Opening(), Door.Opening() },
                new[] { null, Door.Opening(), Door.Opening() },
                new[] { Door.Opening(), null, Door.Opening() },
                new[] { null, Door.Opening(), Door.Opening() },
                new[] { (Door)null, null, null }
            };
        }

        private static PreFloor GetBruniPreBuilding()
        {
            var floor = new PreFloor(Level.B)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetBruniRooms(floor);
            floor.VerticalDoors = GetBruniVerticalDoors(floor);
            floor.HorizontalDoors = GetBruniHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// The r names do not match positions. For example, r2_1 is the outside room and goes at
        /// [4][2].
        /// </summary>
        private static PreRoom[][] GetBruniRooms(PreFloor floor)
        {
            var r1_1 = floor.CreateRoom("Office")
                .AddCashInDesk(Quality.A).AddAlarmCabinet(Quality.C, AlarmGroup.A).SecretContainer(SecretLevel.Hidden, PencilColor.B).AddAlarmCabinet(Quality.D, AlarmGroup.B)
                .SecretContainer(SecretLevel.AlmostInvisible, PencilColor.D);
            var r1_2 = floor.CreateRoom("Repair Room").AddPainting(Quality.B).AddPainting(Quality.A);
            var r1_3 = floor.CreateRoom("Storage")
                .AddPainting(Quality.B).AddPainting(Quality.D).SecretValuables(SecretLevel.Invisible,PencilColor.A).AddAntiqueInCase(Quality.D);
            var r2_2 = floor.CreateRoom("Inner Storage").AddPainting(Quality.A).AddPainting(Quality.C).AddPainting(Quality.B).AddPainting(Quality.A);

            // Both alarmed paintings use AlarmGroup.B. The matching cabinet is the second one
            // added in the Office.
            var r2_3 = floor.CreateRoom("Inner Collection").AddPainting(Quality.C, AlarmGroup.B).SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D).AddPainting(Quality.D, AlarmGroup.B).SecretValuables(SecretLevel.Invisible,PencilColor.A).SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D).AddAntiqueInCase(Quality.B).AddAntiqueInCase(Quality.B);
            var r3_1 = floor.CreateRoom("Left Prize Wall").AddPainting(Quality.B).AddPainting(Quality.B).AddPainting(Quality.C, AlarmGroup.B)
                .SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D);
            var r3_2 = floor.CreateRoom("Center Prize Wall").AddPainting(Quality.D).SecretValuables(SecretLevel.Invisible, PencilColor.A).AddPainting(Quality.B);
            var r3_3 = floor.CreateRoom("Right Prize Wall").AddPainting(Quality.B).AddPainting(Quality.C, AlarmGroup.B).SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D).AddPainting(Quality.D, AlarmGroup.B).SecretValuables(SecretLevel.Invisible, PencilColor.A).SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D);

            var r4_1 = floor.CreateRoom("Prized Statue").AddAntiqueInCase(Quality.D, AlarmGroup.B).SecretAlarm(SecretLevel.AlmostInvisible, PencilColor.D);


            var r4_2 = floor.CreateRoom("Passing Hall")
                .AddPainting(Quality.B);
            var r4_3 = floor.CreateRoom("Hallway").AddPainting(Quality.C);
            var r4_4 = floor.CreateRoom("Paintings Alcove").AddPainting(Quality.B).AddPainting(Quality.B).AddPainting(Quality.B).AddPainting(Quality.C);
            var r5_1 = floor.CreateRoom("Window Statues")
                .AddAntiqueInCase(Quality.B).AddPainting(Quality.B).AddPainting(Quality.D).SecretValuables(SecretLevel.Invisible, PencilColor.A).AddAntiqueInCase(Quality.C);
            var r5_2 = floor.CreateRoom("Paintings by Window").AddPainting(Quality.B).AddPainting(Quality.B);
            var r5_3 = floor.CreateRoom("Lobby");
            var r5_4 = floor.CreateRoom("Window Painting").AddPainting(Quality.B).AddPainting(Quality.B);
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
        /// This is a 4x4 grid. lockedMainDoor at [3][2] joins the Lobby to the outside start room,
        /// and its alarm is on group A with a 10-minute TimeSpan.
        /// </summary>
        private static Door[][] GetBruniVerticalDoors(PreFloor floor)
        {
            var lockedMainDoor = floor.CreateOutsideDoor().SetLock(Quality.D).SetAlarm(AlarmGroup.A, TimeSpan.FromMinutes(10), (SecretLevel.Hidden, PencilColor.B));
            var repairedRoomDoor = floor.CreateDoor().SetLock(Quality.C);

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
        /// The Pandora jeweller is a single-floor Level.C building with the largest grid here: 6
        /// rows by 5 columns.
        /// </summary>
        public PreBuilding GetPandoraBuilding()
        {
            var pandora = new PreBuilding(Level.C)
            {
                Name = "Pandora",
                BuildingType = BuildingType.Jewelier,
                ItemImage = Resources.Pandora240x210,
                PolaroidImage = Resources.pandora_polaroid208x294,
                PoliceTimeLimit = new PoliceTimeLimit(300, 300, 60),
                Floors = new[] { GetPandora() },
                MapDescription = "One of the finest jewelers in town. This is the largest selection of certificated diamonds in the city.",
                DescriptiveText = new Dictionary<FolderInfoPage, string>
                {
                    {
                        FolderInfoPage.Building,
                        "Pandora's has the largest selection of certificated diamonds in the city. The high level of security makes it near impossible to break into."
                    },
                    {
                        FolderInfoPage.Building2,
                        "They offer both loose diamonds and exquisite jewellery. The jewellery here is of very varying quality."

                    },
                    {
                        FolderInfoPage.Building3,
                        "Most doors are locked, and the most valuable pieces are locked behind a great vault door and there in multiple safes."
                    },
                    {
                        FolderInfoPage.Risk,
                        "The cops circle the block every 10 minutes or so. If they see something is off, they will investigate."
                    }
                },
                Level = Level.C
            };


            return pandora;
        }

        /// <summary>
        /// This method is public, unlike the other floor builders, but it still builds a fresh
        /// floor each time it is called.
        /// </summary>
        public PreFloor GetPandora()
        {
            var floor = new PreFloor(Level.C)
            {
                FloorNumbering = "Ground floor"
            };

            floor.PreRooms = GetPandoraRooms(floor);
            floor.VerticalDoors = GetPandoraVerticalDoors(floor);
            floor.HorizontalDoors = GetPandoraHorizontalDoors(floor);
            return floor;
        }

        /// <summary>
        /// This is a 6x4 grid. lockedAlarmDoor at [4][3] uses AlarmGroup.B, whose cabinet is the
        /// second one in Security.
        /// </summary>
        private static Door[][] GetPandoraHorizontalDoors(PreFloor floor)
        {
            var lockedSecretDoor = floor.CreateDoor().SetLock(Quality.C);
            var staffEnterence = floor.CreateDoor().SetLock(Quality.D);
            var lockedAlarmDoor = floor.CreateDoor().SetLock(Quality.B).SetAlarm(AlarmGroup.B);
            var door3 = floor.CreateDoor();

            return new[] {
                new[] { (Door)null, Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { (Door)null, Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { Door.Opening(), lockedSecretDoor, Door.Opening(), staffEnterence },
                new[] { (Door)null, Door.Opening(), Door.Opening(), (Door)null },
                new[] { door3, Door.Opening(), Door.Opening(), lockedAlarmDoor },
                new[] { (Door)null, null, null, null }
            };
        }

        /// <summary>
        /// This is a 5x5 grid. mainEnterence at [4][2] joins Showroom r1_4 to the outside start
        /// room.
        /// </summary>
        private static Door[][] GetPandoraVerticalDoors(PreFloor floor)
        {
            var mainEnterence = floor.CreateOutsideDoor().SetLock(Quality.D);

            // vault1 at [1][0] separates the Vault r3_2 from the Office r2_6 below it. Its alarm
            // is on group A, matching the first Security cabinet.
            var vault1 = floor.CreateVaultDoor().SetVaultLock(Quality.E).SetAlarm(AlarmGroup.A, (SecretLevel.Hidden, PencilColor.A));
            var alarmdoor1 = floor.CreateDoor().SetLock(Quality.C).SetAlarm(AlarmGroup.B, (SecretLevel.AlmostInvisible, PencilColor.D));
            var lockedDoor1 = floor.CreateDoor().SetLock(Quality.C);
            var lockedDoor2 = floor.CreateDoor().SetLock(Quality.C);
            var lockedDoor3 = floor.CreateDoor();


            return new[] {
                new[] { Door.Opening(), Door.Opening(), Door.Opening(), Door.Opening(),Door.Opening()},
                new[] { vault1, null, alarmdoor1, null, null },
                new[] { lockedDoor1, null, null, lockedDoor2, null },
                new[] { lockedDoor3, Door.Opening(), Door.Opening(), Door.Opening(), Door.Opening() },
                new[] { null, null, mainEnterence, null, null}
            };
        }

        /// <summary>
        /// The grid order differs from the r names. For example, row 0 holds r3_3, r4_3, r4_1, r3_7
        /// and r3_5.
        /// </summary>
        private static PreRoom[][] GetPandoraRooms(PreFloor floor)
        {
            var r1_1 = floor.CreateRoom("Kitchen").AddPainting(Quality.A).SetLocation(ContainerLocation.N)
                .AddPainting(Quality.A).SetLocation(ContainerLocation.NE);
            var r1_2 = floor.CreateRoom("Toilet");
            var r1_3 = floor.CreateRoom("Showroom").AddCashInDesk(Quality.C).SetLocation(ContainerLocation.NE)
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.Center);
            var r1_4 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.NW)
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.Center);
            var r1_5 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.NW)
                .AddCashInDesk(Quality.C).SetLocation(ContainerLocation.N);
            var r1_6 = floor.CreateRoom("Showroom").AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.NW)
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.Center);
            var r1_7 = floor.CreateRoom("Showroom")
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.Center)
                .AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.SW);
            var r1_8 = floor.CreateRoom("Showroom").AddJeweleryInCase(Quality.B).SetLocation(ContainerLocation.NW)
                .AddVideoSurveillance().SetLocation(ContainerLocation.SE).SecretContainer(SecretLevel.Hidden, PencilColor.B);
            var r2_1 = floor.CreateRoom("Storage").AddJeweleryInSafe(Quality.B).SetLocation(ContainerLocation.SE);
            var r2_2 = floor.CreateRoom("Storage").AddJeweleryInSafe(Quality.B).SetLocation(ContainerLocation.SE)
                .AddJeweleryInSafe(Quality.C).SetLocation(ContainerLocation.NW).SecretContainer(SecretLevel.Hidden, PencilColor.A).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.B)
                .AddJeweleryInSafe(Quality.C).SetLocation(ContainerLocation.Center).SecretContainer(SecretLevel.Hidden, PencilColor.A).SecretValuables(SecretLevel.AlmostInvisible, PencilColor.A);
            var r2_3 = floor.CreateRoom("Hallway").AddPainting(Quality.A).SetLocation(ContainerLocation.NW);
            var r2_4 = floor.CreateRoom("Hallway").AddPainting(Quality.A).SetLocation(ContainerLocation.N);
            var r2_5 = floor.CreateRoom("Office").AddEmptyDesk(Quality.B);
            var r2_6 = floor.CreateRoom("Office").AddAntiqueInCase(Quality.D).AddAntiqueInCase(Quality.C).AddVideoSurveillance().SetLocation(ContainerLocation.Center)
                .SecretContainer(SecretLevel.AlmostInvisible, PencilColor.A);
            var r3_1 = floor.CreateRoom("Security").AddAlarmCabinet(Quality.D,AlarmGroup.A).SetLocation(ContainerLocation.NE).SecretContainer(SecretLevel.Hidden,PencilColor.A)
                .AddAlarmCabinet(Quality.C,AlarmGroup.B).SetLocation(ContainerLocation.N).SecretContainer(SecretLevel.AlmostInvisible, PencilColor.D)
                .AddSurveillanceCenter(Quality.C).SetLocation(ContainerLocation.SE).SecretContainer(SecretLevel.AlmostInvisible, PencilColor.C);
            var r3_2 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.C).SetLocation(ContainerLocation.SW).SecretContainer(SecretLevel.Hidden, PencilColor.A)
                .AddJeweleryInSafe(Quality.C).SetLocation(ContainerLocation.SE).SecretContainer(SecretLevel.Hidden, PencilColor.A);
            var r3_3 = floor.CreateRoom("Vault").AddJeweleryInSafe(Quality.D).SetLocation(ContainerLocation.SW).SecretContainer(SecretLevel.Hidden, PencilColor.A)
                .AddJeweleryInSafe(Quality.D).SetLocation(ContainerLocation.SE).SecretContainer(SecretLevel.Hidden, PencilColor.A).AddJeweleryInSafe(Quality.D)
                .SetLocation(ContainerLocation.Center).SecretContainer(SecretLevel.Hidden, PencilColor.A).AddJeweleryInSafe(Quality.E).SetLocation(ContainerLocation.NW)
                .SecretContainer(SecretLevel.Hidden, PencilColor.A).SecretValuables(SecretLevel.Invisible, PencilColor.C);
            var r3_4 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.B);
            var r3_5 = floor.CreateRoom("Workshop").AddEmptyDesk(Quality.B);
            var r3_6 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.B);
            var r3_7 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.B);
            var r3_8 = floor.CreateRoom("Workshop").AddEmptyDesk(Quality.B);
            var r4_1 = floor.CreateRoom("Workshop").AddJeweleryInDesk(Quality.B);
            var r4_2 = floor.CreateRoom("Workshop").AddJeweleryInSafe(Quality.B);
            var r4_3 = floor.CreateRoom("Workshop").AddJeweleryInSafe(Quality.C);


            var r5_3 = floor.CreateStartRoom("Outside");



            // The start room must stay at [5][2] to line up with vertical door slot [4][2].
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
