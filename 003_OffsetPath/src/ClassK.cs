namespace OffsetPath
{
    /// <summary>
    /// Numeric constants: e is the small epsilon used for relative point comparison and as the
    /// default geometric tolerance; the others are angle constants in radians.
    /// </summary>
    public static class ClassK
    {
        public const double e = 1E-09;

        public const double s = System.Math.PI;

        /// <summary>
        /// Degrees to radians.
        /// </summary>
        public const double u = System.Math.PI / 180.0;

        public const double ad = 2.0 * System.Math.PI;

        /// <summary>
        /// Radians to degrees.
        /// </summary>
        public const double toDegree = 180.0 / System.Math.PI;
    }
}
