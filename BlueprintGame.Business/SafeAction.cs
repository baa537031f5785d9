/*
 * Rotates a bitmap about its centre by the given angle, drawing it onto a new bitmap of the same
 * size. Both methods have the same body. Each moves the origin to the centre, rotates, moves it
 * back, and then draws the source at the top-left.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BlueprintGame.Business
{
    public class SafeAction
    {
        private Graphics g;
        private Bitmap img;

        public Bitmap RotateImageAdd(Bitmap bmp, float angle)
        {
            // The output keeps the input's width and height, so rotated corners that pass the
            // edges are cut off.
            Bitmap rotatedImage = new Bitmap(bmp.Width, bmp.Height);

            using (Graphics g = Graphics.FromImage(rotatedImage))
            {
                // Integer division sets the pivot, so a 5 by 5 image turns about (2, 2).
                g.TranslateTransform(bmp.Width / 2, bmp.Height / 2);
                g.RotateTransform(angle);
                g.TranslateTransform(-bmp.Width / 2, -bmp.Height / 2);
                g.DrawImage(bmp, new Point(0, 0));
            }

            return rotatedImage;
        }
        public Bitmap RotateImageDec(Bitmap bmp, float angle)
        {
            Bitmap rotatedImage = new Bitmap(bmp.Width, bmp.Height);

            using (Graphics g = Graphics.FromImage(rotatedImage))
            {
                g.TranslateTransform(bmp.Width / 2, bmp.Height / 2);
                g.RotateTransform(angle);
                g.TranslateTransform(-bmp.Width / 2, -bmp.Height / 2);
                g.DrawImage(bmp, new Point(0, 0));
            }

            return rotatedImage;
        }
    }

}
