/*
 * Builds the drawable model of the room a person is currently in. This is a floor bitmap with wall
 * overlays plus one box per portal and per container, each carrying clickable actions obtained
 * from ActionService. A box whose busy periods cover the person's current time is marked Busy and
 * offers only a wait action. Otherwise containers offer their primary and secondary actions, and
 * portals offer enter and door actions. Action icons sit on a translucent disc coloured from red
 * to green by the acting skill rating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;
using Graphics = System.Drawing.Graphics;

namespace BlueprintGame.Business
{
    public class RoomBuilder
    {
        public GfxCanvas CreateCanvas(Person person)
        {
            var room = person.JobStatus.CurrentRoom;
            var gfxCanvas = new GfxCanvas { Image = CreateRoom(room) };
            // Both Select calls are deferred; the boxes, and the ActionService queries behind
            // them, are created only when AddRange enumerates them.
            var portals = room.Portals.Select(p => CreateDoorBox(p, person));
            var containers = room.Containers.Select(p => CreateContainerBox(p, person));
            gfxCanvas.GfxPortals.AddRange(portals);
            gfxCanvas.GfxContainers.AddRange(containers);
            return gfxCanvas;
        }

        private readonly ActionService _actionService = new ActionService();

        #region Containers
        private GfxContainer CreateContainerBox(Container container, Person person)
        {
            var status = _actionService.GetStatus(person, container);
            // A container with no stored Location gets one from FreeLocation each time the canvas
            // is built; the result is not written back to the container.
            var newBox = new GfxContainer
            {
                ContainerLocation = container.Location ?? FreeLocation(person.JobStatus.CurrentRoom, container),
                Status = GetBoxStatus(person, container.BusyPeriods),
                Image = GetContainerImage(status)
            };
            SetContainerActions(status, newBox, container, person);
            return newBox;
        }

        /// <summary>
        /// A container without a location takes the first slot of its room that no other container
        /// uses, in the order the room lists them.
        /// </summary>
        internal static ContainerLocation FreeLocation(Room room, Container container)
        {
            // Example: with locations A, B, C, D and the room listing X at B, then unplaced Y and
            // Z, the free locations are A, C, D, so Y gets A and Z gets C. Having more unplaced
            // containers than free locations, or passing a container not in the room, makes
            // ElementAt throw.
            var used = room.Containers.Where(x => x.Location != null).Select(x => x.Location.Value);
            var unplaced = room.Containers.Where(x => x.Location == null).ToList();
            return StrongEnum.AllValues<ContainerLocation>().Except(used).ElementAt(unplaced.IndexOf(container));
        }

        private Image GetContainerImage(ContainerStatus status)
        {
            var container = status.Container;
            // A container whose valuables are gone is drawn from the StolenContainerImages set
            // instead of the regular set.
            var containerImages = container.Valuables.Any() ? ImageBank.ContainerImages : ImageBank.StolenContainerImages;
            var containerImage = containerImages[container.ContainerType];
            return containerImage.CombineWith(status.StatusIcon);
        }

        private Image CreateEllipse60x60(Color? color)
        {
            var image = CreateTransparentImage(GfxConstants.ActionSize);
            using var graphics = Graphics.FromImage(image);
            if (color != null)
            {
                using var brush = new SolidBrush(color.Value);
                // The disc is drawn at 2,2 with a 56-pixel diameter, leaving a 2-pixel margin on a
                // 60x60 canvas; with a null colour the canvas stays transparent.
                graphics.FillEllipse(brush, 2, 2, 56, 56);
            }
            return image;
        }

        private Color? GetActionColor(int? skillRating)
        {
            // An action with no skill rating gets a neutral translucent white disc.
            if (skillRating == null)
            {
                return Color.FromArgb(100, 255, 255, 255);
            }
            var value = skillRating.Value;
            // Green rises from 0 at rating 10 to 255 at 30, and red falls from 255 at 30 to 0 at
            // 50. Rating 20 gives red 255 and green 127, an orange. Rating 40 gives red 128 and
            // green 255.
            var gValue = Math.Max(0, Math.Min(255, (int)(((value - 10) / 20f) * 255)));
            var rValue = Math.Max(0, Math.Min(255, 255 - (int)(((value - 30) / 20f) * 255)));
            return Color.FromArgb(100, rValue, gValue, 0);
        }

        private GfxAction GetContainerAction(AvailableAction action)
        {
            var meterColor = GetActionColor(action.ActiveSkillRating);
            var skillImage = CreateEllipse60x60(meterColor);
            return new GfxAction
            {
                ActionLocation = GfxConstants.ContainerActionLocations[action.ActionChoice],
                ClickAction = action,
                TooltipInfo = () => action.Name + (action.BaseSeconds != null ? $" (~{action.BaseSeconds.Value}s)" : ""),
                Image = skillImage.CombineWith(ImageBank.ActionChoices[action.ActionChoice])
            };
        }

        private void SetContainerActions(ContainerStatus status, GfxContainer newBox, Container container, Person person)
        {
            // A null BusyPeriods list counts as not busy.
            var isBusy = container.BusyPeriods?.Any(x => x.Contains(person.JobStatus.CurrentTime)) ?? false;
            if (isBusy)
            {
                // The wait runs to the latest End of all busy periods, not just the period that
                // covers the current time.
                var lastTime = container.BusyPeriods.Max(x => x.End);
                var waitAction = _actionService.GetWaitAction(lastTime, person);
                var busyAction = new GfxAction
                {
                    ActionLocation = ActionLocation.Center,
                    ClickAction = waitAction,
                    TooltipInfo = () => waitAction.Name + (waitAction.BaseSeconds != null ? $" (~{waitAction.BaseSeconds.Value}s)" : ""),
                    Image = Resources.busy_overlay60x60
                };
                newBox.Actions.Add(busyAction);
            }
            else
            {
                // Null actions are dropped, so a container box can end up with zero, one or two
                // actions.
                var actions = new[] { status.PrimaryAction, status.SecondaryAction }.Where(x => x != null);
                newBox.Actions.AddRange(actions.Select(GetContainerAction));
            }
        }
        #endregion

        #region Rooms
        private static Bitmap CreateRoom(Room room)
        {
            var wallImage = room.IsOutside ? Resources.outdoor_concrete_650x390 : Resources.indoor_floor_650x390;
            // Drawing on a new Bitmap copy keeps the shared floor resource untouched.
            var clone = new Bitmap(wallImage);
            using var graphics = Graphics.FromImage(clone);
            // Wall overlays are drawn unscaled at the origin in Direction enum order, and null
            // entries in WallImages are skipped.
            typeof(Direction).GetEnumValues().OfType<Direction>()
                .Select(d => GfxConstants.WallImages[d][GetWallType(room, d)])
                .Where(i => i != null)
                .ForEach(i => graphics.DrawImageUnscaled(i, 0, 0));
            return clone;
        }
        #endregion

        #region Portals
        private GfxPortal CreateDoorBox(Portal portal, Person person)
        {
            var door = portal.Door;
            var newBox = new GfxPortal
            {
                Direction = portal.Direction,
                Status = GetBoxStatus(person, door.BusyPeriods),
                Image = ImageBank.DoorImages[door.DoorType]
            };
            newBox.Actions.AddRange(GetPortalActions(portal, person));
            return newBox;
        }

        /// <summary>
        /// An iterator: nothing here runs until the caller enumerates the result.
        /// </summary>
        private IEnumerable<GfxAction> GetPortalActions(Portal portal, Person person)
        {
            var isBusy = portal.Door.BusyPeriods?.Any(x => x.Contains(person.JobStatus.CurrentTime)) ?? false;
            if (isBusy)
            {
                var lastTime = portal.Door.BusyPeriods.Max(x => x.End);
                var waitAction = _actionService.GetWaitAction(lastTime, person);
                yield return new GfxAction
                {
                    ActionLocation = ActionLocation.Center,
                    ClickAction = waitAction,
                    TooltipInfo = () => waitAction.Name + (waitAction.BaseSeconds != null ? $" (~{waitAction.BaseSeconds.Value}s)" : ""),
                    Image = Resources.busy_overlay60x60
                };
                // A busy door yields only the wait action, so no enter or door action is offered.
                yield break;
            }
            var enterAction = _actionService.GetEnterAction(portal, person);
            if (enterAction != null)
            {
                // The enter disc has no colour because entering shows no skill rating. Driving
                // uses the action-choice icon; every other entry uses the enter image for the
                // portal's direction.
                var skillImage = CreateEllipse60x60(null);
                yield return new GfxAction
                {
                    ActionLocation = GfxConstants.PortalActionLocationIsEnter[true][portal.Direction],
                    ClickAction = enterAction,
                    TooltipInfo = () => enterAction.Name + (enterAction.BaseSeconds != null ? $" (~{enterAction.BaseSeconds.Value}s)" : ""),
                    Image = enterAction.ActionChoice == ActionChoice.Drive ? skillImage.CombineWith(ImageBank.ActionChoices[enterAction.ActionChoice]) : skillImage.CombineWith(GfxConstants.PortalEnterImages[portal.Direction])
                };
            }
            var doorAction = _actionService.GetDoorAction(portal, person);
            // Door actions are shown only for main doors, regular doors and vault doors; for other
            // door types, such as an opening or a car, any door action is ignored.
            if (doorAction != null && new[] { DoorType.MainDoor, DoorType.Door, DoorType.VaultDoor }.Contains(portal.Door.DoorType))
            {
                var actionColor = GetActionColor(doorAction.ActiveSkillRating);
                var skillImage = CreateEllipse60x60(actionColor);
                yield return new GfxAction
                {
                    ActionLocation = GfxConstants.PortalActionLocationIsEnter[false][portal.Direction],
                    ClickAction = doorAction,
                    TooltipInfo = () => doorAction.Name + (doorAction.BaseSeconds != null ? $" (~{doorAction.BaseSeconds.Value}s)" : ""),
                    Image = skillImage.CombineWith(ImageBank.ActionChoices[doorAction.ActionChoice])
                };
            }
        }
        #endregion

        #region Box status
        private static BoxStatus? GetBoxStatus(Person person, List<TimePeriod> busyPeriods)
        {
            // Yields Busy only when a busy period covers the current time; in all other cases,
            // including a null list, the result is null.
            return busyPeriods?.Any(x => x.Contains(person.JobStatus.CurrentTime)) == true ? BoxStatus.Busy : new BoxStatus?();
        }
        #endregion

        #region Utils
        private static Image CreateTransparentImage(System.Drawing.Size size)
        {
            // A blank 24-bit canvas that MakeTransparent turns clear, used as the base for action
            // discs.
            var transparentImage = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            transparentImage.MakeTransparent();
            return transparentImage;
        }

        private static WallType GetWallType(Room room, Direction direction)
        {
            // Only the first portal facing a direction decides that wall.
            var portal = room.Portals.FirstOrDefault(x => x.Direction == direction);
            // A car door draws like having no portal on that side: an outdoor edge for outside
            // rooms and a blocking wall indoors.
            if (portal is null || portal.Door.DoorType == DoorType.Car)
            {
                return room.IsOutside ? WallType.Outside : WallType.Blocking;
            }
            if (portal.Door.DoorType == DoorType.Opening)
            {
                return WallType.Opening;
            }
            return WallType.Door;
        }
        #endregion
    }
}
