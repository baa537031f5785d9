/*
 * Assembles the new-character screen from four white panels: a background and gender picker, a
 * summary of the current character, a skill table with plus and minus buttons, and an explanation
 * of the selected skill. Every panel reads NewCharacterService.WorldData.Character and the
 * service's selection state at the moment it is built, and bakes those values into text and
 * images. Clicks call back into the service (SelectBackground, SelectSkill, IncreaseSkill,
 * DecreaseSkill, navigation), so a change appears only after GetNewCharacterScreen builds the
 * screen again. BaseCanvas.BaseFrame wraps the panels with the background image, the navigation
 * bar and the title text.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Core.Common;
using System;
using System.Linq;
using System.Drawing;
using BlueprintGame.Entities.People;
using ResLibrary = BlueprintGame.ResLib.Properties.Resources;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class NewCharacter
        {
            public static MapRoot GetNewCharacterScreen(NewCharacterService newCharacterService)
            {
                // The panels sit in two rows at y 80 and y 580, with the wider panels on the left
                // at x 50 and the others to their right.
                MapElement[] elements = new[]
                {
                    CharacterSelectionFrame(newCharacterService, new Point(50, 80)),
                    SelectedCharacterFrame(newCharacterService, new Point(605, 80)),
                    SkillsFrame(newCharacterService, new Point(50, 580)),
                    SkillExplanationFrame(newCharacterService, new Point(850, 580)),
                };

                return BaseCanvas.BaseFrame(ResLibrary.background_char, NavigationBar(newCharacterService), "Who are you?", elements);
            }

            static MapElement GetTitle(Point offset)
            {
                return new MapLabel(new Size(700, 60), offset, "Who are you", FontStandard.Sketch29_Center);
            }

            static MapElement CharacterSelectionFrame(NewCharacterService newCharacterService, Point offset)
            {
                 // One row is built for each key of NameAndBackgrounds. Each row's vertical
                 // position comes from GetBackgroundRowNumber, not from the order in which the
                 // keys are enumerated.
                 MapElement[] backgroudRows = BackgroundConstants.NameAndBackgrounds.Keys.Select(s => SingleCharacterSelectionRow(s, newCharacterService))
                        .ToArray();

                MapLabel title = new MapLabel(new Size(505, 60), new Point(0, 10), "Select your character", FontStandard.Sketch23_BoldCenter);
                MapLabel nameLabel = new MapLabel(new Size(300, 30), new Point(30, 70), "Character", FontStandard.Sketch14);
                MapLabel backgroundLabel = new MapLabel(new Size(150, 30), new Point(330, 70), "Profession", FontStandard.Sketch14);

                // The headers come first in the child list, followed by the rows; all positions
                // are relative to the frame.
                MapElement[] headersAndRows = new MapElement[]{title,nameLabel, backgroundLabel}.Concat(backgroudRows).ToArray();

                return new MapRectangle(new Size(505, 450), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs(headersAndRows);
            }

            static MapElement[] NavigationBar(NewCharacterService newCharacterService)
            {
                // The forward arrow moves on to GoToBackground and the back arrow returns through
                // AbortToMainMenu.
                MapImage forwardButton = new MapImage(new Point(850, 20), ResLibrary.buttonDoJob64, newCharacterService.GoToBackground);
                MapImage backButton = new MapImage(new Point(70, 20), ResLibrary.navigation_back64_white, newCharacterService.AbortToMainMenu);
                return new[]
                {
                    forwardButton, 
                    backButton
                };
            }

            static MapElement SelectedCharacterFrame(NewCharacterService newCharacterService, Point offset)
            {
                // The character is read once, so every field shown in this panel reflects the same
                // snapshot.
                Player character = newCharacterService.WorldData.Character;
                
                MapElement titleWithBorders = new MapRectangle(new Size(605, 50), new Point(20, 20), Color.Black, RectangleStyle.Fill).Subs(
                    new MapLabel(new Size(605, 40), new Point(0, 10), character.Name, FontStandard.Buxton20_BoldCenter, Color.White)
                );
                MapImage portrait = new MapImage(new Size(200, 300), new Point(20, 90), character.PortraitReal);

                MapLabel professionText = new MapLabel(new Size(120, 30), new Point(250, 90), "Profession:", FontStandard.Sketch14);
                MapElement professionValue = new MapRectangle(new Size(255, 30), new Point(370, 85), Color.Gray, RectangleStyle.Border).Subs(
                    new MapLabel(new Size(245, 30), new Point(5, 5), character.Background.ToString(), FontStandard.Buxton14)
                );

                MapLabel skillText = new MapLabel(new Size(120, 30), new Point(250, 130), "Skills: ", FontStandard.Sketch14);
                // Shows one line per background skill; for example, an entry with value 5 reads
                // "<skill> +5%".
                MapElement skillValue = new MapRectangle(new Size(255, 80), new Point(370, 125), Color.Gray, RectangleStyle.Border).Subs(
                    new MapLabel(new Size(245, 70), new Point(5,5), string.Join(Environment.NewLine, character.BackgroundSkills.Select(x=> $"{x.Key} +{x.Value}%")), FontStandard.Buxton14)
                );

                MapLabel moneyText = new MapLabel(new Size(120, 30), new Point(250, 220), "Cash: ", FontStandard.Sketch14);
                MapElement moneyValue = new MapRectangle(new Size(255, 30), new Point(370, 215), Color.Gray, RectangleStyle.Border).Subs(
                    new MapLabel(new Size(245, 30), new Point(5, 5), character.Money.ToCurrency(), FontStandard.Buxton14)
                );
                MapLabel storyText = new MapLabel(new Size(120,30), new Point(250,260), "Story: ", FontStandard.Sketch14);
                MapElement storyValue = new MapRectangle(new Size(255, 160), new Point(370, 255), Color.Gray, RectangleStyle.Border).Subs(
                    new MapLabel(new Size(245, 150), new Point(5, 5), character.History, FontStandard.Buxton14)
                );

                // The child order here differs from the order of declaration, but each child has
                // its own position inside the frame.
                return new MapRectangle(new Size(645, 450), offset, Color.White, RectangleStyle.FillBorder).Subs(
                professionText, professionValue, 
                titleWithBorders, 
                storyText, storyValue, 
                moneyValue, moneyText,
                portrait, skillValue, skillText);
            }

            static MapElement SingleCharacterSelectionRow((BackgroundType, Gender) backgroundAndGender, NewCharacterService newCharacterService)
            {
                // A row is filled only when both its background and its gender match the current
                // character; other rows use the enum's zero value.
                RectangleStyle rowStyle = backgroundAndGender.Item1 == newCharacterService.WorldData.Character.Background && backgroundAndGender.Item2 == newCharacterService.WorldData.Character.Gender
                    ? RectangleStyle.Fill : default(RectangleStyle);

                // Rows are 30 pixels apart, starting at y 100; row number 2 therefore sits at y
                // 160.
                Point offset = new Point(25, 100 + (newCharacterService.GetBackgroundRowNumber(backgroundAndGender) * 30));

                MapRectangle rect = new MapRectangle(new Size(455, 30), offset, Color.WhiteSmoke, rowStyle);
                // The left label is the first item of the dictionary entry for this pair, and the
                // right label is the background enum's name.
                rect.Subs(
                    new MapLabel(new Size(300, 25), new Point(5, 5), BackgroundConstants.NameAndBackgrounds[backgroundAndGender].Item1, FontStandard.Buxton14),
                    new MapLabel(new Size(150, 25), new Point(305, 5), backgroundAndGender.Item1.ToString(), FontStandard.Buxton14)
                );
                // Clicking anywhere on the row selects this background and gender pair.
                rect.Action = () => newCharacterService.SelectBackground(backgroundAndGender);
                return rect;
            }

            static MapElement SingleSkillRow(Skill skill, NewCharacterService newCharacterService)
            {
                Player character = newCharacterService.WorldData.Character;
                int addedSkill = character.AddedSkillsPoint[skill];
                // When this has no value, the profession column below shows an empty string
                // instead of a percentage.
                int? backgroundSkill = character.BackgroundSkills.ValueIfExistsNullable(skill, 0);
                int finalSkill = character.Skills[skill];
                // The cost of the next point rises by one for every 20 points already added: 0 to
                // 19 added costs 1, 20 to 39 costs 2, and 45 costs 3.
                int cost = (addedSkill / 20) + 1;
                // canAfford and isDecreaseable only choose between the enabled and disabled icons;
                // the click handlers are attached either way.
                bool canAfford = character.SkillPoints >= cost;
                bool isDecreaseable = addedSkill > 0;
                bool isSelected = newCharacterService.SelectedSkill == skill;

                // Rows are placed by the enum's numeric value, so a skill with value 3 sits at y
                // 50 + 90 = 140.
                Point offset = new Point(25, 50 + ((int)skill * 30));
                RectangleStyle rowStyle = isSelected ? RectangleStyle.Fill : default(RectangleStyle);

                Bitmap decrease = isDecreaseable
                    ? ResLibrary.minus_sign_20x20
                    : ResLibrary.minus_sign_disabled_20x20;

                Bitmap increse = canAfford
                    ? ResLibrary.plus_sign_20x20
                    : ResLibrary.plus_sign_disable_20x20;

                MapRectangle rect = new MapRectangle(new Size(700, 30), offset, Color.WhiteSmoke, rowStyle);
                rect.Subs(
                        new MapLabel(new Size(100, 30), new Point(5, 5), skill.ToString(), FontStandard.Buxton14),

                        new MapLabel(new Size(60, 30), new Point(155, 5), "10%", FontStandard.Buxton14),
                        new MapLabel(new Size(60, 30), new Point(275, 5), backgroundSkill.HasValue ? $"+{backgroundSkill.Value}%" : "", FontStandard.Buxton14),

                        new MapImage(new Point(455, 5), decrease, () => newCharacterService.DecreaseSkill(skill)),
                        new MapLabel(new Size(60, 30), new Point(490, 5), $"+{addedSkill}%", FontStandard.Buxton14),
                        new MapImage(new Point(540, 5), increse, () => newCharacterService.IncreaseSkill(skill)),

                        new MapLabel(new Size(60, 30), new Point(605, 5), $"{finalSkill}%", FontStandard.Buxton14));
                // Clicking the row makes this skill the one described by SkillExplanationFrame
                // when the screen is next built.
                rect.Action = () => newCharacterService.SelectSkill(skill);
                return rect;
            }

            static MapElement SkillExplanationFrame(NewCharacterService newCharacterService, Point offset)
            {
                // The image and the description are both looked up by SelectedSkill, so each Skill
                // value needs an entry in ImageBank.SkillImages and in
                // StringConstants.SkillDescriptions.
                MapImage picture = new MapImage(new Point(100, 120), ImageBank.SkillImages[newCharacterService.SelectedSkill]);
                MapLabel label = new MapLabel(new Size(200, 30), new Point(0,5), newCharacterService.SelectedSkill.ToString(), FontStandard.Sketch20_Center);
                MapElement title = new MapRectangle(new Size(200, 30), new Point(100, 10), Color.Black, RectangleStyle.Border).Subs(label);
                MapLabel body = new MapLabel(new Size(380, 330), new Point(10, 50), StringConstants.SkillDescriptions[newCharacterService.SelectedSkill], FontStandard.Buxton14);

                return new MapRectangle(new Size(400, 330), offset, Color.White, RectangleStyle.FillBorder).Subs(title, body, picture);
            }

            static MapElement SkillsFrame(NewCharacterService newCharacterService, Point offset)
            {
                // One row is built for each defined Skill value.
                MapElement[] skillRows = Enum.GetValues(typeof(Skill))
                    .OfType<Skill>().Select(s => SingleSkillRow(s, newCharacterService)).ToArray();

                // The header columns start at x 5, 155, 275, 455 and 605, the same positions as
                // the matching labels in each skill row.
                MapElement title = new MapRectangle(new Size(700, 30), new Point(25, 15), Color.Black, RectangleStyle.Border).Subs(new[]
                    {
                        new MapLabel(new Size(150, 20), new Point(5, 5), "Skill", FontStandard.Sketch14),
                        new MapLabel(new Size(150, 20), new Point(155, 5), "Base", FontStandard.Sketch14),
                        new MapLabel(new Size(150, 20), new Point(275, 5), "Profession", FontStandard.Sketch14),
                        new MapLabel(new Size(150, 20), new Point(455, 5), "Experience", FontStandard.Sketch14),
                        new MapLabel(new Size(150, 20), new Point(605, 5), "Total", FontStandard.Sketch14),
                    });
                // The remaining skill points appear centred at y 300, below the skill rows.
                string pointLabel = $"[ Skillpoints left: {newCharacterService.WorldData.Character.SkillPoints} ]";
                MapLabel label = new MapLabel(new Size(700, 30), new Point(25, 300), pointLabel, FontStandard.Sketch20_Center);

                return new MapRectangle(new Size(750, 330), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs((new[] { title, label }).Concat(skillRows).ToArray());
            }

            static MapElement Title(Point offset)
            {
                return new MapLabel(new Size(1000, 60), offset, "Who are you?", FontStandard.Sketch29_Center);
            }
        }
    }
}
