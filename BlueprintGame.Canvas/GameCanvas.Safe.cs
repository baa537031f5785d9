/*
 * Draws the full-screen view of the active safe, picking a closed layout with controls or an open
 * layout without them. Both layouts share the sky-blue backdrop, the safe images, a label with the
 * current SafeSetting and a Back button that calls NewCharacter. Only the closed layout adds the
 * reset hotspot and the << and >> buttons, which call Safe_Decrease and Safe_Increase. The screen
 * is rebuilt on every call, so the label shows the setting as it is at that moment.
 */
using System.Drawing;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class Safe
        {
            public static MapRoot GetSafescreen(SafeService safeService)
            {
                // The reset image has no action of its own. The transparent, unfilled rectangle
                // added after it covers the same 70×30 spot at (555, 430) and calls ResetSafe when
                // clicked.
                var closedSafe = 
                    new MapRectangle(new Size(1200, 1000), new Point(0, 0), Color.SkyBlue, RectangleStyle.Fill)
                        .Subs(
                            new MapImage(new Size(700, 800), new Point(250, 100), safeService.WorldData.ActiveSafe._bkgImage),
                            new MapImage(new Size(200, 300), new Point(480, 330), safeService.WorldData.ActiveSafe._TmpImage),
                            new MapImage(new Size(70, 30), new Point(555, 430), safeService.WorldData.ActiveSafe._ResetButtonImage),
                            new MapRectangle(new Size(70, 30), new Point(555, 430), Color.Transparent, RectangleStyle.None, safeService.ResetSafe),
                            new MapImage(new Size(200, 300), new Point(550, 650), safeService.WorldData.ActiveSafe._CloseHandler),
                            MapRectangle.GfxButtonSafe(new Size(50, 30), new Point(630, 600), ">>", safeService.Safe_Increase),
                            MapRectangle.GfxButtonSafe(new Size(50, 30), new Point(500, 600), "<<", safeService.Safe_Decrease),
                            new MapLabel(new Size(50, 30), new Point(700, 600), safeService.WorldData.ActiveSafe.SafeSetting.ToString(),FontStandard.Buxton14), 
                            MapRectangle.MenuButton(new Point(450, 900), "Back", safeService.NewCharacter)
                        );

                // Drops the reset hotspot and the dial buttons, so an open safe offers only the
                // Back button.
                var openSafe =
                    new MapRectangle(new Size(1200, 1000), new Point(0, 0), Color.SkyBlue, RectangleStyle.Fill)
                        .Subs(
                            new MapImage(new Size(700, 800), new Point(250, 100), safeService.WorldData.ActiveSafe._bkgImage),
                            new MapImage(new Size(200, 300), new Point(480, 330), safeService.WorldData.ActiveSafe._TmpImage),
                            new MapImage(new Size(200, 300), new Point(550, 650), safeService.WorldData.ActiveSafe._CloseHandler),
                            new MapLabel(new Size(50, 30), new Point(700, 600), safeService.WorldData.ActiveSafe.SafeSetting.ToString(), FontStandard.Buxton14),
                            MapRectangle.MenuButton(new Point(450, 900), "Back", safeService.NewCharacter)
                        );

                // Both layouts are built on every call, and bOpen picks which one sits on the
                // blueprint background.
                return new MapRoot(Resources.blueprint_1920x1200, safeService.WorldData.ActiveSafe.bOpen ? openSafe : closedSafe);
            }     
        }
    }
}
