namespace OffsetPath
{
    /// <summary>
    /// Projection interval [a, b] on an axis. A new interval is empty (a above b), so a union into
    /// it gives the other interval.
    /// </summary>
    public class ClassAj
    {
        public double a = double.PositiveInfinity;

        public double b = double.NegativeInfinity;

        public ClassAj()
        {
        }

        /// <summary>
        /// Extends this interval to cover other as well.
        /// </summary>
        public void MethodB(ClassAj other)
        {
            a = System.Math.Min(a, other.a);
            b = System.Math.Max(b, other.b);
        }
    }
}
