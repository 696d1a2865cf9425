namespace OffsetPath
{
    /// <summary>
    /// Data of an original arc met by a skeleton node: the direction angle in radians and the point
    /// around which the offset point is placed.
    /// </summary>
    public class AuxArc
    {
        public double CurrentAngle;

        public PuntoDueD EndPoint;
    }
}
