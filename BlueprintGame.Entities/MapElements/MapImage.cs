/*
 * An image map element with an optional mouse-over image. Constructors without an explicit size
 * take it from the image, so a null image throws there before the body runs.
 */
using System.Drawing;

namespace BlueprintGame.Entities.MapElements
{
    public class MapImage : MapElement
    {
        public MapImage(Size size, Point offset, Image image)
            : base(size, offset)
        {
            this.Image = image;
        }

        public MapImage(Point offset, Image image)
            : base(image.Size, offset)
        {
            this.Image = image;
        }

        public MapImage(Point offset, Image image, System.Action action)
            : base(image.Size, offset)
        {
            this.Image = image;
            this.Action = action;
            this.SetAction(action);
        }

        /// <summary>
        /// Leaves Image null and Size and Offset at their default empty values.
        /// </summary>
        public MapImage()
        {
        }

        public Image Image { get; set; }

        public Image MouseOverImage { get; set; }
    }
}
