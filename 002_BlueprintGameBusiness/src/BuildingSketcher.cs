using System.Drawing;
using BlueprintGame.Entities.Buildings;

namespace BlueprintGame.Business
{
    public class BuildingSketcher
    {
        public Image CreateSketch(Floor floor, Room[] personsInRooms, Size size) => new Bitmap(size.Width, size.Height);

        public Image CreateSketchUnscaled(Floor floor, Room[] personsInRooms) => new Bitmap(1300, 900);
    }
}
