namespace OffsetPath
{
    /// <summary>
    /// Numeric constants: epsilon is the small value used for relative point comparison and as the
    /// default geometric tolerance; the others are angle constants in radians.
    /// </summary>
    public static class Constants
    {
        public const double epsilon = 1E-09;

        public const double pi = System.Math.PI;

        /// <summary>
        /// Degrees to radians.
        /// </summary>
        public const double toRadian = System.Math.PI / 180.0;

        public const double twoPi = 2.0 * System.Math.PI;

        /// <summary>
        /// Radians to degrees.
        /// </summary>
        public const double toDegree = 180.0 / System.Math.PI;
    }
}
