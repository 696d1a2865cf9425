using System.Drawing;

namespace OffsetPath
{
    /// <summary>
    /// Maps between world coordinates and screen pixels: world = c + pixel / f, and pixel = (world
    /// − c) · f.
    /// </summary>
    public class ClassT
    {
        public bool a = false;

        public bool b = true;

        public PuntoDueD c = new PuntoDueD(0.0, 0.0);

        public ClassAb d = new ClassAb(0.0, 0.0, 0.0, 0.0);

        public ClassAb e = new ClassAb(0.0, 0.0, 0.0, 0.0);

        public PuntoDueD f = new PuntoDueD(0.0, 0.0);

        public Rectangle g = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Recomputes scale f and origin c from window g and world box d. Call it again after d or
        /// g changes, because the mapping methods read only f and c.
        /// </summary>
        public void MethodA()
        {
            e.g(d);
            var viewRatio = g.Width / (float)g.Height;
            var worldRatio = (float)d.l() / (float)d.n();
            // One scale serves both axes and fits the tighter dimension, while e widens along the
            // other. Example: an 800×400 view (ratio 2) over a 100×100 box uses 400/100 = 4 pixels
            // per unit and calls e.MethodB(2).
            if (worldRatio >= viewRatio)
            {
                f.X = g.Width / (float)d.l();
                f.Y = f.X;
                e.e(worldRatio / viewRatio);
            }
            else
            {
                f.Y = g.Height / (float)d.n();
                f.X = f.Y;
                e.MethodB(viewRatio / worldRatio);
            }
            if (a)
            {
                f.X = -f.X;
            }
            // b defaults to true, so world Y runs opposite to screen Y.
            if (b)
            {
                f.Y = -f.Y;
            }
            var worldCenter = d.MethodB();
            var screenCenter = new Point(g.X + g.Width / 2, g.Y + g.Height / 2);
            // Chosen so the centre pixel maps back to the centre of d. Integer division truncates
            // the centre for odd sizes.
            c.X = worldCenter.X - screenCenter.X / f.X;
            c.Y = worldCenter.Y - screenCenter.Y / f.Y;
        }

        /// <summary>
        /// Converts a pixel drag to world units, including any axis flips.
        /// </summary>
        public void MethodA(ClassAtPuntoIncrementale screenDelta)
        {
            d.p(new ClassAtPuntoIncrementale(screenDelta.a / f.X, screenDelta.b / f.Y));
        }

        public void MethodA(double factor)
        {
            d.f(factor);
        }

        public PuntoDueD MethodA(Point point)
        {
            return new PuntoDueD(c.X + point.X / f.X, c.Y + point.Y / f.Y);
        }

        public Point MethodA(PuntoDueD point)
        {
            // The int cast truncates toward zero: 2.7 becomes 2 and -2.7 becomes -2.
            return new Point((int)((point.X - c.X) * f.X), (int)((point.Y - c.Y) * f.Y));
        }

        public void MethodB(ClassAtPuntoIncrementale worldDelta)
        {
            d.p(worldDelta);
        }

        ~ClassT() { }
    }
}
