using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.ResLib
{
    /// <summary>
    /// The game's fonts, each loaded once from its font resource.
    /// </summary>
    public static class Fonts
    {
        // The families stop working once their collection is collected, so the collections are kept.
        private static readonly List<PrivateFontCollection> Collections = new List<PrivateFontCollection>();

        public static FontFamily BuxtonFont { get; } = Load(Resources.BuxtonSketch);
        public static FontFamily SketchFont { get; } = Load(Resources.Sketch_Block);
        public static FontFamily PencilPeteFont { get; } = Load(Resources.PencilPete);
        public static FontFamily HamilltonFont { get; } = Load(Resources.HAMILLTON_demo);

        private static FontFamily Load(byte[] font)
        {
            // The collection reads the font from this memory for as long as the game runs, so it is never freed.
            IntPtr memory = Marshal.AllocCoTaskMem(font.Length);
            Marshal.Copy(font, 0, memory, font.Length);
            var collection = new PrivateFontCollection();
            collection.AddMemoryFont(memory, font.Length);
            Collections.Add(collection);
            return collection.Families[0];
        }
    }
}
