namespace OffsetPath
{
    /// <summary>
    /// Projection interval [min, max] on an axis. A new interval is empty (min above max), so a union into
    /// it gives the other interval.
    /// </summary>
    public class Interval
    {
        public double min = double.PositiveInfinity;

        public double max = double.NegativeInfinity;

        public Interval()
        {
        }

        /// <summary>
        /// Extends this interval to cover other as well.
        /// </summary>
        public void Include(Interval other)
        {
            min = System.Math.Min(min, other.min);
            max = System.Math.Max(max, other.max);
        }
    }
}
