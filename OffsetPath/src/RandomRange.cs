namespace OffsetPath
{
    /// <summary>
    /// Random values in the range [min, max]. All instances share one generator.
    /// </summary>
    public class RandomRange
    {
        private static readonly System.Random random = new System.Random();

        private readonly double min;

        private readonly double max;

        public RandomRange(double min, double max)
        {
            this.min = min;
            this.max = max;
        }

        public double NextDouble()
        {
            return min + random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Whole number from min to max, both included: the range (0, 1) gives 0 or 1.
        /// </summary>
        public int NextInt()
        {
            return random.Next((int)min, (int)max + 1);
        }
    }
}
