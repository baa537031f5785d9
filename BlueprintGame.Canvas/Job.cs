/*
 * Assembles the in-job screen as a tree of map elements inside BaseCanvas.BaseFrame. The tree
 * holds the building floor and image, a minimap, the action log, crew portraits, a police meter
 * and a panel for the selected person. Every piece reads jobService.WorldData at build time, so
 * the screen shows the state of the moment it was built. Clicks return to the service through
 * JobService methods passed as delegates, such as MinimapPressed, PopupMapPressed and
 * TryDriveAway.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IImage = System.Drawing.Image;

namespace BlueprintGame.Canvas
{
	public static partial class GameCanvas
	{
		public static class Job
		{
			public static MapRoot GetJobScreen(JobService jobService)
			{
				var subs = new MapElement[]
				{
					jobService.GetBuildingFloor(new Point(140, 50)),
					new MapImage(new Point(1060, 10), jobService.GetBuildingImage()),
					GetMinimap(jobService, new Point(1060, 220)),
					GetLog(jobService, new Point(1060, 470)),
					GetPortraits(jobService, new Point(10, 10)),
					GetPoliceStatus(jobService, new Point(930, 620)),
					GetCharacter(jobService, new Point(140, 630)),
					GetMapPopup(jobService),
				};
				// The frame title is the current building's name, and the navigation buttons go to
				// BaseFrame separately from the content.
				return BaseCanvas.BaseFrame(Resources.background_hq, NavigationButtons(jobService), jobService.WorldData.ActiveJob.CurrentBuilding.Name, subs);
			}

			private static MapElement GetCharacter(JobService jobService, Point offset)
			{
				var person = jobService.WorldData.CurrentPerson;
				var label = new MapLabel(new Size(340, 30), new Point(10, 5), person.Name, FontStandard.Buxton14, null);
				// The panel splits into skills on the left, items in the middle and loot on the
				// right, all placed relative to the panel's own offset.
				var skills = new MapRectangle(new Size(180, 220), new Point(10, 40), Color.AliceBlue, RectangleStyle.FillBorder).Subs(GetJobSkills(person));
				var items = new MapRectangle(new Size(150, 220), new Point(200, 40), Color.AliceBlue, RectangleStyle.FillBorder).Subs(GetJobItems(person));
				var loot = new MapRectangle(new Size(390, 260), new Point(360, 5), Color.AliceBlue, RectangleStyle.FillBorder).Subs(GetValuables(person));
				return new MapRectangle(new Size(760, 270), offset, Color.AliceBlue, RectangleStyle.FilledGradient).Subs(new MapElement[] { label, skills, items, loot });
			}

			/// <summary>
			/// Shows at most six items in cells 65 pixels apart, filled column by column with three
			/// rows each. Index i goes to column i / 3 and row i % 3, so item 4 lands at (65, 65).
			/// </summary>
			private static MapElement[] GetJobItems(Person currentPerson) => currentPerson.OwnedItems.Take(6).Select((item, i) => new MapImage(new Point(i / 3 * 65, i % 3 * 65), item.ItemImage)).Cast<MapElement>().ToArray();

			private static MapElement[] GetJobSkills(Person currentPerson)
			{
				return currentPerson.Skills.Select(s =>
				{
					// A plus sign marks a skill that at least one owned item targets.
					var hasItem = currentPerson.OwnedItems.Any(x => x.Skill == s.Key) ? "+" : "";
					var lblName = new MapLabel(new Size(100, 25), new Point(5, 5), StringConstants.Skillabr[s.Key], FontStandard.Buxton11);
					var lblValue = new MapLabel(new Size(40, 25), new Point(92, 5), $"{s.Value}%", FontStandard.Buxton11);
					var lblWeapon = new MapLabel(new Size(25, 25), new Point(132, 5), hasItem, FontStandard.Hamillton20, ControlPaint.Dark(Color.DarkGreen));
					// The row's y comes from the skill's enum value rather than its position in
					// Skills, so each skill keeps a fixed slot. A key with value 2 sits at y = 15
					// + 54 = 69.
					var skillRow = new MapRectangle(new Size(170, 30), new Point(10, 15 + (int)s.Key * 27), Color.WhiteSmoke, RectangleStyle.FillBorder).Subs(new MapElement[] { lblName, lblValue, lblWeapon });
					skillRow.Tooltip = StringConstants.SkillDescriptions[s.Key];
					return skillRow;
				}).ToArray();
			}

			private static MapElement GetLog(JobService jobService, Point offset)
			{
				return new MapRectangle(new Size(230, 460), offset, Color.Azure, RectangleStyle.FilledGradient).Subs(new MapElement[]
				{
					new MapLabel(new Size(200, 400), new Point(0, 0), jobService.WorldData.ActiveJob.ActionLog, FontStandard.Buxton11)
				});
			}

			private static MapElement GetMapPopup(JobService jobService)
			{
				var sketch = jobService.WorldData.ActiveJob.CurrentSketch;
				// The null-conditional leaves offset null when there is no sketch. offset.Value is
				// read only on the branch where sketch is non-null.
				var offset = sketch?.Size.FindOffsetIn(new Size(1300, 900));
				// With no open sketch this yields null, leaving a null entry in the screen's subs
				// array.
				return sketch != null ? new MapImage(offset.Value, sketch, jobService.PopupMapPressed) : null;
			}

			private static MapElement GetMinimap(JobService jobService, Point offset)
			{
				// The minimap is clickable only while no sketch popup is open. The cast to Action
				// gives the conditional a type it can share with null.
				return new MapImage(offset, jobService.GetCurrentSketch(), jobService.WorldData.ActiveJob.CurrentSketch == null ? (Action)jobService.MinimapPressed : null);
			}

			private static MapElement[] NavigationButtons(JobService jobService)
			{
				var buttonSettings = new MapImage(new Point(60, 20), Resources.buttonsetting64, jobService.ExitToMenu);
				var buttonSave = new MapImage(new Point(200, 20), Resources.navigation_save64, jobService.SaveGame);
				// The leave button exists only once EveryoneAreInTheCar returns true. Otherwise
				// the third slot holds null.
				var buttonLeave = jobService.EveryoneAreInTheCar() ? new MapImage(new Point(850, 20), Resources.buttonDoJob64, jobService.TryDriveAway) : null;
				return new MapElement[] { buttonSettings, buttonSave, buttonLeave };
			}

			private static MapElement GetNavigationBar(JobService jobService)
			{
				return new MapImage(new Point(155, 960), Resources.navigationbar_1000x106_v4).Subs(NavigationButtons(jobService));
			}

			private static MapElement GetPoliceStatus(JobService jobService, Point offset)
			{
				var graphics = jobService.WorldData.ActiveJob.GraphicsStatus;
				// The coloured 14-pixel strip is placed at y = PoliceLevel inside the track image,
				// so PoliceLevel is used directly as a pixel offset.
				var policeTrack = new MapImage(new Point(20, 50), Resources.police_hotness60x200).Subs(new MapElement[] { new MapRectangle(new Size(60, 14), new Point(0, graphics.PoliceLevel), graphics.AlarmColor, RectangleStyle.Fill) });
				var policeSiren = new MapImage(new Point(32, 20), graphics.SirenImage);
				// The security icon is shown only when AlarmIsOff returns true.
				var securityIcon = jobService.AlarmIsOff() ? new MapImage(new Point(0, 0), Resources.jobinfoicon32_security) : null;
				return new MapRectangle(new Size(100, 250), offset, Color.Aquamarine, RectangleStyle.FillBorder).Subs(new MapElement[] { policeTrack, policeSiren, securityIcon });
			}

			private static MapElement GetPortraits(JobService jobService, Point offset)
			{
				var crew = jobService.WorldData.ActiveJob.Crew;
				var portraits = new MapElement[crew.Count];
				for (var i = 0; i < portraits.Length; i++)
				{
					// Portraits stack 190 pixels apart, and crew index i also picks
					// ImageBank.AvatarColors[i]. AvatarColors therefore needs at least as many
					// entries as the crew has members.
					portraits[i] = jobService.GetPortraitElement(new Point(10, 10 + i * 190), crew[i], ImageBank.AvatarColors[i]);
				}
				return new MapRectangle(new Size(120, 800), offset, Color.Azure, RectangleStyle.FillBorder).Subs(portraits);
			}

			private static MapElement GetTitle(JobService jobService, Point offset)
			{
				var canvasSize = new Size(910, 60);
				var size = new Size(500, 45);
				// FindOffsetIn positions the 500x45 label within the 910x60 strip, and Add then
				// shifts it 5 pixels down.
				var lblBuildingTitle = new MapLabel(size, size.FindOffsetIn(canvasSize).Add(new Point(0, 5)), jobService.WorldData.ActiveJob.CurrentBuilding.Name, FontStandard.Buxton14);
				return new MapRectangle(canvasSize, offset, Color.Azure, RectangleStyle.Fill).Subs(new MapElement[] { lblBuildingTitle });
			}

			private static MapElement[] GetValuables(Person currentPerson)
			{
				return currentPerson.Valuables.Take(6).Select((v, i) =>
				{
					// Valuables use 130-pixel cells filled row by row, three per row, with a
					// 1-pixel inset, which is the opposite order to the item grid. Index 5 goes to
					// (261, 131).
					var location = new Point(i % 3 * 130 + 1, i / 3 * 130 + 1);
					return new MapImage(location, ImageBank.ValuableImages[v.ValuableType]);
				}).Cast<MapElement>().ToArray();
			}
		}
	}
}
