namespace OffsetPath
{
    /// <summary>
    /// Random values in the range [min, max]. All instances share one generator.
    /// </summary>
    public class ClassAm
    {
        private static readonly System.Random random = new System.Random();

        private readonly double min;

        private readonly double max;

        public ClassAm(double min, double max)
        {
            this.min = min;
            this.max = max;
        }

        public double MethodA()
        {
            return min + random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Whole number from min to max, both included: the range (0, 1) gives 0 or 1.
        /// </summary>
        public int d()
        {
            return random.Next((int)min, (int)max + 1);
        }
    }
}
