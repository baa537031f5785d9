/*
 * Builds the main menu: a black box over the blueprint background holding the title image and a
 * column of menu buttons, one for each MenuOption value. The images and click actions for each
 * option live in static dictionaries keyed by MenuOption. GetMenuOptions walks the enum values,
 * and GetMenuOption uses each value's position as its row. Unlike the other screens, this one does
 * not use the BaseCanvas frame.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class MainMenu
        {
            /// <summary>
            /// The image each button shows normally. Its width also sets the button's horizontal
            /// centring.
            /// </summary>
            private static readonly Dictionary<MenuOption, Image> _activeImages = new Dictionary<MenuOption, Image>
            {
                [MenuOption.Continue] =  Resources.Continue_active,
                [MenuOption.Credits] =  Resources.Credits_active,
                [MenuOption.LoadGame] =  Resources.LoadGame_active,
                [MenuOption.NewGame] =  Resources.NewGame_active,
                [MenuOption.Options] =  Resources.Options_active,
                [MenuOption.Quit] =  Resources.QuitToWindows_active,
            };
            /// <summary>
            /// Assigned to each button's MouseOverImage.
            /// </summary>
            private static readonly Dictionary<MenuOption, Image> _mouseoverImages = new Dictionary<MenuOption, Image>
            {
                [MenuOption.Continue] =  Resources.Continue_mouseover,
                [MenuOption.Credits] =  Resources.Credits_mouseover,
                [MenuOption.LoadGame] =  Resources.LoadGame_mouseover,
                [MenuOption.NewGame] =  Resources.NewGame_mouseover,
                [MenuOption.Options] =  Resources.Options_mouseover,
                [MenuOption.Quit] =  Resources.QuitToWindows_mouseover,
            };
            private static readonly Dictionary<MenuOption, Image> _inactiveImages = new Dictionary<MenuOption, Image>
            {
                [MenuOption.Continue] = Resources.Continue_inactive,
                [MenuOption.Credits] = Resources.Credits_active,
                [MenuOption.LoadGame] = Resources.LoadGame_active,
                [MenuOption.NewGame] = Resources.NewGame_active,
                [MenuOption.Options] = Resources.Options_active,
                [MenuOption.Quit] = Resources.QuitToWindows_active,
            };
            /// <summary>
            /// The action wired as each button's click handler. GetMenuOption reads this dictionary
            /// and the two above it by key. If any MenuOption value were missing from one of them,
            /// building the menu would throw KeyNotFoundException.
            /// </summary>
            private static readonly Dictionary<MenuOption, System.Action> _clickEvents = new Dictionary<MenuOption, System.Action>
            {
                [MenuOption.Continue] =  () => { },
                [MenuOption.Credits] =  () => { },
                [MenuOption.LoadGame] =  () => { },
                [MenuOption.NewGame] =  () => { },
                [MenuOption.Options] =  () => { },
                [MenuOption.Quit] =  () => { },
            };

            public static MapRoot GetMainMenu()
            {
                // The title at (316, 150) and the 400 by 380 menu box at (455, 450) are the only
                // children of the black box.
                var black_box = new MapRectangle(new Size(1310, 1060), new Point(0, 0), Color.Black, ResLib.Enums.RectangleStyle.Fill)
                    .Subs(
                        GetMainTitle(new Point(316, 150)),
                        GetMenu(new Point(455, 450))
                    );

                return new MapRoot(Resources.white_blueprint_background2, black_box);
            }
            private static MapElement GetMainTitle(Point offset)
            {
                return new MapImage(offset, Resources.blueprint_title2);
            }
            private static MapElement GetMenu(Point offset)
            {
                return new MapRectangle(new Size(400, 380), offset, Color.Black, ResLib.Enums.RectangleStyle.Fill)
                    .Subs(GetMenuOptions());
            }
            private static MapElement GetMenuOption(MenuOption menuOption, int row)
            {
                var image = _activeImages[menuOption];
                // Centres the image in the 400-wide box: a 300-wide image gets x = (400 - 300) / 2
                // = 50. Rows are 45 pixels apart, so six options take y values from 0 to 225.
                return new MapImage(
                    new Point((400 - image.Size.Width) / 2, row * 45),
                    image,
                    _clickEvents[menuOption])
                {
                    MouseOverImage = _mouseoverImages[menuOption]
                };
            }
            private static MapElement[] GetMenuOptions()
            {
                // Select with a two-parameter method passes each value's zero-based index as the
                // row. The order in which AllValues returns the values therefore decides the order
                // on screen.
                return StrongEnum.AllValues<MenuOption>()
                    .Select(GetMenuOption).ToArray();
            }
            

            /// <summary>
            /// There are six options. Each one needs an entry in _activeImages, _mouseoverImages
            /// and _clickEvents.
            /// </summary>
            private enum MenuOption
            {
                NewGame,
                Continue,
                Credits,
                LoadGame,
                Options,
                Quit
            }
        }
    }
}
