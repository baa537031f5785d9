/*
 * Draws one floor of a building as a floor-plan bitmap and returns it either at full sheet size or
 * resized. The rooms' horizontal and vertical locations set a square grid, and each room gets one
 * cell of it. The layers go down in a fixed order: room outlines, then doors over the walls, then
 * container icons, then crew avatars on top. Door and container pictures are tinted with the
 * pencil colour of their first known secret. The tinted pictures are kept in a static cache that
 * every sketcher shares.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Business
{
    /// <summary>
    /// Draws a floor plan of one floor: a cell per room, its doors, its containers and the crew.
    /// </summary>
    public class BuildingSketcher
    {
        // Close to the 474x425 and 234x210 the callers scale it to, and inside the 1300x900 popup.
        private static readonly Size SheetSize = new Size(1000, 900);
        /// <summary>
        /// Kept free on every side when the cell size is worked out, so with the 1000x900 sheet the
        /// grid fits in 960x860.
        /// </summary>
        private const int Margin = 20;

        // Centre of each container slot, as fractions of the room cell.
        private static readonly Dictionary<ContainerLocation, PointF> ContainerSlots = new Dictionary<ContainerLocation, PointF>
        {
            { ContainerLocation.NorthWest, new PointF(0.27f, 0.2f) },
            { ContainerLocation.NorthEast, new PointF(0.73f, 0.2f) },
            { ContainerLocation.SouthWest, new PointF(0.27f, 0.75f) },
            { ContainerLocation.SouthEast, new PointF(0.73f, 0.75f) },
            { ContainerLocation.WestWest, new PointF(0.12f, 0.5f) },
            { ContainerLocation.EastEast, new PointF(0.88f, 0.5f) },
        };

        /// <summary>
        /// Resource name of the picture for each container type, so Case and Till share one
        /// picture. A container whose type is not listed here makes DrawContainers throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ContainerType, string> TargetPictures = new Dictionary<ContainerType, string>
        {
            { ContainerType.Safe, nameof(Resources.Target_Safe) },
            { ContainerType.AlarmCabinet, nameof(Resources.Target_Alarm) },
            { ContainerType.Case, nameof(Resources.Target_Case) },
            { ContainerType.Till, nameof(Resources.Target_Case) },
            { ContainerType.Painting, nameof(Resources.Target_Painting) },
            { ContainerType.Desk, nameof(Resources.Target_Desk) },
            { ContainerType.VideoCamera, nameof(Resources.Target_Camera) },
            { ContainerType.VideoBox, nameof(Resources.Target_Video) },
            { ContainerType.Elevator, nameof(Resources.Target_Boxed) },
        };

        /// <summary>
        /// Key is resource name plus colour, and a null colour is a key of its own. The cache is
        /// static, so all sketchers share it, and nothing in this class removes entries.
        /// </summary>
        private static readonly Dictionary<(string, PencilColor?), Image> Pictures = new Dictionary<(string, PencilColor?), Image>();

        /// <summary>
        /// The unscaled sheet is disposed when the using block ends, after ResizeImage has
        /// returned, and the caller gets whatever ResizeImage returned.
        /// </summary>
        public Image CreateSketch(Floor floor, Room[] personsInRooms, Size size)
        {
            using (var sketch = CreateSketchUnscaled(floor, personsInRooms))
            {
                return sketch.ResizeImage(size);
            }
        }

        /// <summary>
        /// Returns a new 1000x900 bitmap that the caller owns. Entry i of personsInRooms is the
        /// room of crew member i, and it also picks avatar i.
        /// </summary>
        public Image CreateSketchUnscaled(Floor floor, Room[] personsInRooms)
        {
            var sheet = new Bitmap(SheetSize.Width, SheetSize.Height);
            using (var graphics = Graphics.FromImage(sheet))
            {
                graphics.Clear(Color.White);
                // A null floor or one with no rooms gives a plain white sheet, because the Min and
                // Max calls below need at least one room.
                if (floor == null || !floor.Rooms.Any())
                {
                    return sheet;
                }

                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                var minH = floor.Rooms.Min(r => (int)r.HorizontalLocation);
                var maxV = floor.Rooms.Max(r => (int)r.VerticalLocation);
                var columns = floor.Rooms.Max(r => (int)r.HorizontalLocation) - minH + 1;
                var rows = maxV - floor.Rooms.Min(r => (int)r.VerticalLocation) + 1;
                // Cells are square and sized by the tighter direction. For horizontal locations 2
                // to 4 and vertical 1 to 2 there are 3 columns and 2 rows, so cell = min(960/3,
                // 860/2) = 320 and origin = ((1000-960)/2, (900-640)/2) = (20, 130).
                var cell = Math.Min((SheetSize.Width - 2 * Margin) / columns, (SheetSize.Height - 2 * Margin) / rows);
                // The highest vertical location maps to the top row: with origin (20, 130) and
                // cell 320, a room at horizontal 3, vertical 2 gets the cell at (340, 130).
                var origin = new Point((SheetSize.Width - cell * columns) / 2, (SheetSize.Height - cell * rows) / 2);

                // North is up and west is left.
                Rectangle CellOf(Room room) => new Rectangle(
                    origin.X + ((int)room.HorizontalLocation - minH) * cell,
                    origin.Y + (maxV - (int)room.VerticalLocation) * cell, cell, cell);

                // Outlines are drawn first so that door pictures and gaps can cover the wall
                // lines.
                floor.Rooms.ForEach(r => DrawRoom(graphics, r, CellOf(r)));
                // Each portal carries its own room's cell, because the door is placed on that
                // cell's wall. Car doors are left out. Grouping by Door draws a door reached from
                // two rooms only once, from the first portal met in room order.
                floor.Rooms
                    .SelectMany(r => r.Portals.Select(p => (Portal: p, Cell: CellOf(r))))
                    .Where(x => x.Portal.Door != null && x.Portal.Door.DoorType != DoorType.Car)
                    .GroupBy(x => x.Portal.Door)
                    .ForEach(g => DrawDoor(graphics, g.First().Portal, g.First().Cell, cell));
                floor.Rooms.ForEach(r => DrawContainers(graphics, r, CellOf(r), cell));

                if (personsInRooms != null)
                {
                    // The loop stops at the shorter of the crew array and the avatar list, so crew
                    // without an avatar picture are not drawn.
                    for (var i = 0; i < personsInRooms.Length && i < ImageBank.MapAvatars.Count; i++)
                    {
                        var room = personsInRooms[i];
                        // Crew in no room, or in a room on another floor, are left off this
                        // sketch.
                        if (room == null || !floor.Rooms.Contains(room))
                        {
                            continue;
                        }

                        // Up to four crew members stacked in the middle of the cell.
                        var area = CellOf(room);
                        // The slot spans 37% to 63% of the cell across and each member is 10%
                        // lower than the one before. With cell 320 and i = 1, the slot is 83x28 at
                        // (118, 128) inside the cell.
                        var slot = new Rectangle(area.X + cell * 37 / 100, area.Y + cell * (30 + 10 * i) / 100, cell * 26 / 100, cell * 9 / 100);
                        graphics.DrawImage(ImageBank.MapAvatars[i], slot);
                    }
                }
            }
            return sheet;
        }

        /// <summary>
        /// Line width grows with the cell and is at least 2, so a 320 cell gets an 8 pixel wall.
        /// Outside rooms are drawn grey and dashed.
        /// </summary>
        private static void DrawRoom(Graphics graphics, Room room, Rectangle area)
        {
            using (var pen = new Pen(room.IsOutside ? Color.Gray : Color.Black, Math.Max(2, area.Width / 40)))
            {
                if (room.IsOutside)
                {
                    pen.DashStyle = DashStyle.Dash;
                }
                graphics.DrawRectangle(pen, area);
            }
        }

        /// <summary>
        /// For an east portal in a 320 cell at (340, 130), the centre is (660, 290) and the door
        /// area is the 40x80 rectangle at (640, 250). A direction other than the four sides falls
        /// back to the middle of the cell.
        /// </summary>
        private static void DrawDoor(Graphics graphics, Portal portal, Rectangle area, int cell)
        {
            // The door sits in the middle of the wall on the portal's side of the room's cell.
            var isVerticalWall = portal.Direction == Direction.East || portal.Direction == Direction.West;
            var centre = new Point(
                portal.Direction == Direction.East ? area.Right : portal.Direction == Direction.West ? area.Left : area.X + cell / 2,
                portal.Direction == Direction.South ? area.Bottom : portal.Direction == Direction.North ? area.Top : area.Y + cell / 2);
            // Door pictures are two units along the wall and one across it.
            var size = isVerticalWall ? new Size(cell / 8, cell / 4) : new Size(cell / 4, cell / 8);
            var doorArea = new Rectangle(centre.X - size.Width / 2, centre.Y - size.Height / 2, size.Width, size.Height);

            // The box is shortened by 2 pixels at each end along the wall. It keeps its cell/8
            // thickness across the wall, which covers the cell/40 wall line, so a white gap shows.
            if (portal.Door.DoorType == DoorType.Opening)
            {
                // An opening is a gap in the wall.
                doorArea.Inflate(isVerticalWall ? 0 : -2, isVerticalWall ? -2 : 0);
                graphics.FillRectangle(Brushes.White, doorArea);
                return;
            }

            var door = portal.Door;
            // Vault doors and other doors each have a picture for either wall orientation, and the
            // picture is chosen by the portal's side.
            var name = door.DoorType == DoorType.VaultDoor
                ? (isVerticalWall ? nameof(Resources.DoorVault_northsouth_1x2) : nameof(Resources.DoorVault_eastwest_2x1))
                : (isVerticalWall ? nameof(Resources.Door_northsouth_1x2) : nameof(Resources.Door_eastwest_2x1));
            // The door's own secret is checked first, then its alarm secret, then the secret of
            // any obstruction.
            graphics.DrawImage(GetPicture(name, KnownPencilColor(door.Secret, door.AlarmSecret, door.Obstruction?.Secret)), doorArea);
        }

        private static void DrawContainers(Graphics graphics, Room room, Rectangle area, int cell)
        {
            // Icons are a fifth of the cell, 64 pixels in a 320 cell.
            var iconSize = cell / 5;
            foreach (var container in room.Containers)
            {
                // A container with no location of its own is placed where RoomBuilder.FreeLocation
                // says.
                var location = container.Location ?? RoomBuilder.FreeLocation(room, container);
                var slot = ContainerSlots[location];
                // Icons are centred on their slot: NorthEast in a 320 cell is centred at (233,
                // 64), so the 64-pixel icon starts at (201, 32) inside the cell.
                var iconArea = new Rectangle(area.X + (int)(slot.X * cell) - iconSize / 2, area.Y + (int)(slot.Y * cell) - iconSize / 2, iconSize, iconSize);
                // The first known colour wins, in this order: the container's secret, its alarm,
                // its obstruction, then its valuables in list order.
                var secrets = new[] { container.Secret, container.AlarmSecret, container.Obstruction?.Secret }
                    .Concat(container.Valuables.Select(v => v.Secret)).ToArray();
                graphics.DrawImage(GetPicture(TargetPictures[container.ContainerType], KnownPencilColor(secrets)), iconArea);
            }
        }

        /// <summary>
        /// A resource picture in a pencil colour. SetPencilColor loads and hashes every marker picture
        /// on each call, so each picture and colour is made once and shared; callers must not dispose it.
        /// </summary>
        private static Image GetPicture(string name, PencilColor? pencilColor)
        {
            // Only a miss loads and tints the resource. After that, the same instance comes back
            // for that name and colour.
            if (!Pictures.TryGetValue((name, pencilColor), out var picture))
            {
                // The resource has to be a Bitmap, or the cast throws InvalidCastException.
                var bitmap = (Bitmap)Resources.ResourceManager.GetObject(name, Resources.Culture);
                picture = ImageBank.SetPencilColor(bitmap, pencilColor);
                Pictures[(name, pencilColor)] = picture;
            }
            return picture;
        }

        /// <summary>
        /// The pencil colour of the first known secret, or null when none is known.
        /// </summary>
        private static PencilColor? KnownPencilColor(params Secret[] secrets)
        {
            // Null secrets and secrets that are unknown or have no colour are skipped, so with no
            // secrets given the result is null.
            return secrets.FirstOrDefault(s => s != null && s.IsKnown && s.PencilColor != null)?.PencilColor;
        }
    }
}
