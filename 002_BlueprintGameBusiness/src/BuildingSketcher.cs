using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.ResLib;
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
        private const int Margin = 20;

        // Centre of each container slot, as fractions of the room cell.
        private static readonly Dictionary<ContainerLocation, PointF> ContainerSlots = new Dictionary<ContainerLocation, PointF>
        {
            { ContainerLocation.NorthWest, new PointF(0.3f, 0.2f) },
            { ContainerLocation.NorthEast, new PointF(0.7f, 0.2f) },
            { ContainerLocation.SouthWest, new PointF(0.3f, 0.8f) },
            { ContainerLocation.SouthEast, new PointF(0.7f, 0.8f) },
            { ContainerLocation.WestWest, new PointF(0.15f, 0.5f) },
            { ContainerLocation.EastEast, new PointF(0.85f, 0.5f) },
        };

        public Image CreateSketch(Floor floor, Room[] personsInRooms, Size size)
        {
            using (var sketch = CreateSketchUnscaled(floor, personsInRooms))
            {
                return sketch.ResizeImage(size);
            }
        }

        public Image CreateSketchUnscaled(Floor floor, Room[] personsInRooms)
        {
            var sheet = new Bitmap(SheetSize.Width, SheetSize.Height);
            using (var graphics = Graphics.FromImage(sheet))
            {
                graphics.Clear(Color.White);
                if (floor == null || !floor.Rooms.Any())
                {
                    return sheet;
                }

                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                var minH = floor.Rooms.Min(r => (int)r.HorizontalLocation);
                var maxV = floor.Rooms.Max(r => (int)r.VerticalLocation);
                var columns = floor.Rooms.Max(r => (int)r.HorizontalLocation) - minH + 1;
                var rows = maxV - floor.Rooms.Min(r => (int)r.VerticalLocation) + 1;
                var cell = Math.Min((SheetSize.Width - 2 * Margin) / columns, (SheetSize.Height - 2 * Margin) / rows);
                var origin = new Point((SheetSize.Width - cell * columns) / 2, (SheetSize.Height - cell * rows) / 2);

                // North is up and west is left.
                Rectangle CellOf(Room room) => new Rectangle(
                    origin.X + ((int)room.HorizontalLocation - minH) * cell,
                    origin.Y + (maxV - (int)room.VerticalLocation) * cell, cell, cell);

                floor.Rooms.ForEach(r => DrawRoom(graphics, r, CellOf(r), cell));
                floor.Rooms
                    .SelectMany(r => r.Portals.Select(p => (Portal: p, Cell: CellOf(r))))
                    .Where(x => x.Portal.Door != null && x.Portal.Door.DoorType != DoorType.Car)
                    .GroupBy(x => x.Portal.Door)
                    .ForEach(g => DrawDoor(graphics, g.First().Portal, g.First().Cell, cell));
                floor.Rooms.ForEach(r => DrawContainers(graphics, r, CellOf(r), cell));

                if (personsInRooms != null)
                {
                    for (var i = 0; i < personsInRooms.Length && i < ImageBank.MapAvatars.Count; i++)
                    {
                        var room = personsInRooms[i];
                        if (room == null || !floor.Rooms.Contains(room))
                        {
                            continue;
                        }

                        // Up to four crew members stacked in the middle of the cell.
                        var area = CellOf(room);
                        var slot = new Rectangle(area.X + cell * 35 / 100, area.Y + cell * (30 + 10 * i) / 100, cell * 30 / 100, cell / 10);
                        graphics.DrawImage(ImageBank.MapAvatars[i], slot);
                    }
                }
            }
            return sheet;
        }

        private static void DrawRoom(Graphics graphics, Room room, Rectangle area, int cell)
        {
            using (var pen = new Pen(room.IsOutside ? Color.Gray : Color.Black, Math.Max(2, cell / 40)))
            using (var font = new Font(Fonts.SketchFont, Math.Max(8, cell / 14), GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
            {
                if (room.IsOutside)
                {
                    pen.DashStyle = DashStyle.Dash;
                }
                graphics.DrawRectangle(pen, area);
                // The room's name along the bottom edge, below the southern container slots.
                graphics.DrawString(room.Text, font, Brushes.DimGray, new RectangleF(area.X, area.Bottom - font.Height - pen.Width, area.Width, font.Height), format);
            }
        }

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

            if (portal.Door.DoorType == DoorType.Opening)
            {
                // An opening is a gap in the wall.
                doorArea.Inflate(isVerticalWall ? 0 : -2, isVerticalWall ? -2 : 0);
                graphics.FillRectangle(Brushes.White, doorArea);
                return;
            }

            var door = portal.Door;
            var image = door.DoorType == DoorType.VaultDoor
                ? (isVerticalWall ? Resources.DoorVault_northsouth_1x2 : Resources.DoorVault_eastwest_2x1)
                : (isVerticalWall ? Resources.Door_northsouth_1x2 : Resources.Door_eastwest_2x1);
            using (var coloured = ImageBank.SetPencilColor(image, KnownPencilColor(door.Secret, door.AlarmSecret, door.Obstruction?.Secret)))
            {
                graphics.DrawImage(coloured, doorArea);
            }
        }

        private static void DrawContainers(Graphics graphics, Room room, Rectangle area, int cell)
        {
            // A container without a location takes the first slot no other container of the room uses.
            var freeSlots = new Queue<ContainerLocation>(ContainerSlots.Keys.Except(room.Containers.Where(c => c.Location != null).Select(c => c.Location.Value)));
            var iconSize = cell / 5;
            foreach (var container in room.Containers)
            {
                var location = container.Location ?? (freeSlots.Any() ? freeSlots.Dequeue() : ContainerLocation.NorthWest);
                var slot = ContainerSlots[location];
                var iconArea = new Rectangle(area.X + (int)(slot.X * cell) - iconSize / 2, area.Y + (int)(slot.Y * cell) - iconSize / 2, iconSize, iconSize);
                var secrets = new[] { container.Secret, container.AlarmSecret, container.Obstruction?.Secret }
                    .Concat(container.Valuables.Select(v => v.Secret)).ToArray();
                using (var image = ImageBank.SetPencilColor(GetTargetImage(container.ContainerType), KnownPencilColor(secrets)))
                {
                    graphics.DrawImage(image, iconArea);
                }
            }
        }

        private static Bitmap GetTargetImage(ContainerType containerType)
        {
            switch (containerType)
            {
                case ContainerType.Safe:
                    return Resources.Target_Safe;
                case ContainerType.AlarmCabinet:
                    return Resources.Target_Alarm;
                case ContainerType.Case:
                case ContainerType.Till:
                    return Resources.Target_Case;
                case ContainerType.Painting:
                    return Resources.Target_Painting;
                case ContainerType.Desk:
                    return Resources.Target_Desk;
                case ContainerType.VideoCamera:
                    return Resources.Target_Camera;
                case ContainerType.VideoBox:
                    return Resources.Target_Video;
                default:
                    return Resources.Target_Boxed;
            }
        }

        /// <summary>
        /// The pencil colour of the first known secret, or null when none is known.
        /// </summary>
        private static PencilColor? KnownPencilColor(params Secret[] secrets)
        {
            return secrets.FirstOrDefault(s => s != null && s.IsKnown && s.PencilColor != null)?.PencilColor;
        }
    }
}
