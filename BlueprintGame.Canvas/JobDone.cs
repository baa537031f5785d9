/*
 * Builds the screens shown when a job ends, one for each outcome: caught on camera, caught by
 * police, too little loot, success, and the final debt-paid screen. Each screen wraps a fixed
 * story text and an optional picture in BaseCanvas.BaseFrame. Each also passes GetNavigationBar an
 * EndJobResult, so the navigation can act on how the job ended. Only the success and finished
 * screens also pass the character's level and money to the frame.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using System.Drawing;
using System.Linq;
using StringExtensions = Core.Common.StringExtensions;

namespace BlueprintGame.Canvas
{
	public static partial class GameCanvas
	{
		public static partial class JobDone
		{
			public static MapRoot GetJobCaughtByCameraScreen(PostJobService postJobService)
			{
				var picture = new MapImage(new Point(600, 80), Resources.cctv512x512);
				// The 500-pixel text column at x = 50 sits to the left of the picture at x = 600,
				// so the two do not overlap.
				var lblDetails = new MapLabel(new Size(500, 800), new Point(50, 80), StringConstants.JobDoneCaughtByCamera, FontStandard.Buxton20_Italic);
				return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(postJobService, EndJobResult.CaughtByCamera), "Caught on camera!", new MapElement[] { picture, lblDetails });
			}

			public static MapRoot GetJobCaughtScreen(PostJobService postJobService)
			{
				var image = new MapImage(new Point(10, 10), Resources.Handcuffed500x333);
				// The handcuff image is inset 10 pixels inside a dark blue 520x353 backing, which
				// gives it a 10-pixel border on every side.
				var picture = new MapRectangle(new Size(520, 353), new Point(600, 80), Color.DarkBlue, RectangleStyle.Fill).Subs(new MapElement[] { image });
				var lblDetails = new MapLabel(new Size(500, 800), new Point(50, 80), StringConstants.JobDoneCaught, FontStandard.Buxton20_Italic);
				return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(postJobService, EndJobResult.CaughtByPolice), "Caught by the police!", new MapElement[] { lblDetails, picture });
			}

			public static MapRoot GetJobDoneNotEnoughScreen(PostJobService postJobService)
			{
				var lblDetails = new MapLabel(new Size(500, 800), new Point(50, 80), StringConstants.JobDoneNotEnough, FontStandard.Buxton20_Italic);
				// This screen's navigation uses the NotEnoughLoot result, the same as the finished screen.
				return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(postJobService, EndJobResult.NotEnoughLoot), "Job done, but is it enough?", new MapElement[] { lblDetails });
			}

			public static MapRoot GetJobDoneScreen(PostJobService postJobService)
			{
				// SelectMany flattens every crew member's valuables into one array. Summing Value
				// gives the loot total, which is 0 when the crew carried nothing.
				var valuablesGrabbed = postJobService.WorldData.ActiveJob.Crew.SelectMany(x => x.Valuables).ToArray();
				// On this screen the text moves to the right at x = 750, leaving the left side for
				// the loot frame.
				var lblDetails = new MapLabel(new Size(500, 800), new Point(750, 80), StringConstants.JobDoneSuccess, FontStandard.Buxton20_Italic);
				var lootFrame = GetLootFrame(postJobService, new Point(50, 80));
				var lootValue = new MapLabel(new Size(600, 50), new Point(700, 800), "Total value of Loot: " + StringExtensions.ToCurrency(valuablesGrabbed.Sum(x => x.Value)), FontStandard.Buxton14);
				// Level and money are passed so the frame can show the character's standing after
				// a successful job.
				return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(postJobService, EndJobResult.Success), "Job well done!", new MapElement[] { lblDetails, lootFrame, lootValue },
					postJobService.WorldData.Character.Level, postJobService.WorldData.Character.Money);
			}

			public static MapRoot GetJobDoneFinished(PostJobService postJobService)
			{
				// With no picture on this screen, the label widens to 1000 pixels and starts at x
				// = 150.
				var customText = new MapLabel(new Size(1000, 800), new Point(150, 80), StringConstants.JobDoneFinished, FontStandard.Buxton20_Italic);
				return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(postJobService, EndJobResult.NotEnoughLoot), "You pay off you dad's debts!", new MapLabel[] { customText },
					postJobService.WorldData.Character.Level, postJobService.WorldData.Character.Money);
			}
		}
	}
}
