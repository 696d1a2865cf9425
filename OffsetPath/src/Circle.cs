namespace OffsetPath
{
    /// <summary>
    /// Circle with center and radius.
    /// </summary>
    public class Circle
    {
        public PuntoDueD center = new PuntoDueD();

        public double radius;

        /// <summary>
        /// Writes the square that bounds the circle into box.
        /// </summary>
        public void GetBoundingBox(Box box)
        {
            box.Set(center.X - radius, center.Y + radius, center.X + radius, center.Y - radius);
        }
    }
}
