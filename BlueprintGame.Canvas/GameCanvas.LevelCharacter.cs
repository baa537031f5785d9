/*
 * Builds the level-up screen from four panels: the player's portrait and money, a skill table with
 * plus and minus buttons, the active job's crew, and a description of the selected skill.
 * BaseCanvas.BaseFrame wraps these panels with one navigation button. Each clickable element calls
 * a LevelCharacterService method: IncreaseSkill, DecreaseSkill, SelectSkill or GoToOffice. Every
 * value on screen is read from the service while the screen is built, so points, totals and
 * selection show the state at the time of that call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class LevelCharacter
        {
            /// <summary>
            /// Places the four panels at fixed screen offsets, then passes the character's level
            /// and money to the shared base frame along with the page title.
            /// </summary>
            public static MapRoot GetLevelCharacterScreen(LevelCharacterService levelCharacterService)
            {
                var mapElements = new[]
                {
                    Character(levelCharacterService, new Point(50, 120)),
                    SkillsFrame(levelCharacterService, new Point(320, 120)),
                    Crew(levelCharacterService, new Point(50, 580)),
                    SkillExplanationFrame(levelCharacterService, new Point(850, 580))
                };

                return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(levelCharacterService), "Level up your character",
                    mapElements, levelCharacterService.WorldData.Character.Level, levelCharacterService.WorldData.Character.Money);
            }

            private static MapElement Character(LevelCharacterService levelCharacterService, Point offset)
            {
                // Name and money sit at y 310 and 345, below the portrait drawn at (10, 10) inside
                // the 220 by 409 box.
                var playertitle = new MapLabel(new Size(210, 35), new Point(5, 310), levelCharacterService.WorldData.Character.Name,
                    FontStandard.Sketch20_Center);

                var playermoney = new MapLabel(new Size(210, 35), new Point(5, 345), levelCharacterService.WorldData.Character.Money.ToCurrency(),
                    FontStandard.Sketch20_Center);

                var playerImage = new MapImage(new Point(10, 10), levelCharacterService.WorldData.Character.PortraitReal);

                return new MapRectangle(new Size(220, 409), offset, Color.White, RectangleStyle.FillBorder).Subs(
                    playertitle, playerImage, playermoney);
            }

            private static MapElement Crew(LevelCharacterService levelCharacterService, Point offset)
            {
                var frame = new MapRectangle(new Size(750, 367), offset, Color.White, RectangleStyle.FillBorder).Subs(GetNpcs(levelCharacterService).ToArray());
                // The crew frame is drawn at 0.9 scale, unlike the skills frame, which is
                // enlarged.
                frame.Scale = 0.9f;

                return frame;
            }

            private static MapElement[] GetNavigationBar(LevelCharacterService levelCharacterService)
            {
                var doNext = new MapImage(new Point(850, 20), Resources.buttonDoJob64, levelCharacterService.GoToOffice);

                return new[]
                {
                    doNext
                };
            }

            /// <summary>
            /// Always yields one header followed by exactly three crew slots. Only members that are
            /// Npc are taken, so any other kind of Person in the crew is skipped. Crew members past
            /// the third are not shown, and empty slots receive null, which becomes a silhouette.
            /// Slots start at x 25, 260 and 495.
            /// </summary>
            private static IEnumerable<MapElement> GetNpcs(LevelCharacterService levelCharacterService)
            {
                yield return new MapLabel(new Size(250, 30), new Point(250, 10), "Your crew levels up",
                    FontStandard.Buxton20_BoldCenter);

                var jobCrew = levelCharacterService.WorldData.ActiveJob.Crew.OfType<Npc>().ToArray();
                for (var i = 0; i < 3; i++)
                {
                    yield return GetSingleNpc(i < jobCrew.Length ? jobCrew[i] : null, new Point(25 + i * 235, 40));
                }
            }

            private static string GetNpcTooltip(Person npc)
            {
                // The player gets one line for every skill; other people only get lines for skills
                // above 10.
                var skillsWithBonus = npc.Skills.Where(x => npc is Entities.People.Player || x.Value > 10)
                    .Select(x =>
                    {
                        // Orders that skill's items by level and takes the last one, so only the
                        // highest-level item's bonus is shown; with no item, itemBonus is null and
                        // adds nothing to the text. For example, a value of 35 with items giving
                        // +5 and +10 reads "abbr: 35% (+10%)".
                        var itemBonus = npc.OwnedItems.Where(i => i.Skill == x.Key).OrderBy(i => i.Level)
                            .Select(i => $" (+{i.SkillBonus}%)").LastOrDefault();
                        var skillName = StringConstants.Skillabr[x.Key];
                        var skilllValue = $"{x.Value}%{itemBonus}";
                        var combined = new[]
                        {
                            skillName, skilllValue,
                        }.Where(e => e != null);

                        return string.Join(": ", combined);
                    });

                return string.Join(System.Environment.NewLine, skillsWithBonus);

            }

            private static MapElement GetSingleNpc(Entities.People.Person npc, Point offset)
            {
                // A null person, meaning an unfilled crew slot, gets a frame of the same size
                // holding only a silhouette image.
                if (npc == null)
                {
                    return new MapRectangle(new Size(220, 370), offset, Color.White, RectangleStyle.None)
                        .Subs(new MapImage(new Point(6, 6), Resources.silhuett_man));
                }

                // The portrait is resized to 180 by 270, so the name frame placed at y 246 covers
                // its lower edge.
                var photo = new MapImage(new Point(10, 0), npc.PortraitReal.ResizeImage(180, 270));
                var nameframe = new MapRectangle(new Size(200, 30), new Point(0, 246), Color.White, RectangleStyle.None).Subs(
                    new MapLabel(new Size(200, 30), new Point(0, 5), npc.Name, FontStandard.Buxton14_Center));
                // The skill summary is reached only through this icon's tooltip, not drawn as
                // text.
                var plusIcon = new MapImage(new Point(150, 230), Resources.green_plus_30x30)
                {
                    Tooltip = GetNpcTooltip(npc),
                };
                return new MapRectangle(new Size(220, 370), offset, Color.White, RectangleStyle.None).Subs(
                    photo, nameframe, plusIcon);
            }

            private static MapElement SingleSkillRow(Skill skill, LevelCharacterService levelCharacterService)
            {
                var character = levelCharacterService.WorldData.Character;
                var xp = character.AddedSkillsPoint[skill];
                var bonus = character.BackgroundSkills.ValueIfExistsNullable(skill, 0);
                var currentTotal = character.Skills[skill];
                // Integer division makes the cost rise by one point for every 20 experience
                // already added: xp 0 to 19 costs 1, and xp 45 costs 3.
                var cost = xp / 20 + 1;
                var enoughSkillPoints = character.SkillPoints >= cost;
                // The minus image is enabled only when added experience is above the locked amount
                // for this skill. Either way, both images only signal state: DecreaseSkill and
                // IncreaseSkill stay bound to them whether they look enabled or disabled.
                var enoughXp = xp > character.LockedSkillsPoint[skill];
                var isSelected = levelCharacterService.SelectedSkill == skill;

                // The row's height comes from the skill's integer enum value: value 0 sits at y 50
                // and value 3 at y 140. A value of 8 would reach y 290 and overlap the skill
                // points label at y 300.
                var position = new Point(25, 50 + (int) skill * 30);
                var style = isSelected ? RectangleStyle.Fill : RectangleStyle.None;
                var minus = enoughXp ? Resources.minus_sign_20x20 : Resources.minus_sign_disabled_20x20;
                var plus = enoughSkillPoints ? Resources.plus_sign_20x20 : Resources.plus_sign_disable_20x20;

                var row = new MapRectangle(new Size(700, 30), position, Color.WhiteSmoke, style);
                // The Base column is the fixed text "10%" for every skill. The Profession column
                // shows "+N%" only when bonus has a value and stays blank otherwise.
                row.Subs(
                    new MapLabel(new Size(100, 30), new Point(5, 5), skill.ToString(),
                        FontStandard.Buxton14),
                    new MapLabel(new Size(60, 30), new Point(155, 5), "10%",
                        FontStandard.Buxton14),
                    new MapLabel(new Size(60, 30), new Point(275, 5), bonus.HasValue ? $"+{bonus.Value}%" : "",
                        FontStandard.Buxton14),
                    new MapImage(new Point(455, 5), minus, () => levelCharacterService.DecreaseSkill(skill)),
                    new MapLabel(new Size(60, 30), new Point(490, 5), $"+{xp}%",
                        FontStandard.Buxton14),
                    new MapImage(new Point(540, 5), plus, () => levelCharacterService.IncreaseSkill(skill)),
                    new MapLabel(new Size(60, 30), new Point(605, 5), $"{currentTotal}%",
                        FontStandard.Buxton14)
                );
                // A click anywhere on the row selects its skill, which fills that row and switches
                // the explanation frame to it.
                row.Action = () => levelCharacterService.SelectSkill(skill);
                return row;
            }

            private static MapElement SkillExplanationFrame(LevelCharacterService levelCharacterService,
                Point offset)
            {
                // Both the image and the description are looked up by SelectedSkill, so each table
                // needs an entry for whichever skill is selected.
                var image = new MapImage(new Point(100, 120), ImageBank.SkillImages[levelCharacterService.SelectedSkill]);
                var title = new MapLabel(new Size(200, 30), new Point(0, 5),
                    levelCharacterService.SelectedSkill.ToString(), FontStandard.Sketch20_Center);
                var frame = new MapRectangle(new Size(200, 30), new Point(100, 10), Color.Black,
                        RectangleStyle.Border)
                    .Subs(title);

                var status = new MapLabel(new Size(380, 330), new Point(10, 50),
                    StringConstants.SkillDescriptions[levelCharacterService.SelectedSkill],
                    FontStandard.Buxton14);

                return new MapRectangle(new Size(400, 330), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs(frame, status, image);
            }

            private static MapElement SkillsFrame(LevelCharacterService levelCharacterService, Point offset)
            {
                // Makes one row for each Skill value in the order that Enum.GetValues returns
                // them.
                var skillRows = ((Skill[]) System.Enum.GetValues(typeof(Skill))).Select(s =>
                    SingleSkillRow(s, levelCharacterService));
                // Header labels share x positions 5, 155, 275, 455 and 605 with the row labels, so
                // each heading lines up with its column.
                var headers = new MapRectangle(new Size(700, 30), new Point(25, 15), Color.Black,
                    RectangleStyle.Border).Subs(
                    new MapLabel(new Size(150, 20), new Point(5, 5), "Skill", FontStandard.Sketch14),
                    new MapLabel(new Size(150, 20), new Point(155, 5), "Base", FontStandard.Sketch14),
                    new MapLabel(new Size(150, 20), new Point(275, 5), "Profession", FontStandard.Sketch14),
                    new MapLabel(new Size(150, 20), new Point(455, 5), "Experience", FontStandard.Sketch14),
                    new MapLabel(new Size(150, 20), new Point(605, 5), "Total", FontStandard.Sketch14)
                );

                var skillPointsText = $"[ Skillpoints left: {levelCharacterService.WorldData.Character.SkillPoints} ]";
                var skillPoints = new MapLabel(new Size(700, 30), new Point(25, 300), skillPointsText,
                    FontStandard.Sketch20_Center);

                var frame = new MapRectangle(new Size(750, 330), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs(new[] { headers, skillPoints }.Concat(skillRows).ToArray());

                // The whole table, including the header and skill points label, is drawn enlarged
                // to 1.24 times its size.
                frame.Scale = 1.24f;
                return frame;
            }

            private static MapElement Title(Point offset)
            {
                return new MapLabel(new Size(1000, 60), offset, "Level up your character",
                    FontStandard.Sketch29_Center);
            }
        }
    }
}
