/*
 * Static lookup tables that turn enum values into drawing values: coordinates, sizes, colors,
 * fonts and images. Every table is filled by a static initializer the first time the class is
 * touched, so all listed images and fonts are loaded at that point. Some tables chain together. A
 * choice is first mapped to a location, and the location is then mapped to an offset. A floor,
 * page or level is first mapped to a folder color, and that color is then mapped to an actual
 * Color. Reading a key that a table does not list through the indexer throws KeyNotFoundException.
 */
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;
using System.Collections.Generic;
using System.Drawing;

namespace BlueprintGame.ResLib.Constants
{
    public static class GfxConstants
    {
        /// <summary>
        /// Offsets sit on a 0/34/68 grid. With ActionSize 60, the right or bottom slot at 68 ends
        /// at 68 + 60 = 128, which is exactly BoxSize, so every slot fits inside a 128-square box.
        /// </summary>
        public static Dictionary<ActionLocation, Point> ActionOffset = new Dictionary<ActionLocation, Point>
        {
            { ActionLocation.Bottom, new Point(34, 68)},
            { ActionLocation.Center, new Point(34, 34)},
            { ActionLocation.Left, new Point(0, 34)},
            { ActionLocation.Right, new Point(68, 34)},
            { ActionLocation.TopLeft, new Point(0, 0)},
            { ActionLocation.TopRight, new Point(68, 0) },
            { ActionLocation.Top, new Point(34, 0) }
        };

        public static Size ActionSize = new Size(60, 60);

        public static Size BoxSize = new Size(128, 128);

        /// <summary>
        /// Only these four building types have an image, so any other type has no entry.
        /// </summary>
        public static Dictionary<BuildingType, Image> BuildingImages = new Dictionary<BuildingType, Image>
        {
            { BuildingType.CoinDealer, Resources.Bonanza320x280 },
            { BuildingType.Gallery, Resources.Bruni320x280 },
            { BuildingType.Diamond, Resources.Pandora320x280 },
            { BuildingType.Bank, Resources.Barclays320x280 },
        };

        /// <summary>
        /// Several choices share one location. Grab, Enter and Drive all resolve to Center, so
        /// through ActionOffset they all land on (34, 34).
        /// </summary>
        public static Dictionary<ActionChoice, ActionLocation> ContainerActionLocations = new Dictionary<ActionChoice, ActionLocation>
        {
            { ActionChoice.Grab, ActionLocation.Center },
            { ActionChoice.Electronics, ActionLocation.TopLeft },
            { ActionChoice.Safecrack, ActionLocation.TopLeft },
            { ActionChoice.Locksmith, ActionLocation.TopLeft },
            { ActionChoice.Thug, ActionLocation.TopRight },
            { ActionChoice.CloseDoor, ActionLocation.Center},
            { ActionChoice.Elevator, ActionLocation.Center },
            { ActionChoice.Enter, ActionLocation.Center },
            { ActionChoice.OpenDoor, ActionLocation.Center },
            { ActionChoice.Drive, ActionLocation.Center }
        };

        /// <summary>
        /// The west and east entries sit at x 0 and 522 on the same row, y 131. The northern and
        /// southern pairs mirror each other around x 261, since 118 + 404 = 522.
        /// </summary>
        public static Dictionary<ContainerLocation, Point> ContainerOffset = new Dictionary<ContainerLocation, Point>
        {
            { ContainerLocation.EastEast, new Point(522, 131) },
            { ContainerLocation.WestWest, new Point(0, 131) },
            { ContainerLocation.NorthWest, new Point(118, 4) },
            { ContainerLocation.NorthEast, new Point(404, 4) },
            { ContainerLocation.SouthWest, new Point(118, 258) },
            { ContainerLocation.SouthEast, new Point(404, 258) }
        };

        /// <summary>
        /// FromArgb with three arguments gives fully opaque colors (alpha 255).
        /// </summary>
        public static Dictionary<FolderColor, Color> FolderColors = new Dictionary<FolderColor, Color>
        {
            { FolderColor.Yellow, Color.FromArgb(242, 236, 200) },
            { FolderColor.Purple, Color.FromArgb(209, 194, 223) },
            { FolderColor.Green, Color.FromArgb(173, 214, 174) },
            { FolderColor.Blue, Color.FromArgb(169, 216, 234) },
        };

        /// <summary>
        /// Keys 0 to 2 only. Any other floor index has no entry, and Yellow is never assigned to a
        /// floor here.
        /// </summary>
        public static Dictionary<int, FolderColor> FolderFloorColors = new Dictionary<int, FolderColor>
        {
            { 0, FolderColor.Purple},
            { 1, FolderColor.Green},
            { 2, FolderColor.Blue}
        };

        /// <summary>
        /// Each of the four pages gets a different color, and together they use all four
        /// FolderColor entries.
        /// </summary>
        public static Dictionary<FolderInfoPage, FolderColor> FolderInfoColors = new Dictionary<FolderInfoPage, FolderColor>
        {
            { FolderInfoPage.Building, FolderColor.Yellow},
            { FolderInfoPage.Valuables, FolderColor.Purple},
            { FolderInfoPage.Obstacles, FolderColor.Green},
            { FolderInfoPage.Security, FolderColor.Blue},
        };

        /// <summary>
        /// Levels follow the same color order as the info pages: Lvl1 matches Building, and Lvl4
        /// matches Security.
        /// </summary>
        public static Dictionary<Level, FolderColor> EquipmentFolderColors = new Dictionary<Level, FolderColor>
        {
            { Level.Lvl1, FolderColor.Yellow},
            { Level.Lvl2, FolderColor.Purple},
            { Level.Lvl3, FolderColor.Green},
            { Level.Lvl4, FolderColor.Blue},
        };

        /// <summary>
        /// The font dictionaries share the FontStandard key type, but each one covers a separate
        /// subset of its values. For example, Bold exists only in LocalFontStyle, and reading it
        /// from LocalFontSize throws.
        /// </summary>
        public static Dictionary<FontStandard, StringAlignment> LocalFontAlignment = new Dictionary<FontStandard, StringAlignment>
        {
            { FontStandard.Near, StringAlignment.Near },
            { FontStandard.Far, StringAlignment.Far },
            { FontStandard.Center, StringAlignment.Center },
        };

        public static Dictionary<FontStandard, Color> LocalFontColor = new Dictionary<FontStandard, Color>
        {
            { FontStandard.Black, Color.Black }
        };

        public static Dictionary<FontStandard, FontFamily> LocalFontFamily = new Dictionary<FontStandard, FontFamily>
        {
            { FontStandard.Buxton, Fonts.BuxtonFont },
            { FontStandard.Sketch, Fonts.SketchFont },
            { FontStandard.PencilPete, Fonts.PencilPeteFont },
            { FontStandard.Hamillton, Fonts.HamilltonFont }
        };

        /// <summary>
        /// Sizes rise in steps of 3 from XtraSmall at 11 to XXXLarge at 29, which is seven steps in
        /// all.
        /// </summary>
        public static Dictionary<FontStandard, int> LocalFontSize = new Dictionary<FontStandard, int>
        {
            { FontStandard.XtraSmall, 11 },
            { FontStandard.Small, 14 },
            { FontStandard.Medium, 17 },
            { FontStandard.Large, 20 },
            { FontStandard.XtraLarge, 23 },
            { FontStandard.XXLarge, 26 },
            { FontStandard.XXXLarge, 29 },
        };

        public static Dictionary<FontStandard, FontStyle> LocalFontStyle = new Dictionary<FontStandard, FontStyle>
        {
            { FontStandard.Bold, FontStyle.Bold },
            { FontStandard.Italic, FontStyle.Italic }
        };

        /// <summary>
        /// The outer key chooses between the same side and the opposite side. For Direction.East,
        /// true gives Right and false gives Left, and North/South behave the same way with Top and
        /// Bottom. The result can be passed on to ActionOffset.
        /// </summary>
        public static Dictionary<bool, Dictionary<Direction, ActionLocation>> PortalActionLocationIsEnter = new Dictionary<bool, Dictionary<Direction, ActionLocation>>
        {
            { true, new Dictionary<Direction, ActionLocation>
                {
                    { Direction.East, ActionLocation.Right },
                    { Direction.West, ActionLocation.Left},
                    { Direction.North, ActionLocation.Top},
                    { Direction.South, ActionLocation.Bottom},
                }
            },
            { false, new Dictionary<Direction, ActionLocation>
                {
                    { Direction.East, ActionLocation.Left},
                    { Direction.West, ActionLocation.Right},
                    { Direction.North, ActionLocation.Bottom},
                    { Direction.South, ActionLocation.Top},
                }
            }
        };

        public static Dictionary<Direction, Image> PortalEnterImages = new Dictionary<Direction, Image>
        {
            { Direction.East, Resources.move_east_60x60 },
            { Direction.North, Resources.move_north_60x60 },
            { Direction.South, Resources.move_south_60x60 },
            { Direction.West, Resources.move_west_60x60 },
        };

        /// <summary>
        /// East and West reuse the row and edge coordinates of ContainerOffset EastEast and
        /// WestWest. North and South sit at x 261, halfway between 0 and 522.
        /// </summary>
        public static Dictionary<Direction, Point> PortalOffset = new Dictionary<Direction, Point>
        {
            { Direction.East, new Point(522, 131) },
            { Direction.North, new Point(261, 0) },
            { Direction.West, new Point(0, 131) },
            { Direction.South, new Point(261, 262) },
        };

        /// <summary>
        /// Outer key is the side of the room and inner key is the wall kind. Each Opening image is
        /// built once, during static initialization, by calling CombineWith on the two corner
        /// images of that side; East, for example, uses the top-right and bottom-right corners.
        /// Outside maps to null rather than being left out, so a lookup for it succeeds but returns
        /// null, and the caller must check for null before drawing.
        /// </summary>
        public static Dictionary<Direction, Dictionary<WallType, Image>> WallImages = new Dictionary<Direction, Dictionary<WallType, Image>>
        {
            { Direction.East, new Dictionary<WallType, Image>
                {
                    { WallType.Blocking, Resources.right_wall_650x390 },
                    { WallType.Door, Resources.right_wall_door_650x390 },
                    { WallType.Opening, Resources.topright_wallcorner_650x390.CombineWith(Resources.bottomright_wallcorner_650x390) },
                    { WallType.Outside, null },
                }
            },
            { Direction.South, new Dictionary<WallType, Image>
                {
                    { WallType.Blocking, Resources.bottom_wall_650x390 },
                    { WallType.Door, Resources.bottom_wall_door_650x390 },
                    { WallType.Opening, Resources.bottomleft_wallcorner_650x390.CombineWith(Resources.bottomright_wallcorner_650x390)},
                    { WallType.Outside, null },
                }
            },
            { Direction.West, new Dictionary<WallType, Image>
                {
                    { WallType.Blocking, Resources.left_wall_650x390 },
                    { WallType.Door, Resources.left_wall_door_650x390 },
                    { WallType.Opening, Resources.topleft_wallcorner_650x390.CombineWith(Resources.bottomleft_wallcorner_650x390)},
                    { WallType.Outside, null },
                }
            },
            { Direction.North, new Dictionary<WallType, Image>
                {
                    { WallType.Blocking, Resources.top_wall_650x390 },
                    { WallType.Door, Resources.top_wall_door_650x390 },
                    { WallType.Opening, Resources.topright_wallcorner_650x390.CombineWith(Resources.topleft_wallcorner_650x390)},
                    { WallType.Outside, null },
                }
            }
        };
    }
}
