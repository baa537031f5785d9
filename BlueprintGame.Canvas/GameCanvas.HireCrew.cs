/*
 * Builds the Hire Crew screen inside the shared base frame, which receives the headquarters
 * background, a back button, the title, one frame per NPC, and the character's level and money.
 * NPCs are sorted by level then name and laid out in a four-column grid. Each frame computes
 * several flags that decide whether it shows a hire button, a skills line or a not-available
 * picture.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class HireCrew
        {
            public static MapRoot GetHireCrewScreen(HireCrewService hireCrewService)
            {
                return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(hireCrewService),
                    "Hire Crew", GetNpcFrames(hireCrewService, new Point(35, 80)).ToArray(),
                    hireCrewService.WorldData.Character.Level,
                    hireCrewService.WorldData.Character.Money);
            }

            static MapElement[] GetNavigationBar(HireCrewService hireCrewService)
            {
                MapImage navigationBack = new MapImage(new Point(60, 20), Resources.navigation_back64_white, hireCrewService.BackToOffice);

                return new MapElement[] { navigationBack };
            }

            /// <summary>
            /// Hiring is offered only when none of these hold: the crew already has three or more
            /// members, the character has less money than the NPC's level cost, the NPC's level is
            /// above the character's, or the NPC is already in the crew.
            /// </summary>
            static MapElement GetNpcFrame(HireCrewService hireCrewService, Npc npc, Point offset)
            {
                WorldData wd = hireCrewService.WorldData;
                bool isPromotion = npc.Level > wd.Character.Level;
                bool notEnoughMoney = wd.Character.Money < GameConstants.NpcCost[npc.Level];
                bool alreadyHired = wd.ActiveJob.Crew.Contains(npc);
                bool toManyCrewmembers = wd.ActiveJob.Crew.Count >= 3;

                bool disableHiring = toManyCrewmembers || notEnoughMoney || isPromotion || alreadyHired;

                // One star per level step, cast to int, placed 25 px apart from y 50; a value of 2
                // puts stars at y 50 and 75.
                MapElement[] stars = Enumerable.Range(0, (int)npc.Level).Select(i =>
                    new MapImage(new Point(15, 50 + i * 25), Resources.small_star26x26___)
                ).Cast<MapElement>().ToArray();

                MapRectangle button = disableHiring == false
                    ? MapRectangle.GfxButton(new Size(100, 27), new Point(90, 350), GameConstants.NpcCost[npc.Level].ToCurrency(),
                        () => hireCrewService.HireNpc(npc), alreadyHired)
                    : null;

                MapElement nameFrame = GetNpcPortraitAndName(npc, alreadyHired).Subs(stars);

                // An NPC above the character's level gets the not-available picture instead of the
                // skills line.
                MapImage notAvailableImage = isPromotion
                    ? new MapImage(new Point(35, 60), Resources.not_available210x191)
                    : null;

                // The NPC's item is attached to the skills label 160 px to the right.
                MapElement skillsLabel = isPromotion == false
                    ? new MapLabel(new Size(200, 50), new Point(40, 300), GetSkillsString(npc), FontStandard.Buxton17, null)
                        .Subs(GetNpcItem(npc, new Point(160, 0)))
                    : null;

                // Any of skillsLabel, button or notAvailableImage may be null, depending on the flags above.
                return new MapRectangle(new Size(280, 450), offset, Color.White, RectangleStyle.FilledGradient)
                    .Subs(new[]
                    {
                        nameFrame,
                        skillsLabel,
                        button,
                        notAvailableImage
                    });
            }

            static IEnumerable<MapElement> GetNpcFrames(HireCrewService hireCrewService, Point offset)
            {
                // Sorting by level and then name puts the NPCs in a fixed order, which sets each
                // NPC's grid cell.
                IOrderedEnumerable<Npc> npcs = hireCrewService.WorldData.Npcs.OrderBy(x => x.Level).ThenBy(x => x.Name);

                // Four frames per row, 320 px apart, with rows 450 px apart; the sixth NPC (i = 5)
                // goes to (offset.X + 320, offset.Y + 450).
                return npcs
                    .Select((npc, i) => GetNpcFrame(hireCrewService, npc, new Point(offset.X + i % 4 * 320, offset.Y + i / 4 * 450)));
            }
        }
    }
}
