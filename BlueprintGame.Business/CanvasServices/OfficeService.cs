/*
 * Runs the office screen, where a job is planned for the building held in the active job. Buying
 * info goes through GetNextInfoCost, which quotes the lowest-level unknown entry of a type, and
 * BuyInfo, which reveals one group at that price and charges the character. Security, Valuebles
 * and Obstecles are one-line entry points to BuyInfo. Floor and page selection change only the
 * active job. DoJob builds the crew, places every member on the first floor and switches to the
 * job screen. Every method works on the game controller's shared WorldData, and most methods that
 * change state end by redrawing the canvas.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;
using System;
using System.Linq;
using System.Drawing;
using Core.Common;

namespace BlueprintGame.Business.CanvasServices
{
    /// <summary>
    /// Service class for managing office logic.
    /// </summary>
    public class OfficeService
    {
        private readonly IGameController _gameController;
        /// <summary>
        /// Each OfficeService creates its own sketcher and room service instead of receiving them
        /// from the controller.
        /// </summary>
        private readonly BuildingSketcher _buildingSketcher=new BuildingSketcher();
        private readonly RoomService _roomService=new RoomService();
        public OfficeService(IGameController gameController)
        {
            _gameController = gameController;
        }

        /// <summary>
        /// Gets the world data.
        /// </summary>
        /// <value>
        /// The world data.
        /// </value>
        public WorldData WorldData => _gameController.WorldData;

        /// <summary>
        /// Buys the info.
        /// </summary>
        /// <param name="jobInfoType">Type of the job information.</param>
        public void BuyInfo(JobInfoType jobInfoType)
        {
            // A null cost means no unknown entry of this type is left, so the call ends without
            // charging the character or redrawing.
            var cost = GetNextInfoCost(jobInfoType);
            if (cost==null)
                return;

            // Reveals the first (InfoLevel, PencilColor) group among the unknown entries of this
            // type at the quoted price. For example, two unknown level-1 entries with different
            // pencil colours at the same price are bought one colour per call. The filter always
            // matches the entry GetNextInfoCost found, so First always has a group to take.
            _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos
                .Where(x => x.JobInfoType == jobInfoType && !x.IsKnown && x.InfoCost == cost)
                .OrderBy(x => x.InfoLevel).ThenBy(x => x.PencilColor)
                .GroupBy(x => (x.InfoLevel, x.PencilColor)).First()
                .ForEach(x => x.IsKnown=true);
            // The price is charged once per call, however many entries the group reveals.
            _gameController.WorldData.Character.Money -= cost.Value;
            _gameController.ReinitializeCanvas();
        }
        /// <summary>
        /// Deducts the price of the lowest-level entry of one type, whether or not that entry is
        /// known, without revealing it or redrawing. "S" selects security, "V" selects valuables,
        /// and any other string selects obstacles. If the chosen type has no entries, indexing [0]
        /// throws IndexOutOfRangeException.
        /// </summary>
        public  void distractmoney(string svo)
        {
            var sortedJobInfo = _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos.OrderBy(x => x.JobInfoType)
                .ThenBy(x => x.InfoLevel).ToArray();
            var valueBlesjobinfo = sortedJobInfo.Where(x => x.JobInfoType == JobInfoType.Valuables).ToArray();
            var obstalesJobinfo = sortedJobInfo.Where(x => x.JobInfoType == JobInfoType.Obstacles).ToArray();
            var security = sortedJobInfo.Where(x => x.JobInfoType == JobInfoType.Security).ToArray();
            int cost;
            if (svo == "S") { cost = security[0].InfoCost; }
            else if (svo == "V")
            { cost = valueBlesjobinfo[0].InfoCost; }
            else
            { cost = obstalesJobinfo[0].InfoCost; }
            _gameController.WorldData.Character.Money = _gameController.WorldData.Character.Money - cost;
        }


        /// <summary>
        /// Do the job.
        /// </summary>
        public void DoJob()
        {
            if (WorldData.ActiveJob.CurrentBuilding == null)
                return;
            // The character is put ahead of the hired members. Each call prepends the character
            // again.
            _gameController.WorldData.ActiveJob.Crew = new[] { _gameController.WorldData.Character }.Concat(_gameController.WorldData.ActiveJob.Crew).ToList();
            _gameController.WorldData.CurrentPerson= _gameController.WorldData.Character;
            // Every member starts on the first floor, in the room RoomService reports as the
            // origin. First throws if the building has no floors.
            _gameController.WorldData.ActiveJob.Crew.ForEach(x => x.JobStatus = new JobStatus
            { CurrentFloor = WorldData.ActiveJob.CurrentBuilding.Floors.First(), CurrentRoom = _roomService.GetOriginRoom(WorldData.ActiveJob.CurrentBuilding) });
            _roomService.AdjustPoliceLimit(_gameController.WorldData.ActiveJob);
            _gameController.CurrentScreen = ScreenCanvas.Job;
            _gameController.ReinitializeCanvas();
        }
        public void ExitToMenu()//exit to main menu
        {
            _gameController.ReturnToMainMenu();
        }
        public string GetBuildingDescription()
        {
            // The Building page returns the plain description. Each other page lists the known
            // entries of the matching type, one per line in ascending InfoLevel, and returns an
            // empty string while none are known.
            switch (_gameController.WorldData.ActiveJob.ActiveInfoPage)
            {
                case InfoPage.Building:
                    return _gameController.WorldData.ActiveJob.CurrentBuilding.Description;
                case InfoPage.Valuables:
                    return String.Join(Environment.NewLine, _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos.Where(x=>x.JobInfoType==JobInfoType.Valuables)
                        .OrderBy(x => x.InfoLevel).Where(x => x.IsKnown).Select(x => x.Info));
                case InfoPage.Security:
                    return String.Join(Environment.NewLine, _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos.Where(x => x.JobInfoType == JobInfoType.Security)
                        .OrderBy(x => x.InfoLevel).Where(x => x.IsKnown).Select(x => x.Info));
                case InfoPage.Obstacles:
                    return String.Join(Environment.NewLine, _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos.Where(x => x.JobInfoType == JobInfoType.Obstacles)
                        .OrderBy(x => x.InfoLevel).Where(x => x.IsKnown).Select(x => x.Info));
                default:
                    throw new ArgumentOutOfRangeException("infoPage", _gameController.WorldData.ActiveJob.ActiveInfoPage, null);
            }

        }
        public Image GetCurrentSketch()
        {
            // With no building, the null-conditional passes a null floor to the sketcher. The
            // sketch size is fixed at 474 by 425.
            return _buildingSketcher.CreateSketch(WorldData.ActiveJob.CurrentBuilding?.ActiveFloor, 
                null, new Size(474, 425));
        }
        public int? GetNextInfoCost(JobInfoType jobInfoType)
        {
            // Sorting by type and level before filtering makes FirstOrDefault return the
            // lowest-level unknown entry of the type. For example, if levels 1 and 2 are known and
            // level 3 costs 200, the result is 200. The result is null when nothing of the type
            // remains unknown.
            return _gameController.WorldData.ActiveJob.CurrentBuilding.JobInfos.ToArray()//Sort
                .OrderBy(x => x.JobInfoType)
                .ThenBy(x => x.InfoLevel)

                .Where(x =>x.JobInfoType==jobInfoType)
                .FirstOrDefault(x => !x.IsKnown)?.InfoCost;
        }
        public void getValuesNotes()
        {
            // Sets ActiveInfoPage, the property GetBuildingDescription switches on, not
            // SelectedInfoPage.
            _gameController.WorldData.ActiveJob.ActiveInfoPage = InfoPage.Valuables;
            _gameController.ReinitializeCanvas();
        }
        public void Hirecrew(Player player)
        {
            _gameController.WorldData.CurrentPerson = player;
            _gameController.CurrentScreen = ScreenCanvas.Hiredcrew;
            _gameController.ReinitializeCanvas();
        }
        public void Obstecles()
        {
            BuyInfo(JobInfoType.Obstacles);
        }
        public void OpenCharacterSheet(Player player)
        {
            _gameController.WorldData.CurrentPerson = player;
            _gameController.CurrentScreen = ScreenCanvas.CharacterSheet;
            _gameController.ReinitializeCanvas();
        }
        public void OpenWorldMap()
        {
            _gameController.CurrentScreen = ScreenCanvas.Map;
            _gameController.ReinitializeCanvas();
        }
        public void SaveGame()
        {
            // The office is recorded as the screen to return to. The screenshot is taken while the
            // office is still the current screen, before the switch to the saved-games screen.
            _gameController.WorldData.LastScreen = ScreenCanvas.Office;
            _gameController.TakeScreenShot();
            _gameController.CurrentScreen = ScreenCanvas.SavedGames;
            _gameController.ReinitializeCanvas();
        }
        public void Security()
        {
            BuyInfo(JobInfoType.Security);
        }

        /// <summary>
        /// Selects the floor.
        /// </summary>
        /// <param name="floor">The floor.</param>
        public void SelectFloor(int floor)
        {
            // Floors is indexed directly, so an out-of-range number throws. Choosing the floor
            // that is already active returns without a redraw.
            var selectedFloor = WorldData.ActiveJob.CurrentBuilding.Floors[floor];
            if (selectedFloor == WorldData.ActiveJob.CurrentBuilding.ActiveFloor) return;
            WorldData.ActiveJob.CurrentBuilding.ActiveFloor = selectedFloor;
            _gameController.ReinitializeCanvas();
        }

        public void SelectInfoPage(FolderInfoPage infoPage)
        {
            // SelectedInfoPage is separate from ActiveInfoPage. Choosing the page already selected
            // skips the redraw.
            if (WorldData.ActiveJob.SelectedInfoPage == infoPage) return;
            WorldData.ActiveJob.SelectedInfoPage = infoPage;
            _gameController.ReinitializeCanvas();
        }
        public void Valuebles()
        {
            BuyInfo(JobInfoType.Valuables);
        }
    }
}
