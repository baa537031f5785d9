using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlueprintGame.Tests
{
    /// <summary>
    /// Runs the program as Program.Main joins it (GameController with its forms) and clicks what the canvas draws.
    /// </summary>
    public sealed class Game : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        public Game(bool keepFiles = false, bool start = true)
        {
            if (!keepFiles) DeleteFiles();
            Controller = new GameController();
            Controller.LoadGameOptions();
            if (start) Controller.Start();
        }

        public GameController Controller { get; }

        public MainScreen Menu => (MainScreen)typeof(GameController).GetProperty("MainForm", Private).GetValue(Controller);

        public BlueprintGameCanvas Canvas => (BlueprintGameCanvas)typeof(GameController).GetProperty("GameCanvas", Private).GetValue(Controller);

        public MapRoot Screen => (MapRoot)typeof(BlueprintGameCanvas).GetField("_mapRoot", Private).GetValue(Canvas);

        public static void DeleteFiles()
        {
            foreach (var file in SettingsConstants.SaveGames.Values.Concat(new[] { SettingsConstants.OptionsFileName }))
                File.Delete(file);
        }

        public void ClickMenu(string text) => Menu.Controls.OfType<Button>().Single(x => x.Text == text).PerformClick();

        /// <summary>
        /// Runs the action of the drawn element whose label reads the text, or whose tooltip or action method is named so.
        /// </summary>
        public void Click(string name, int index = 0) => Find(name).ElementAt(index).Action();

        public IEnumerable<MapElement> Find(string name) => Find(text => text == name, name);

        public IEnumerable<MapElement> Find(Func<string, bool> label, string name = null) => Elements(Screen.RootElement).Where(x => x.Action != null &&
            (x.Tooltip?.StartsWith(name ?? "\0") == true || x.Action.Method.Name == name || x.MapElements.OfType<MapLabel>().Any(l => l.Text != null && label(l.Text))));

        /// <summary>
        /// Runs the action of the drawn picture that shows this resource (the placeholder pictures differ in size or colour).
        /// </summary>
        public void ClickImage(Bitmap resource) => Elements(Screen.RootElement).OfType<MapImage>()
            .First(x => x.Action != null && x.Image is Bitmap image && image.Size == resource.Size
                && image.GetPixel(image.Width / 2, image.Height / 2) == resource.GetPixel(resource.Width / 2, resource.Height / 2)).Action();

        /// <summary>
        /// Runs code that may show a message box, closing the box it opens.
        /// </summary>
        public static void DismissingMessageBoxes(Action action)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(x => !(x is UI._base.BaseScreen)).ToList().ForEach(x => x.Close());
                timer.Start();
                action();
            }
        }

        public void Key(Keys key) => typeof(Control).GetMethod("OnKeyUp", Private).Invoke(Canvas, new object[] { new KeyEventArgs(key) });

        public IEnumerable<string> Labels() => Elements(Screen.RootElement).OfType<MapLabel>().Select(x => x.Text);

        /// <summary>
        /// A left click at the element's drawn place on the form, as the mouse gives it.
        /// </summary>
        public void ClickAt(MapElement target)
        {
            var place = Place(Screen.RootElement, target, Point.Empty).Value;
            var client = Canvas.ClientSize;
            var scale = Math.Min(client.Width / 1310f, client.Height / 1060f);
            var x = (client.Width - 1310 * scale) / 2 + (place.X + target.Size.Width / 2) * scale;
            var y = (client.Height - 1060 * scale) / 2 + (place.Y + target.Size.Height / 2) * scale;
            typeof(Control).GetMethod("OnMouseClick", Private).Invoke(Canvas, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
        }

        private static Point? Place(MapElement element, MapElement target, Point origin)
        {
            var at = new Point(origin.X + element.Offset.X, origin.Y + element.Offset.Y);
            return element == target ? at : element.MapElements.Select(x => Place(x, target, at)).FirstOrDefault(x => x != null);
        }

        public IEnumerable<MapElement> Elements() => Elements(Screen.RootElement);

        private static IEnumerable<MapElement> Elements(MapElement element) =>
            new[] { element }.Concat(element.MapElements.SelectMany(Elements));

        public void Dispose()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray()) form.Hide();
        }
    }
}
