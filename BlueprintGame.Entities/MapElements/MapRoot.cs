/*
 * The top of a drawable map: a background image and a single root element whose children form the
 * rest of the tree.
 */
using System.Drawing;

namespace BlueprintGame.Entities.MapElements
{
    public class MapRoot
    {
        public MapRoot(Image backgroundImage, MapElement rootElement)
        {
            this.BackgroundImage = backgroundImage;
            this.RootElement = rootElement;
        }

        public Image BackgroundImage { get; set; }
        public MapElement RootElement { get; set; }
    }
}
