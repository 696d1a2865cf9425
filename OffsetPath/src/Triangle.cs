namespace OffsetPath
{
    /// <summary>
    /// Triangle with vertices vertexA, vertexB, vertexC, plus orientation helpers for three points (Y up).
    /// </summary>
    public class Triangle
    {
        public PuntoDueD vertexA;

        public PuntoDueD vertexB;

        public PuntoDueD vertexC;

        /// <summary>
        /// True when p0 -> p1 -> p2 turns clockwise (to the right), as at the convex corners of a
        /// clockwise outline. Collinear points give false.
        /// </summary>
        public static bool TurnsClockwise(PuntoDueD p0, PuntoDueD p1, PuntoDueD p2)
        {
            return SignedArea(p0, p1, p2) < 0.0;
        }

        /// <summary>
        /// Signed area of the triangle p0, p1, p2: positive when counter-clockwise, zero when
        /// collinear. (0,0), (1,0), (0,1) gives 0.5.
        /// </summary>
        public static double SignedArea(PuntoDueD p0, PuntoDueD p1, PuntoDueD p2)
        {
            return ((p1.X - p0.X) * (p2.Y - p0.Y) - (p1.Y - p0.Y) * (p2.X - p0.X)) / 2.0;
        }
    }
}
