using System.Drawing;

namespace OffsetPath
{
    /// <summary>
    /// Maps between world coordinates and screen pixels: world = origin + pixel / scale, and pixel = (world
    /// − origin) · scale.
    /// </summary>
    public class ViewTransform
    {
        public bool flipX = false;

        public bool flipY = true;

        public PuntoDueD origin = new PuntoDueD(0.0, 0.0);

        public Box worldBox = new Box(0.0, 0.0, 0.0, 0.0);

        public Box fittedBox = new Box(0.0, 0.0, 0.0, 0.0);

        public PuntoDueD scale = new PuntoDueD(0.0, 0.0);

        public Rectangle viewport = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Recomputes scale and origin from window viewport and world box worldBox. Call it again after worldBox or
        /// viewport changes, because the mapping methods read only scale and origin.
        /// </summary>
        public void UpdateMapping()
        {
            fittedBox.CopyFrom(worldBox);
            var viewRatio = viewport.Width / (float)viewport.Height;
            var worldRatio = (float)worldBox.Width() / (float)worldBox.Height();
            // One scale serves both axes and fits the tighter dimension, while fittedBox widens along the
            // other. Example: an 800×400 view (ratio 2) over a 100×100 box uses 400/100 = 4 pixels
            // per unit and calls fittedBox.ScaleWidth(2).
            if (worldRatio >= viewRatio)
            {
                scale.X = viewport.Width / (float)worldBox.Width();
                scale.Y = scale.X;
                fittedBox.ScaleHeight(worldRatio / viewRatio);
            }
            else
            {
                scale.Y = viewport.Height / (float)worldBox.Height();
                scale.X = scale.Y;
                fittedBox.ScaleWidth(viewRatio / worldRatio);
            }
            if (flipX)
            {
                scale.X = -scale.X;
            }
            // flipY defaults to true, so world Y runs opposite to screen Y.
            if (flipY)
            {
                scale.Y = -scale.Y;
            }
            var worldCenter = worldBox.GetCenter();
            var screenCenter = new Point(viewport.X + viewport.Width / 2, viewport.Y + viewport.Height / 2);
            // Chosen so the centre pixel maps back to the centre of worldBox. Integer division truncates
            // the centre for odd sizes.
            origin.X = worldCenter.X - screenCenter.X / scale.X;
            origin.Y = worldCenter.Y - screenCenter.Y / scale.Y;
        }

        /// <summary>
        /// Converts a pixel drag to world units, including any axis flips.
        /// </summary>
        public void PanByPixels(Vector screenDelta)
        {
            worldBox.Translate(new Vector(screenDelta.dx / scale.X, screenDelta.dy / scale.Y));
        }

        public void Zoom(double factor)
        {
            worldBox.Scale(factor);
        }

        public PuntoDueD ToWorld(Point point)
        {
            return new PuntoDueD(origin.X + point.X / scale.X, origin.Y + point.Y / scale.Y);
        }

        public Point ToScreen(PuntoDueD point)
        {
            // The int cast truncates toward zero: 2.7 becomes 2 and -2.7 becomes -2.
            return new Point((int)((point.X - origin.X) * scale.X), (int)((point.Y - origin.Y) * scale.Y));
        }

        public void PanByWorldUnits(Vector worldDelta)
        {
            worldBox.Translate(worldDelta);
        }

        ~ViewTransform() { }
    }
}
