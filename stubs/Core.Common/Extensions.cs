// Replacement for the outside library Core.Common, which no package registry serves.
// Written from its callers in this game: only the members they call, each doing the real work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace Core.Common
{
    public static class ImageExtensions
    {
        public static Image ResizeImage(this Image image, Size size) => ResizeImage(image, size.Width, size.Height);

        public static Image ResizeImage(this Image image, float scale) =>
            ResizeImage(image, (int)Math.Round(image.Width * scale), (int)Math.Round(image.Height * scale));

        public static Image ResizeImage(this Image image, int width, int height)
        {
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, result.Width, result.Height);
            }
            return result;
        }

        public static Image CombineWith(this Image image, Image overlay, Point offset = default)
        {
            var result = new Bitmap(image.Width, image.Height);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                if (overlay != null)
                    graphics.DrawImage(overlay, offset.X, offset.Y, overlay.Width, overlay.Height);
            }
            return result;
        }
    }

    public static class StringExtensions
    {
        public static string ToCurrency(this int value) => value.ToString("$#,##0", CultureInfo.InvariantCulture);
    }

    public static class IntegerExtensions
    {
    }

    public static class ArrayExtensions
    {
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }

    public static class DictionaryExtensions
    {
        public static TValue ValueIfExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue fallback) =>
            dictionary != null && dictionary.TryGetValue(key, out var value) ? value : fallback;

        public static TValue? ValueIfExistsNullable<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue? fallback = null)
            where TValue : struct =>
            dictionary != null && dictionary.TryGetValue(key, out var value) ? value : fallback;
    }

    public static class PointExtensions
    {
        public static Point Add(this Point point, Point other) => new Point(point.X + other.X, point.Y + other.Y);

        public static Point FindOffsetIn(this Size inner, Size outer) =>
            new Point((outer.Width - inner.Width) / 2, (outer.Height - inner.Height) / 2);
    }

    public static class ColorExtensions
    {
        public static Color ProgressToNewColor(Color from, Color to, float progress)
        {
            progress = Math.Max(0f, Math.Min(1f, progress));
            int Blend(int a, int b) => (int)Math.Round(a + (b - a) * progress);
            return Color.FromArgb(Blend(from.A, to.A), Blend(from.R, to.R), Blend(from.G, to.G), Blend(from.B, to.B));
        }
    }

    public static class StrongEnum
    {
        public static IEnumerable<T> AllValues<T>() where T : struct, Enum => Enum.GetValues(typeof(T)).Cast<T>();
    }
}
