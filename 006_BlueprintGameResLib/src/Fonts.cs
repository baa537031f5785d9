using System;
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
            return collection.Families[0];
        }
    }
}
