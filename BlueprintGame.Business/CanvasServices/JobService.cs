/*
 * Runs the in-job screen: it builds the clickable floor map, crew portraits, timer and sketch for
 * the active crew member, and it settles what each clicked action does. A map action adds its
 * seconds to that person's clock. It then checks cameras and alarms, logs the result, recomputes
 * the police gauge and redraws. All state lives in the controller's WorldData, and
 * WorldData.CurrentPerson decides whose clock drives the timer, police status and sketch. Methods
 * that change state end with ReinitializeCanvas so the screen is rebuilt from that data.
 * TryDriveAway picks the end screen in a fixed order: police, then camera, then valuables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Business.CanvasServices
{
    public class JobService
    {
        /// <summary>
        /// Source of WorldData and of screen changes; each state-changing method here ends by
        /// asking it to rebuild the canvas.
        /// </summary>
        private readonly IGameController _gameController;
        private readonly BuildingSketcher _buildingSketcher = new BuildingSketcher();
        private readonly RoomBuilder _roomBuilder = new RoomBuilder();

        public JobService(IGameController gameController)
        {
            _gameController = gameController;
        }

        /// <summary>
        /// Read through the controller on every access, so a replaced WorldData is picked up
        /// without rebuilding this service.
        /// </summary>
        public WorldData WorldData => _gameController.WorldData;
        private Building CurrentBuilding => WorldData.ActiveJob.CurrentBuilding;

        public bool AlarmIsOff()
        {
            // Compares against the current person's clock only. When CheckAlarms leaves
            // DelayedAlarm null, the lifted comparison yields false.
            return WorldData.ActiveJob.DelayedAlarm <= WorldData.CurrentPerson.JobStatus.CurrentTime;
        }

        public bool EveryoneAreInTheCar()
        {
            // All returns true for an empty crew.
            return WorldData.ActiveJob.Crew.All(x => x.JobStatus.InGetawayCar);
        }

        public void ExitToMenu()
        {
            _gameController.ReturnToMainMenu();
        }

        public MapImage GetBuildingFloor(Point offset)
        {
            var canvas = _roomBuilder.CreateCanvas(WorldData.CurrentPerson);
            // The canvas is built for the current person and then turned into clickable map
            // elements whose clicks are charged to that same person.
            return GetCanvasMap(canvas, WorldData.CurrentPerson, offset);
        }

        public Image GetBuildingImage()
        {
            return GfxConstants.BuildingImages[WorldData.ActiveJob.CurrentBuilding.BuildingType].ResizeImage(new Size(234, 205));
        }

        public Image GetCurrentSketch()
        {
            var mapSize = new Size(234, 210);
            var currentFloor = WorldData.CurrentPerson?.JobStatus?.CurrentFloor;
            // Shows the room of every crew member at the current person's time, scaled to a fixed
            // 234x210.
            return _buildingSketcher.CreateSketchUnscaled(currentFloor, GetPersonsInRooms()).ResizeImage(mapSize);
        }

        /// <summary>
        /// Clicking the portrait's border makes that person active. The current person gets a
        /// bordered frame and a bold time label, and the label shows the person's own clock.
        /// </summary>
        public MapElement GetPortraitElement(Point offset, Person person, Color avatarColor)
        {
            var element = new MapRectangle(new Size(120, 190), offset.Add(new Point(-10, -10)), Color.Aqua, RectangleStyle.None);
            var isCurrentPerson = WorldData.CurrentPerson == person;
            var borderStyle = RectangleStyle.None;
            if (isCurrentPerson)
            {
                borderStyle = RectangleStyle.Border;
            }

            var border = new MapRectangle(new Size(120, 170), new Point(0, 0), Color.Black, borderStyle,
                () => SetPersonAsActive(person));
            // The drive overlay is placed at (60,120) inside the 100x150 portrait, so it sits in
            // the lower right corner.
            var driveOverlay = person.JobStatus.InGetawayCar ? Resources.drive_overlay30x30 : null;
            var smallerPortrait = person.PortraitReal.ResizeImage(new Size(100, 150))
                .CombineWith(driveOverlay, new Point(60, 120));
            var portrait = new MapImage(new Point(10, 10), smallerPortrait);
            var avatar = new MapEllipse(new Size(100, 150), new Point(10, 10), avatarColor);
            var label = new MapLabel(new Size(120, 20), new Point(0, 170),
                person.JobStatus.CurrentTime.ToString(@"mm\:ss"),
                isCurrentPerson ? FontStandard.Buxton17_BoldCenter : FontStandard.Buxton14_Center);
            return element
                .Subs(
                    border
                        .Subs(
                            avatar,
                            portrait),
                    label);
        }

        public string GetTimerText()
        {
            // The mm format is the minutes component only, so 65 minutes shows as 05:00.
            return WorldData.CurrentPerson.JobStatus.CurrentTime.ToString(@"mm\:ss");
        }

        public void MinimapPressed()
        {
            // Storing a sketch in ActiveJob.CurrentSketch opens the popup; PopupMapPressed clears
            // it again, and both redraw.
            ShowMapPopup(true);
            _gameController.ReinitializeCanvas();
        }

        public void PopupMapPressed()
        {
            ShowMapPopup(false);
            _gameController.ReinitializeCanvas();
        }

        public void SaveGame()
        {
            // Records Job as the last screen before switching to the saved games screen.
            _gameController.WorldData.LastScreen = ScreenCanvas.Job;
            _gameController.CurrentScreen = ScreenCanvas.SavedGames;
            _gameController.ReinitializeCanvas();
        }

        public void SetPersonAsActive(Person person)
        {
            // Changing the active person changes whose clock drives the timer, sketch and police
            // gauge, so the gauge is recomputed before redrawing.
            WorldData.CurrentPerson = person;
            GetPoliceStatus();
            _gameController.ReinitializeCanvas();
        }

        public void TryDriveAway()
        {
            // The slowest crew member's clock in seconds decides the police outcome.
            var maxTimeUsed = WorldData.ActiveJob.Crew
                .Max(x => x.JobStatus.CurrentTime.TotalSeconds);
            var criticalLimit = CurrentBuilding.PoliceTimeLimit?.CriticalLimit;
            // criticalLimit is nullable. If PoliceTimeLimit is null the lifted comparison is
            // false, and the police check is skipped.
            if (maxTimeUsed > criticalLimit)
            {
                StartPoliceSiren();
                // Only the crew member with the highest Drive is considered. Ties keep the
                // earlier crew member, because OrderByDescending is stable.
                var playerAndSkill = WorldData.ActiveJob.Crew
                    .Select(x => new
                    {
                        x,
                        level = ActionService.GetPlayerSkillLevel(x, Skill.Drive)
                    }).OrderByDescending(x => x.level)
                    .First();
                var bestDriveLevel = playerAndSkill.level;
                var message = playerAndSkill.x.Name + " is trying to drive away from the police, pressing the pedal to the metal!";
                // The message box blocks until OK is pressed, and only then is the escape outcome
                // computed.
                System.Windows.Forms.MessageBox.Show(message, "The police has arrived!", System.Windows.Forms.MessageBoxButtons.OK);

                // Worked example: critical 300, arrival 400 and the slowest member at 350 give 50
                // / 100 * 100 = 50. The job is lost only if 50 exceeds the highest Drive level
                // in the crew.
                var arrivalTimeExtension = CurrentBuilding.PoliceTimeLimit?.ArrivalLimit - criticalLimit;
                var startExceedingLimit = maxTimeUsed - criticalLimit;
                // When ArrivalLimit equals CriticalLimit this double division gives positive
                // infinity. That exceeds any Drive level, so the crew is caught.
                var percentageExceeded = startExceedingLimit / arrivalTimeExtension * 100;
                if (percentageExceeded > bestDriveLevel)
                {
                    // game lost
                    _gameController.CurrentScreen = ScreenCanvas.JobCaught;
                    _gameController.ReinitializeCanvas();
                    // If the best driver's level is high enough, execution falls through to the
                    // camera and valuables checks.
                    return;
                }
            }

            var allRooms = WorldData.ActiveJob.CurrentBuilding.Floors.SelectMany(x => x.Rooms);
            var allActions = allRooms.SelectMany(x => x.Containers);
            // Only the first VideoBox found in any room counts. A camera sighting is
            // forgiven only while that monitor is Broken.
            var computerScreenAction =
                allActions.FirstOrDefault(x => x.ContainerType == ContainerType.VideoBox);
            // With no VideoBox anywhere the result is false, so any camera sighting ends the job
            // as caught.
            var monitorBeingChecked = computerScreenAction?.ActionStatus == ActionStatus.Broken;
            if (WorldData.ActiveJob.SeenByCamera && !monitorBeingChecked)
            {
                _gameController.CurrentScreen = ScreenCanvas.JobCaughtByCamera;
                _gameController.ReinitializeCanvas();
            }
            else
            {
                var totalValue = WorldData.ActiveJob.Crew.SelectMany(x => x.Valuables).Sum(x => x.Value);
                var currentBuildingLevel = WorldData.ActiveJob.CurrentBuilding.Level;
                // The cost is indexed by building level. Example: valuables worth 500 against a
                // cost of 400 give JobDone, and 399 gives JobDoneNotEnough.
                var enoughValuables = totalValue >= GameConstants.NextBlueprintCosts[currentBuildingLevel];
                _gameController.CurrentScreen = enoughValuables
                    ? ScreenCanvas.JobDone
                    : ScreenCanvas.JobDoneNotEnough;
                _gameController.ReinitializeCanvas();
            }
        }

        /// <summary>
        /// Recomputed after every action, overwriting DelayedAlarm. The police limits it lowers are
        /// written into the building, so they stay lowered for the rest of the job.
        /// </summary>
        private void CheckAlarms(TimeSpan currentTime)
        {
            // OfType drops containers without an alarm, leaving only the groups currently set on
            // container alarms.
            var activeAlarmGroups = CurrentBuilding.Floors
                .SelectMany(x => x.Rooms)
                .SelectMany(x => x.Containers)
                .Select(x => x.Alarm?.AlarmGroup)
                .OfType<AlarmGroup>()
                .ToArray();
            // Min over nullable values returns null when no alarmed container or door belongs to
            // an active group. That null means "no pending alarm" for both AlarmIsOff and the early
            // return below.
            WorldData.ActiveJob.DelayedAlarm = CurrentBuilding.Floors
                .SelectMany(x => x.Rooms)
                .SelectMany(x => x.Containers).Select(x => x.Alarmed)
                .Concat(CurrentBuilding.Floors.SelectMany(x => x.Doors).Select(x => x.AlarmGroup))
                .Where(x => x?.AlarmStart != null && activeAlarmGroups.Contains(x.AlarmGroup))
                .Min(x => x.AlarmStart);

            // Nothing changes until the current time is strictly past the earliest alarm start.
            if (WorldData.ActiveJob.DelayedAlarm == null || currentTime <= WorldData.ActiveJob.DelayedAlarm)
                return;

            // Math.Min means the limits can only shrink. Example: an alarm at 120 s with warning
            // 200 and critical 300 sets both to 120, so a time of 130 lands in the
            // critical-to-arrival band of GetPoliceStatus.
            CurrentBuilding.PoliceTimeLimit.WarningLimit = Math.Min((int) WorldData.ActiveJob.DelayedAlarm.Value.TotalSeconds,
                CurrentBuilding.PoliceTimeLimit.WarningLimit);
            CurrentBuilding.PoliceTimeLimit.CriticalLimit = Math.Min((int)WorldData.ActiveJob.DelayedAlarm.Value.TotalSeconds,
                CurrentBuilding.PoliceTimeLimit.CriticalLimit);
        }

        private void CheckCamera(Room room)
        {
            // Judged by the room the actor is in after the action's time is added. This class only
            // ever sets SeenByCamera to true.
            if (!room.Containers.Any(x => x.ContainerType == ContainerType.VideoCamera)) return;
            WorldData.ActiveJob.SeenByCamera = true;
        }

        private MapImage GetActionMap(Person person, GfxAction action)
        {
            return new MapImage
            {
                Size = GfxConstants.ActionSize,
                Image = action.Image,
                Offset = GfxConstants.ActionOffset[action.ActionLocation],
                Action = () =>
                {
                    // Result is evaluated on each click, and its seconds are charged to the person
                    // the map was built for.
                    var seconds = action.ClickAction.Result();
                    RunAction(action.ClickAction.ResultText, person, seconds);
                },
                Tooltip = action.TooltipInfo()
            };
        }

        private MapImage GetCanvasMap(GfxCanvas canvas, Person person, Point offset)
        {
            // Containers are added before portals as children of the scaled room image, and each
            // carries its own action icons.
            var gfxRoom = new MapImage(offset, canvas.Image)
            {
                Scale = 1.4f
            };
            gfxRoom.MapElements.AddRange(
                canvas.GfxContainers.Select(c => GetContainerMap(person, c))
            );
            gfxRoom.MapElements.AddRange(
                canvas.GfxPortals.Select(p => GetPortalMap(person, p)));
            return gfxRoom;
        }

        private MapImage GetContainerMap(Person person, GfxContainer container)
        {
            // Position comes from a lookup keyed by the container's location, so each location
            // maps to a fixed slot.
            var gfxContainer = new MapImage
            {
                Size = GfxConstants.BoxSize,
                Image = container.Image,
                Offset = GfxConstants.ContainerOffset[container.ContainerLocation],
            };
            gfxContainer.MapElements.AddRange(
                container.Actions.Select(a => GetActionMap(person, a))
            );
            return gfxContainer;
        }

        /// <summary>
        /// Only updates the gauge data, or switches to JobCaught once arrival is reached. It does
        /// not redraw itself; both callers call ReinitializeCanvas right after.
        /// </summary>
        private void GetPoliceStatus()
        {
            var currentBuilding = WorldData.ActiveJob.CurrentBuilding;
            var currentPerson = WorldData.CurrentPerson;
            var warningLimit = currentBuilding.PoliceTimeLimit.WarningLimit;
            var criticalLimit = currentBuilding.PoliceTimeLimit.CriticalLimit;
            var arrivalLimit = currentBuilding.PoliceTimeLimit.ArrivalLimit;
            var currentTime = currentPerson.JobStatus.CurrentTime.TotalSeconds;
            // PoliceLevel falls in three linear bands: 186 to 108, then 108 to 34, then 34 to 0.
            // Example: warning limit 200 at time 100 gives 186 - (int)(78 * 0.5) = 147. A band is
            // only entered when its upper limit is above the time, so its own divisor is never
            // zero when limits are ordered warning <= critical <= arrival.
            if (currentTime < warningLimit)
            {
                // Time before warning limit
                var percentageUsed = (float) currentTime / warningLimit;
                WorldData.ActiveJob.GraphicsStatus.PoliceLevel = 186 - (int) (78 * percentageUsed);
                WorldData.ActiveJob.GraphicsStatus.SirenImage = Resources.police_inactive35x31;
                WorldData.ActiveJob.GraphicsStatus.AlarmColor =
                    ColorExtensions.ProgressToNewColor(Color.Green, Color.Orange, percentageUsed);
            }
            else if (currentTime < criticalLimit)
            {
                // Time between warning and critical limits
                var percentageUsed =
                    ((float) currentTime - warningLimit) / (criticalLimit - warningLimit);
                WorldData.ActiveJob.GraphicsStatus.PoliceLevel = 108 - (int) (74 * percentageUsed);
                WorldData.ActiveJob.GraphicsStatus.SirenImage = Resources.police_inactive35x31;
                WorldData.ActiveJob.GraphicsStatus.AlarmColor =
                    ColorExtensions.ProgressToNewColor(Color.Orange, Color.OrangeRed, percentageUsed);
            }
            else if (currentTime < arrivalLimit)
            {
                // Time between critical and arrival limits
                var percentageUsed =
                    ((float) currentTime - criticalLimit) / (arrivalLimit - criticalLimit);
                // Example: critical 300, arrival 400 and time 350 give 34 - (int)(34 * 0.5) = 17.
                WorldData.ActiveJob.GraphicsStatus.PoliceLevel = 34 - (int) (34 * (percentageUsed));
                WorldData.ActiveJob.GraphicsStatus.SirenImage = Resources.police35x31;
                WorldData.ActiveJob.GraphicsStatus.AlarmColor =
                    ColorExtensions.ProgressToNewColor(Color.OrangeRed, Color.Firebrick, percentageUsed);
            }
            else
            {
                // Reached at or after the arrival limit. The screen switch takes effect on the
                // caller's redraw.
                StartPoliceSiren();
                _gameController.CurrentScreen = ScreenCanvas.JobCaught;
            }
        }

        private MapImage GetPortalMap(Person person, GfxPortal portal)
        {
            // Laid out the same way as containers, but positioned by the portal's direction.
            var result = new MapImage
            {
                Size = GfxConstants.BoxSize,
                Image = portal.Image,
                Offset = GfxConstants.PortalOffset[portal.Direction],
            };
            result.MapElements.AddRange(portal.Actions.Select(a => GetActionMap(person, a)));
            return result;
        }

        private void RunAction(string resultText, Person person,int seconds)
        {
            // The clock is advanced first, so the camera and alarm checks below see the time after
            // the action.
            person.JobStatus.CurrentTime += new TimeSpan(0, 0, seconds);
            CheckCamera(person.JobStatus.CurrentRoom);
            CheckAlarms(person.JobStatus.CurrentTime);
            // The stamp comes from GetTimerText, which reads the current person's clock. It
            // matches the actor when the actor is the active person, as on maps built by
            // GetBuildingFloor.
            WorldData.ActiveJob.ActionLog += GetTimerText() + " - " + person.Name + ": " + resultText + Environment.NewLine;
            // Runs after CheckAlarms so limits lowered by a triggered alarm already count toward
            // the gauge.
            GetPoliceStatus();
            _gameController.ReinitializeCanvas();
        }

        private void ShowMapPopup(bool showMap)
        {
            if (!showMap)
            {
                WorldData.ActiveJob.CurrentSketch = null;
            }
            else
            {
                var currentFloor = WorldData.CurrentPerson?.JobStatus?.CurrentFloor;
                WorldData.ActiveJob.CurrentSketch = _buildingSketcher.CreateSketchUnscaled(currentFloor, GetPersonsInRooms());
            }
        }

        /// <summary>
        /// Returns one room per crew member, in crew order, all taken at the current person's time.
        /// </summary>
        private Room[] GetPersonsInRooms()
        {
            var currentTime = WorldData.CurrentPerson.JobStatus.CurrentTime;
            return WorldData.ActiveJob.Crew
                .Select(c => RoomAtCurrentTime(c, currentTime)).ToArray();
        }

        private static Room RoomAtCurrentTime(Person person, TimeSpan currentTime)
        {
            // Takes the first entry in enumeration order whose key is later than the time, else
            // CurrentRoom. Example: entries 60→A and 120→B at time 90 return B; at 150 they return
            // CurrentRoom.
            return person.JobStatus.RoomTransitions
                .Select(x => new {Key = x.Key, Value = x.Value})
                .FirstOrDefault(x => x.Key > currentTime)?.Value ?? person.JobStatus.CurrentRoom;
        }

        private void StartPoliceSiren()
        {
            // Called both when the drive-away check passes the critical limit and when the gauge
            // reaches arrival.
            _gameController.PlaySiren();
        }

    }
}
