namespace OffsetPath
{
    /// <summary>
    /// Circle with centre a and radius b.
    /// </summary>
    public class ClassG
    {
        public PuntoDueD a = new PuntoDueD();

        public double b;

        /// <summary>
        /// Writes the square that bounds the circle into box.
        /// </summary>
        public void f(ClassAb box)
        {
            box.MethodA(a.X - b, a.Y + b, a.X + b, a.Y - b);
        }
    }
}
