/*
 * Hosts every game screen as a tree of map elements that it draws and makes clickable.
 * ReInitializeImageMap builds the tree for GameController.CurrentScreen using one service per
 * screen. Walk visits the tree in design coordinates and serves both painting and hit testing.
 * Render scales the 1310x1060 design to the client with a letterbox transform, and ToDesign
 * reverses that transform for the mouse. The shared _mouse and _hovered fields drive hover
 * pictures and tooltips. A left click runs the Action of the topmost element that has one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Canvas;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.UI._base;

namespace BlueprintGame.UI
{
    /// <summary>
    /// Draws the MapRoot of the current ScreenCanvas with GDI+ and runs the actions of the
    /// clicked elements. The screens are laid out for 1310x1060 and scaled to fit the client.
    /// </summary>
    public class BlueprintGameCanvas : BaseScreen
    {
        /// <summary>
        /// Every element offset and size is in this space, and Render and ToDesign map it to the
        /// client.
        /// </summary>
        private static readonly Size DesignSize = new Size(1310, 1060);

        /// <summary>
        /// Built once from the installed fonts. Grouping first keeps ToDictionary from throwing
        /// when two families share a name; the first one wins.
        /// </summary>
        private static readonly Dictionary<string, FontFamily> InstalledFonts = FontFamily.Families.GroupBy(x => x.Name).ToDictionary(x => x.Key, x => x.First());

        private readonly ToolTip _toolTip = new ToolTip();
        private MapRoot _mapRoot;
        /// <summary>
        /// Kept in design coordinates. It starts above and left of the design origin until the
        /// first mouse move.
        /// </summary>
        private PointF _mouse = new PointF(-1, -1);
        /// <summary>
        /// Topmost element under the mouse at the last check. Tooltip and repaint are refreshed
        /// only when this changes.
        /// </summary>
        private MapElement _hovered;

        private BackgroundService _backgroundService;
        private CreditsService _creditsService;
        private EquipmentService _equipmentService;
        private HireCrewService _hireCrewService;
        private JobService _jobService;
        private LevelCharacterService _levelCharacterService;
        private MapService _mapService;
        private NewCharacterService _newCharacterService;
        private OfficeService _officeService;
        private OptionsService _optionsService;
        private PostJobService _postJobService;
        private SafeService _safeService;
        private SavedGamesService _savedGamesService;

        /// <summary>
        /// DoubleBuffered avoids flicker on the frequent Invalidate calls. ResizeRedraw repaints on
        /// resize so the scale follows the client size.
        /// </summary>
        public BlueprintGameCanvas()
        {
            // Keeps the full screen Bounds when shown (Mono moves default-placed forms).
            StartPosition = FormStartPosition.Manual;
            DoubleBuffered = true;
            KeyPreview = true;
            BackColor = Color.Black;
            ResizeRedraw = true;
            // Quick clicks are all clicks: the canvas has no double-click.
            SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        public override void Initialize() { ReInitializeImageMap(); }

        /// <summary>
        /// Steps run in this order: services, then the new tree, then hover, so the tooltip fits
        /// the new screen under a mouse that has not moved.
        /// </summary>
        public void ReInitializeImageMap()
        {
            // GameController is set after construction, so the services are made on first use.
            if (_officeService == null) CreateServices();

            _mapRoot = GetMapRoot(GameController.CurrentScreen);
            UpdateHover();
            // Paints at once: the safe shows its door picture while it blocks for three seconds.
            Refresh();
            // FlushIntention.Sync waits until the queued drawing is done before it returns.
            using (var graphics = CreateGraphics()) graphics.Flush(FlushIntention.Sync);
        }

        /// <summary>
        /// Draws at the design size, so the scale is 1 and the offset 0. The caller owns the
        /// bitmap, which stays empty when no screen is loaded.
        /// </summary>
        public Image GetScreenshot()
        {
            var bitmap = new Bitmap(DesignSize.Width, DesignSize.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                Render(graphics, DesignSize);
            return bitmap;
        }

        #region Screens

        private void CreateServices()
        {
            _backgroundService = new BackgroundService(GameController);
            _creditsService = new CreditsService(GameController);
            _equipmentService = new EquipmentService(GameController);
            _hireCrewService = new HireCrewService(GameController);
            _jobService = new JobService(GameController);
            _levelCharacterService = new LevelCharacterService(GameController);
            _mapService = new MapService(GameController);
            _newCharacterService = new NewCharacterService(GameController);
            _officeService = new OfficeService(GameController);
            _optionsService = new OptionsService(GameController);
            _postJobService = new PostJobService(GameController);
            _safeService = new SafeService(GameController);
            _savedGamesService = new SavedGamesService(GameController);
        }

        /// <summary>
        /// Several end-of-job screens share _postJobService. A screen value with no case throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private MapRoot GetMapRoot(ScreenCanvas screen)
        {
            switch (screen)
            {
                case ScreenCanvas.Office: return GameCanvas.Office.GetOfficeScreen(_officeService);
                case ScreenCanvas.Background: return GameCanvas.BackgroundStory.GetBackgroundScreen(_backgroundService);
                case ScreenCanvas.NewCharacter: return GameCanvas.NewCharacter.GetNewCharacterScreen(_newCharacterService);
                case ScreenCanvas.Safe: return GameCanvas.Safe.GetSafescreen(_safeService);
                case ScreenCanvas.Hiredcrew: return GameCanvas.HireCrew.GetHireCrewScreen(_hireCrewService);
                case ScreenCanvas.CharacterSheet: return GameCanvas.Equipment.GetEquipmentShop(_equipmentService);
                case ScreenCanvas.Job: return GameCanvas.Job.GetJobScreen(_jobService);
                case ScreenCanvas.Map: return GameCanvas.Map.GetMapScreen(_mapService);
                case ScreenCanvas.JobCaught: return GameCanvas.JobDone.GetJobCaughtScreen(_postJobService);
                case ScreenCanvas.JobCaughtByCamera: return GameCanvas.JobDone.GetJobCaughtByCameraScreen(_postJobService);
                case ScreenCanvas.JobDone: return GameCanvas.JobDone.GetJobDoneScreen(_postJobService);
                case ScreenCanvas.JobDoneNotEnough: return GameCanvas.JobDone.GetJobDoneNotEnoughScreen(_postJobService);
                case ScreenCanvas.LevelCharacter: return GameCanvas.LevelCharacter.GetLevelCharacterScreen(_levelCharacterService);
                case ScreenCanvas.SavedGames: return GameCanvas.SaveGames.GetSavedGames(_savedGamesService);
                case ScreenCanvas.WonGame: return GameCanvas.JobDone.GetJobDoneFinished(_postJobService);
                case ScreenCanvas.Options: return GameCanvas.Options.GetOptionsScreen(_optionsService);
                case ScreenCanvas.Credits: return GameCanvas.Credits.GetCreditsScreen(_creditsService);
                default: throw new ArgumentOutOfRangeException(nameof(screen), screen, null);
            }
        }

        #endregion

        #region Tree walk

        /// <summary>
        /// Visits the element and its subtree depth-first in drawing order, with each element's
        /// bounds in design coordinates and the scale it is drawn at.
        /// </summary>
        private static void Walk(MapElement element, PointF origin, float scale, Action<MapElement, RectangleF, float> visit)
        {
            // The offset is scaled by the parent's scale, and the size by the parent's times this
            // element's scale. Parent at (100, 50) with scale 2, offset (10, 5) and Scale 0.5
            // gives location (120, 60), scale 1, and a 40x20 size stays 40x20.
            if (element == null) return;

            var location = new PointF(origin.X + element.Offset.X * scale, origin.Y + element.Offset.Y * scale);
            scale *= element.Scale ?? 1f;
            visit(element, new RectangleF(location, new SizeF(element.Size.Width * scale, element.Size.Height * scale)), scale);

            // Children are visited after their parent and in list order, so later elements are
            // drawn over earlier ones.
            foreach (MapElement child in element.MapElements)
                Walk(child, location, scale, visit);
        }

        /// <summary>
        /// The last element drawn under the point that matches, i.e. the topmost one.
        /// </summary>
        private MapElement FindTopmost(PointF point, Func<MapElement, bool> match)
        {
            MapElement found = null;
            if (_mapRoot != null)
                Walk(_mapRoot.RootElement, PointF.Empty, 1f, (element, bounds, scale) =>
                {
                    // Every match overwrites found, so the last element in drawing order wins,
                    // which is the one drawn on top. The whole tree is walked on each call.
                    if (match(element) && bounds.Contains(point)) found = element;
                });
            return found;
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientSize);
        }

        /// <summary>
        /// For a 1920x1080 client, 1920/1310 ≈ 1.47 and 1080/1060 ≈ 1.02, so 1.02 is used and the
        /// design keeps its aspect ratio.
        /// </summary>
        private float ViewScale(Size target) => Math.Min((float)target.Width / DesignSize.Width, (float)target.Height / DesignSize.Height);

        private PointF ViewOffset(Size target)
        {
            float scale = ViewScale(target);
            // The unused width or height is split evenly. At 1920x1080 that is about 292.6 pixels
            // left and right and 0 above.
            return new PointF((target.Width - DesignSize.Width * scale) / 2, (target.Height - DesignSize.Height * scale) / 2);
        }

        private void Render(Graphics graphics, Size target)
        {
            // A zero-sized target would give a zero scale, so nothing is drawn.
            if (_mapRoot == null || target.Width <= 0 || target.Height <= 0) return;

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Drawn before the transform, so the background fills the whole target, letterbox bars
            // included.
            if (_mapRoot.BackgroundImage != null)
                graphics.DrawImage(_mapRoot.BackgroundImage, new Rectangle(Point.Empty, target));

            PointF offset = ViewOffset(target);
            // Translating and then scaling lets every later drawing use the design coordinates
            // that Walk returns.
            graphics.TranslateTransform(offset.X, offset.Y);
            graphics.ScaleTransform(ViewScale(target), ViewScale(target));

            Walk(_mapRoot.RootElement, PointF.Empty, 1f, (element, bounds, scale) => Draw(graphics, element, bounds, scale));
        }

        /// <summary>
        /// Element types with no case draw nothing here, but Walk still draws their children.
        /// </summary>
        private void Draw(Graphics graphics, MapElement element, RectangleF bounds, float scale)
        {
            switch (element)
            {
                case MapRectangle rectangle:
                    DrawRectangle(graphics, rectangle, bounds);
                    break;
                case MapImage image:
                    // _mouse and bounds are both in design coordinates, so they compare directly.
                    Image picture = image.MouseOverImage != null && bounds.Contains(_mouse) ? image.MouseOverImage : image.Image;
                    if (picture != null) graphics.DrawImage(picture, bounds);
                    break;
                case MapLabel label:
                    if (label.Text == null || label.Font == null) break;
                    using (var brush = new SolidBrush(label.Color))
                    using (var format = new StringFormat { Alignment = label.Alignment })
                    using (var font = ScaledFont(label.Font, scale))
                    {
                        // A single word that is wider than its box runs over the edges instead of being split, e.g. a price.
                        if (!label.Text.Any(char.IsWhiteSpace)) format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                        graphics.DrawString(label.Text, font, brush, bounds, format);
                    }
                    break;
                case MapMultiLabel multiLabel:
                    if (multiLabel.Texts == null || multiLabel.Font == null) break;
                    using (var format = new StringFormat { Alignment = multiLabel.Alignment })
                    using (var font = ScaledFont(multiLabel.Font, scale))
                    {
                        // Each text starts one font height below the one before. The box shrinks
                        // to match and stops at 0 height.
                        float lineHeight = font.GetHeight(graphics);
                        var line = bounds;
                        foreach ((string text, Color color) in multiLabel.Texts)
                        {
                            using (var brush = new SolidBrush(color))
                                graphics.DrawString(text, font, brush, line, format);
                            line.Y += lineHeight;
                            line.Height = Math.Max(0, line.Height - lineHeight);
                        }
                    }
                    break;
                case MapEllipse ellipse:
                    using (var brush = new SolidBrush(ellipse.Color))
                        graphics.FillEllipse(brush, bounds);
                    break;
            }
        }

        private static void DrawRectangle(Graphics graphics, MapRectangle rectangle, RectangleF bounds)
        {
            // With no style, nothing is drawn. Gradient wins over Fill and fades from the colour
            // at the top to the same colour fully transparent at the bottom.
            RectangleStyle style = rectangle.Style ?? RectangleStyle.None;
            // LinearGradientBrush throws on an empty rectangle, so zero or negative sizes return
            // first.
            if (bounds.Width <= 0 || bounds.Height <= 0) return;

            if (style.HasFlag(RectangleStyle.Gradient))
            {
                using (var brush = new LinearGradientBrush(bounds, rectangle.Color, Color.FromArgb(0, rectangle.Color), LinearGradientMode.Vertical))
                    graphics.FillRectangle(brush, bounds);
            }
            else if (style.HasFlag(RectangleStyle.Fill))
            {
                using (var brush = new SolidBrush(rectangle.Color))
                    graphics.FillRectangle(brush, bounds);
            }

            if (style.HasFlag(RectangleStyle.Border))
            {
                // A filled rectangle gets a dark outline, otherwise it would not show.
                Color color = rectangle.BorderColor ?? (style.HasFlag(RectangleStyle.Fill) ? Color.Black : rectangle.Color);
                // The width of 2 is in design units, so it grows with the view scale.
                using (var pen = new Pen(color, 2))
                    graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// Prefers an installed family of the same name: libgdiplus (Mono) draws fonts from a
        /// PrivateFontCollection as empty boxes.
        /// </summary>
        private static Font ScaledFont(Font font, float scale)
        {
            // Returns a new Font that the caller disposes, and looks the family up by name.
            FontFamily family = InstalledFonts.TryGetValue(font.FontFamily.Name, out FontFamily installed) ? installed : font.FontFamily;
            return new Font(family, font.Size * scale, font.Style, font.Unit);
        }

        #endregion

        #region Mouse

        /// <summary>
        /// Undoes the Render transform. At 1920x1080, the client point (1312, 510) maps to about
        /// (1000, 501) in design space.
        /// </summary>
        private PointF ToDesign(Point point)
        {
            float scale = ViewScale(ClientSize);
            PointF offset = ViewOffset(ClientSize);
            return new PointF((point.X - offset.X) / scale, (point.Y - offset.Y) / scale);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouse = ToDesign(e.Location);
            UpdateHover();
        }

        private void UpdateHover()
        {
            // The tooltip element can sit below the hovered element, because it is the topmost one
            // with a tooltip. Invalidate lets MouseOverImage pictures follow the change.
            MapElement hovered = FindTopmost(_mouse, x => true);
            if (hovered == _hovered) return;

            _hovered = hovered;
            _toolTip.SetToolTip(this, FindTopmost(_mouse, x => !string.IsNullOrEmpty(x.Tooltip))?.Tooltip);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Right and middle clicks do nothing.
            if (e.Button != MouseButtons.Left) return;

            // Elements without an Action let the click through to the topmost one below that has
            // one.
            FindTopmost(ToDesign(e.Location), x => x.Action != null)?.Action();
        }

        #endregion
    }
}
