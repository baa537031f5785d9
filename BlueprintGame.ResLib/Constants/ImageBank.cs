/*
 * Holds the game's shared picture tables and two helpers for pictures. Static dictionaries and
 * lists map game enums and index pairs to images and colors from the embedded resources, so
 * drawing code can look up a picture by key. SetPencilColor swaps a plain board picture for its
 * pink, blue, green or orange variant. On each call it builds four picture tables, uses HashImage
 * to find the entry whose pixel bytes hash the same as the given bitmap, and then disposes every
 * table picture except the one it returns. The static tables are created once, when the class is
 * first used, and every caller shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

// ReSharper disable InconsistentNaming

namespace BlueprintGame.ResLib.Constants
{
    public static class ImageBank
    {
        /// <summary>
        /// Hashes the raw locked pixel buffer, so the result depends on the pixel format and the
        /// stride padding as well as the visible pixels. The same picture stored in two formats
        /// hashes differently, and pictures of different sizes give buffers of different lengths.
        /// </summary>
        public static byte[] HashImage(Bitmap image)
        {
            // The using declaration disposes the hasher when the method returns, including when
            // LockBits or Copy throws.
            using var sha256 = SHA256.Create();
            var rect = new Rectangle(0, 0, image.Width, image.Height);
            // Locks in the bitmap's own pixel format, so no conversion happens and the bytes are
            // exactly those the bitmap stores.
            var bmpData = image.LockBits(rect, ImageLockMode.ReadOnly, image.PixelFormat);
            var ptr = bmpData.Scan0;
            // Stride can be negative, so its absolute value is used as the row length. Example: a
            // 10-pixel-wide 24-bit row holds 30 bytes padded to a stride of 32, and 5 rows copy
            // 160 bytes.
            var rowLengthInBytes = Math.Abs(bmpData.Stride);
            var bytesToMap = rowLengthInBytes * bmpData.Height;
            var memoryArray = new byte[bytesToMap];
            System.Runtime.InteropServices.Marshal.Copy(ptr, memoryArray, 0, bytesToMap);
            // Unlocks as soon as the bytes are copied; the hash is computed from the managed copy,
            // not from the locked bitmap.
            image.UnlockBits(bmpData);
            return sha256.ComputeHash(memoryArray);
        }
        
        /// <summary>
        /// Returns the caller's own bitmap unchanged when no color is given or when no table key
        /// has the same pixel hash. Otherwise it returns the matching variant for the chosen color.
        /// </summary>
        public static Image SetPencilColor(Bitmap image, PencilColor? pencilColor)
        {
            // Returning here happens before any table is built, so a null color loads and frees no
            // pictures.
            if (!pencilColor.HasValue) return image;
            // Each table pairs the same fifteen base pictures with one color's variants. Bitmap
            // keys compare by reference, so the tables are searched by content hash below rather
            // than indexed with the caller's bitmap.
            var pink = new Dictionary<Bitmap, Image>()
            {
                {Resources.Target_Boxed, Resources.Target_Boxed_pink},
                {Resources.HotTarget_east_2x3, Resources.HotTarget_east_2x3_pink},
                {Resources.HotTarget_north_3x2, Resources.HotTarget_north_3x2_pink},
                {Resources.HotTarget_south_3x2, Resources.HotTarget_south_3x2_pink},
                {Resources.HotTarget_west_2x3, Resources.HotTarget_west_2x3_pink},
                {Resources.Door_eastwest_2x1, Resources.Door_eastwest_2x1_pink},
                {Resources.Door_northsouth_1x2, Resources.Door_northsouth_1x2_pink},
                {Resources.DoorVault_eastwest_2x1, Resources.DoorVault_eastwest_2x1_pink},
                {Resources.DoorVault_northsouth_1x2, Resources.DoorVault_northsouth_1x2_pink},
                {Resources.Target_Alarm, Resources.Target_Alarm_pink},
                {Resources.Target_Case, Resources.Target_Case_pink},
                {Resources.Target_Desk, Resources.Target_Desk_pink},
                {Resources.Target_Painting, Resources.Target_Painting_pink},
                {Resources.Target_Safe, Resources.Target_Safe_pink},
                {Resources.Target_Camera, Resources.Target_Camera_pink},
            };
            // Same fifteen base keys as the pink table, mapped to blue variants.
            var blue = new Dictionary<Bitmap, Image>()
            {
                {Resources.Target_Boxed, Resources.Target_Boxed_blue},
                {Resources.HotTarget_east_2x3, Resources.HotTarget_east_2x3_blue},
                {Resources.HotTarget_north_3x2, Resources.HotTarget_north_3x2_blue},
                {Resources.HotTarget_south_3x2, Resources.HotTarget_south_3x2_blue},
                {Resources.HotTarget_west_2x3, Resources.HotTarget_west_2x3_blue},
                {Resources.Door_eastwest_2x1, Resources.Door_eastwest_2x1_blue},
                {Resources.Door_northsouth_1x2, Resources.Door_northsouth_1x2_blue},
                {Resources.DoorVault_eastwest_2x1, Resources.DoorVault_eastwest_2x1_blue},
                {Resources.DoorVault_northsouth_1x2, Resources.DoorVault_northsouth_1x2_blue},
                {Resources.Target_Alarm, Resources.Target_Alarm_blue},
                {Resources.Target_Case, Resources.Target_Case_blue},
                {Resources.Target_Desk, Resources.Target_Desk_blue},
                {Resources.Target_Painting, Resources.Target_Painting_blue},
                {Resources.Target_Safe, Resources.Target_Safe_blue},
                {Resources.Target_Camera, Resources.Target_Camera_blue},
            };
            // Same fifteen base keys, mapped to green variants.
            var green = new Dictionary<Bitmap, Image>()
            {
                {Resources.Target_Boxed, Resources.Target_Boxed_green},
                {Resources.HotTarget_east_2x3, Resources.HotTarget_east_2x3_green},
                {Resources.HotTarget_north_3x2, Resources.HotTarget_north_3x2_green},
                {Resources.HotTarget_south_3x2, Resources.HotTarget_south_3x2_green},
                {Resources.HotTarget_west_2x3, Resources.HotTarget_west_2x3_green},
                {Resources.Door_eastwest_2x1, Resources.Door_eastwest_2x1_green},
                {Resources.Door_northsouth_1x2, Resources.Door_northsouth_1x2_green},
                {Resources.DoorVault_eastwest_2x1, Resources.DoorVault_eastwest_2x1_green},
                {Resources.DoorVault_northsouth_1x2, Resources.DoorVault_northsouth_1x2_green},
                {Resources.Target_Alarm, Resources.Target_Alarm_green},
                {Resources.Target_Case, Resources.Target_Case_green},
                {Resources.Target_Desk, Resources.Target_Desk_green},
                {Resources.Target_Painting, Resources.Target_Painting_green},
                {Resources.Target_Safe, Resources.Target_Safe_green},
                {Resources.Target_Camera, Resources.Target_Camera_green},
            };
            // Same fifteen base keys, mapped to orange variants.
            var orange = new Dictionary<Bitmap, Image>()
            {
                {Resources.Target_Boxed, Resources.Target_Boxed_orange},
                {Resources.HotTarget_east_2x3, Resources.HotTarget_east_2x3_orange},
                {Resources.HotTarget_north_3x2, Resources.HotTarget_north_3x2_orange},
                {Resources.HotTarget_south_3x2, Resources.HotTarget_south_3x2_orange},
                {Resources.HotTarget_west_2x3, Resources.HotTarget_west_2x3_orange},
                {Resources.Door_eastwest_2x1, Resources.Door_eastwest_2x1_orange},
                {Resources.Door_northsouth_1x2, Resources.Door_northsouth_1x2_orange},
                {Resources.DoorVault_eastwest_2x1, Resources.DoorVault_eastwest_2x1_orange},
                {Resources.DoorVault_northsouth_1x2, Resources.DoorVault_northsouth_1x2_orange},
                {Resources.Target_Alarm, Resources.Target_Alarm_orange},
                {Resources.Target_Case, Resources.Target_Case_orange},
                {Resources.Target_Desk, Resources.Target_Desk_orange},
                {Resources.Target_Painting, Resources.Target_Painting_orange},
                {Resources.Target_Safe, Resources.Target_Safe_orange},
                {Resources.Target_Camera, Resources.Target_Camera_orange},
            };
            // Starts null and is assigned inside each return expression, so the finally block can
            // tell which picture to keep. If the assignment were left out, the returned picture
            // would be disposed along with the rest.
            Image result = null;
            try
            {
                // Only the table for the chosen color is searched, but all four tables are freed
                // afterwards.
                switch (pencilColor.Value)
                {
                    case PencilColor.Pink:
                        // The Where is lazy and FirstOrDefault stops at the first match.
                        // HashImage(image) is recomputed for every entry tried, so a match at the
                        // sixth entry costs twelve hashes. When nothing matches, the ?? falls back
                        // to the caller's image, which is not in any table, so every table picture
                        // is freed.
                        return result = pink.Where(x => HashImage(x.Key).SequenceEqual(HashImage(image))).Select(x => x.Value)
                                    .FirstOrDefault() ?? image;
                    case PencilColor.Blue:
                        // Same search as the pink case, over the blue table.
                        return result = blue.Where(x => HashImage(x.Key).SequenceEqual(HashImage(image))).Select(x => x.Value)
                                   .FirstOrDefault() ?? image;
                    case PencilColor.Green:
                        // Same search over the green table.
                        return result = green.Where(x => HashImage(x.Key).SequenceEqual(HashImage(image))).Select(x => x.Value)
                                    .FirstOrDefault() ?? image;
                    case PencilColor.Orange:
                        // Same search over the orange table.
                        return result = orange.Where(x => HashImage(x.Key).SequenceEqual(HashImage(image))).Select(x => x.Value)
                                     .FirstOrDefault() ?? image;
                }
                // Reached only for a value outside the four handled colors. The finally block
                // still runs with result null and frees every table picture.
                throw new ArgumentOutOfRangeException();
            }
            finally
            {
                // Only the picture handed back is kept; every other picture the tables loaded is freed.
                foreach (var table in new[] { pink, blue, green, orange })
                    foreach (var picture in table.Keys.Concat<Image>(table.Values).Where(x => x != result))
                        picture.Dispose();
            }
        }

        /// <summary>
        /// One dictionary shared by the whole program, so every lookup returns the same Image
        /// objects. Disposing or drawing onto one changes it for every later caller. Some pictures
        /// serve more than one action, for example closedoor_60x60 for OpenDoor and Elevator.
        /// </summary>
        public static Dictionary<ActionChoice, Image> ActionChoices = new()
        {
            {ActionChoice.CloseDoor, Resources.opendoor_60x60},
            {ActionChoice.OpenDoor, Resources.closedoor_60x60},
            {ActionChoice.Thug, Resources.thug_60x60},
            {ActionChoice.Grab, Resources.grab_60x60},
            {ActionChoice.Safecrack, Resources.safecrack_60x60},
            {ActionChoice.Locksmith, Resources.locksmith_60x60},
            {ActionChoice.Electronics,Resources.electronics_60x60},
            {ActionChoice.Enter, Resources.move_north_60x60},
            {ActionChoice.Elevator, Resources.closedoor_60x60},
            {ActionChoice.Drive, Resources.drive_60x60},
        };
        /// <summary>
        /// Four colors in the same order as MapAvatars, so the same index picks a matching color
        /// and map picture.
        /// </summary>
        public static List<Color> AvatarColors = new() {Color.Red, Color.Blue, Color.Green, Color.Yellow};

        /// <summary>
        /// Identical to ContainerImages except for Painting, which here uses the framed painting
        /// picture.
        /// </summary>
        public static Dictionary<ContainerType, Image> StolenContainerImages = new()
        {
            {ContainerType.Case, Resources.GlassCase128},
            {ContainerType.Till, Resources.till128},
            {ContainerType.Desk,Resources.desk128},
            {ContainerType.Elevator,Resources.elevator128},
            {ContainerType.Safe,Resources.Safe128},
            {ContainerType.Painting,Resources.painting_frame128},
            {ContainerType.AlarmCabinet,Resources.alarm_cabinet128},
            {ContainerType.VideoCamera,Resources.camera128},
            {ContainerType.VideoBox,Resources.videobox128},
        };

        public static Dictionary<ContainerType, Image> ContainerImages = new()
        {
            {ContainerType.Case, Resources.GlassCase128},
            {ContainerType.Till, Resources.till128},
            {ContainerType.Desk, Resources.desk128},
            {ContainerType.Elevator, Resources.elevator128},
            {ContainerType.Safe, Resources.Safe128},
            {ContainerType.Painting, Resources.painting128},
            {ContainerType.AlarmCabinet, Resources.alarm_cabinet128},
            {ContainerType.VideoCamera, Resources.camera128},
            {ContainerType.VideoBox, Resources.videobox128},
        };

        /// <summary>
        /// Opening and Car are present with null pictures, so the indexer returns null instead of
        /// throwing; callers must check before drawing. Door, MainDoor and VaultDoor share the
        /// door128 picture.
        /// </summary>
        public static Dictionary<DoorType, Image> DoorImages = new()
        {
            {DoorType.Door, Resources.door128},
            {DoorType.MainDoor, Resources.door128},
            {DoorType.Opening, null},
            {DoorType.VaultDoor, Resources.door128},
            {DoorType.Car, null},
        };

        /// <summary>
        /// Key is (count, current) and picks the notebook picture named current-of-count. For
        /// example, (Lvl3, Lvl2) gives tabbednotebook_2of3. Pairs whose second level exceeds the
        /// first are absent, so the indexer throws KeyNotFoundException for them.
        /// </summary>
        public static Dictionary<(Level, Level), Image> EquipmentSelectors = new()
        {
            {(Level.Lvl1, Level.Lvl1), Resources.tabbednotebook_1of1_366x434},
            {(Level.Lvl2, Level.Lvl1), Resources.tabbednotebook_1of2_366x434},
            {(Level.Lvl2, Level.Lvl2), Resources.tabbednotebook_2of2_366x434},
            {(Level.Lvl3, Level.Lvl1), Resources.tabbednotebook_1of3_366x434},
            {(Level.Lvl3, Level.Lvl2), Resources.tabbednotebook_2of3_366x434},
            {(Level.Lvl3, Level.Lvl3), Resources.tabbednotebook_3of3_366x434},
            {(Level.Lvl4, Level.Lvl1), Resources.tabbednotebook_1of4_366x434},
            {(Level.Lvl4, Level.Lvl2), Resources.tabbednotebook_2of4_366x434},
            {(Level.Lvl4, Level.Lvl3), Resources.tabbednotebook_3of4_366x434},
            {(Level.Lvl4, Level.Lvl4), Resources.tabbednotebook_4of4_366x434}
        };

        /// <summary>
        /// Key is (zero-based index, count), the reverse of EquipmentSelectors' order. For example,
        /// (1, 3) gives folder_2of3. Only counts 1 to 3 are present.
        /// </summary>
        public static Dictionary<(int, int), Image> FolderFloorSelectors = new()
        {
            {(0, 1), Resources.folder_1of1_473x33},
            {(0, 2), Resources.folder_1of2_473x33},
            {(1, 2), Resources.folder_2of2_473x33},
            {(0, 3), Resources.folder_1of3_473x33},
            {(1, 3), Resources.folder_2of3_473x33},
            {(2, 3), Resources.folder_3of3_473x33}
        };

        /// <summary>
        /// The four info pages map in order to tabs 1 to 4 of the same 600-pixel-wide folder strip.
        /// </summary>
        public static Dictionary<FolderInfoPage, Image> FolderInfoSelectors = new()
        {
            {FolderInfoPage.Building, Resources.folder_1of4_600x33},
            {FolderInfoPage.Valuables, Resources.folder_2of4_600x33},
            {FolderInfoPage.Obstacles, Resources.folder_3of4_600x33},
            {FolderInfoPage.Security, Resources.folder_4of4_600x33}
        };

        /// <summary>
        /// Seven skills times four levels gives 28 keys, one picture each. Locksmith levels 1 and 2
        /// share the lockpicks picture.
        /// </summary>
        public static Dictionary<(Skill, Level), Image> ItemImages = new()
        {
            {(Skill.Drive, Level.Lvl1), Resources.item64_gloves},
            {(Skill.Drive, Level.Lvl2), Resources.item_sunglasses64},
            {(Skill.Drive, Level.Lvl3), Resources.item_raceshoes64},
            {(Skill.Drive, Level.Lvl4), Resources.item_citymap64},
            {(Skill.Electronics, Level.Lvl1), Resources.item_screwdriver64},
            {(Skill.Electronics, Level.Lvl2), Resources.item_pincers64},
            {(Skill.Electronics, Level.Lvl3), Resources.item_techmanual64},
            {(Skill.Electronics, Level.Lvl4), Resources.item_voltagemeter64},
            {(Skill.Locksmith, Level.Lvl1), Resources.item_lockpicks64},
            {(Skill.Locksmith, Level.Lvl2), Resources.item_lockpicks64},
            {(Skill.Locksmith, Level.Lvl3), Resources.item_bumphammer64},
            {(Skill.Locksmith, Level.Lvl4), Resources.item_pickgun64},
            {(Skill.Lookout, Level.Lvl1), Resources.item_timer64},
            {(Skill.Lookout, Level.Lvl2), Resources.item_flashlight64},
            {(Skill.Lookout, Level.Lvl3), Resources.item_walkietalkie64},
            {(Skill.Lookout, Level.Lvl4), Resources.item_disguise64},
            {(Skill.Luck, Level.Lvl1), Resources.item_fakecoin64},
            {(Skill.Luck, Level.Lvl2), Resources.item_lucky_rabbit64},
            {(Skill.Luck, Level.Lvl3), Resources.item_horseshoe64},
            {(Skill.Luck, Level.Lvl4), Resources.item_clover64},
            {(Skill.Safecracker,Level.Lvl1), Resources.item_Notepad64},
            {(Skill.Safecracker, Level.Lvl2), Resources.item_stethoscope64},
            {(Skill.Safecracker, Level.Lvl3), Resources.item_drill64},
            {(Skill.Safecracker, Level.Lvl4), Resources.Item64_TorchCutter},
            {(Skill.Thug, Level.Lvl1), Resources.item_leatherjacket64},
            {(Skill.Thug, Level.Lvl2), Resources.item_knuckle64},
            {(Skill.Thug, Level.Lvl3), Resources.item_baseball_bat64},
            {(Skill.Thug,Level.Lvl4), Resources.item_crowbar64},
        };

        /// <summary>
        /// Index-aligned with AvatarColors: red, blue, green, yellow.
        /// </summary>
        public static List<Image> MapAvatars = new()
        {
            Resources.Person_center_3x1_red,
            Resources.Person_center_3x1_blue,
            Resources.Person_center_3x1_green,
            Resources.Person_center_3x1_yellow,
        };
        
        /// <summary>
        /// One 200x200 picture for each of the seven skills that ItemImages uses.
        /// </summary>
        public static Dictionary<Skill, Image> SkillImages = new()
        {
            {Skill.Drive, Resources.skill_drive200x200},
            {Skill.Electronics, Resources.skill_electronics200x200},
            {Skill.Locksmith, Resources.skill_locksmith200x200},
            {Skill.Lookout, Resources.skill_lookout200x200},
            {Skill.Luck, Resources.skill_luck200x200},
            {Skill.Safecracker, Resources.skill_safecracking200x200},
            {Skill.Thug,Resources.skill_thug200x200}
        };

        /// <summary>
        /// Only three statuses have a picture. Any other status throws KeyNotFoundException with
        /// the indexer, so use TryGetValue when the status may lack an entry.
        /// </summary>
        public static Dictionary<ActionStatus, Image> StatusImages = new()
        {
            {ActionStatus.Broken, Resources.brokenglass128},
            {ActionStatus.Unlocked,Resources.openlock128},
            {ActionStatus.Disarmed, Resources.silence128}
        };

        /// <summary>
        /// Five valuable types, each with a 128-pixel picture. Painting uses the unframed picture,
        /// unlike the container tables.
        /// </summary>
        public static Dictionary<ValuableType, Image> ValuableImages = new()
        {
            {ValuableType.Coins, Resources.coins128},
            {ValuableType.Cash,Resources.cash128},
            {ValuableType.Jewelery, Resources.jewelry128},
            {ValuableType.Painting,Resources.painting_noframe128},
            {ValuableType.Antique,Resources.statue128}
        };

        /// <summary>
        /// The same four pencil colors that SetPencilColor handles, mapped to drawing colors.
        /// Orange and Pink map to DarkOrange and DeepPink rather than the plain named colors.
        /// </summary>
        public static Dictionary<PencilColor, Color> PencilColors = new()
        {
            {PencilColor.Blue, Color.Blue},
            {PencilColor.Green,Color.Green},
            {PencilColor.Orange, Color.DarkOrange},
            {PencilColor.Pink, Color.DeepPink},
        };
    }
}
