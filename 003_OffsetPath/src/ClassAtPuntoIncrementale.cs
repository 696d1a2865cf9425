namespace OffsetPath
{
    /// <summary>
    /// Mutable 2D vector (a, b) = (dx, dy), Y up. Angles are in radians: c(v) and MethodB(angle)
    /// work clockwise, d(v) and c(angle) counter-clockwise.
    /// </summary>
    public class ClassAtPuntoIncrementale
    {
        public double a;

        public double b;

        public ClassAtPuntoIncrementale()
        {
        }

        public ClassAtPuntoIncrementale(double a, double b)
        {
            this.a = a;
            this.b = b;
        }

        public ClassAtPuntoIncrementale(ClassAtPuntoIncrementale other)
        {
            a = other.a;
            b = other.b;
        }

        /// <summary>
        /// Vector from start to end.
        /// </summary>
        public ClassAtPuntoIncrementale(PuntoDueD start, PuntoDueD end)
        {
            a = end.X - start.X;
            b = end.Y - start.Y;
        }

        /// <summary>
        /// Normalises to unit length; a zero vector stays zero.
        /// </summary>
        public void MethodA()
        {
            MethodA(1.0);
        }

        /// <summary>
        /// Sets the length keeping the direction; a negative length reverses the vector. A zero
        /// vector stays zero.
        /// </summary>
        public void MethodA(double length)
        {
            double current = c();
            if (current != 0.0)
            {
                d(length / current);
            }
        }

        /// <summary>
        /// Turns by −90° (right-hand normal): (1, 0) becomes (0, −1).
        /// </summary>
        public void MethodB()
        {
            double x = a;
            a = b;
            b = -x;
        }

        /// <summary>
        /// Rotates clockwise by angle.
        /// </summary>
        public void MethodB(double angle)
        {
            c(-angle);
        }

        /// <summary>
        /// Dot product.
        /// </summary>
        public double MethodB(ClassAtPuntoIncrementale other)
        {
            return a * other.a + b * other.b;
        }

        public static ClassAtPuntoIncrementale MethodB(ClassAtPuntoIncrementale first, ClassAtPuntoIncrementale second)
        {
            return new ClassAtPuntoIncrementale(first.a + second.a, first.b + second.b);
        }

        /// <summary>
        /// Length.
        /// </summary>
        public double c()
        {
            return System.Math.Sqrt(a * a + b * b);
        }

        /// <summary>
        /// Rotates counter-clockwise by angle.
        /// </summary>
        public void c(double angle)
        {
            double cos = System.Math.Cos(angle);
            double sin = System.Math.Sin(angle);
            double x = a * cos - b * sin;
            b = a * sin + b * cos;
            a = x;
        }

        /// <summary>
        /// Clockwise angle from this vector to other, in [0, 2π): (0, 1) to (1, 0) gives π/2.
        /// </summary>
        public double c(ClassAtPuntoIncrementale other)
        {
            return Wrap(-System.Math.Atan2(g(other), MethodB(other)));
        }

        public void d()
        {
            a = -a;
            b = -b;
        }

        public void d(double factor)
        {
            a *= factor;
            b *= factor;
        }

        /// <summary>
        /// Counter-clockwise angle from this vector to other, in [0, 2π): (1, 0) to (0, 1) gives
        /// π/2.
        /// </summary>
        public double d(ClassAtPuntoIncrementale other)
        {
            return Wrap(System.Math.Atan2(g(other), MethodB(other)));
        }

        /// <summary>
        /// Turns by +90° (left-hand normal): (1, 0) becomes (0, 1).
        /// </summary>
        public void e()
        {
            double x = a;
            a = -b;
            b = x;
        }

        /// <summary>
        /// Unsigned angle between the two vectors, in [0, π].
        /// </summary>
        public double e(ClassAtPuntoIncrementale other)
        {
            return System.Math.Atan2(System.Math.Abs(g(other)), MethodB(other));
        }

        public void f(ClassAtPuntoIncrementale other)
        {
            a = other.a;
            b = other.b;
        }

        /// <summary>
        /// Cross product this × other: positive when other lies counter-clockwise of this.
        /// </summary>
        public double g(ClassAtPuntoIncrementale other)
        {
            return a * other.b - b * other.a;
        }

        /// <summary>
        /// Brings an angle from [−π, π] into [0, 2π); a tiny negative angle that would round to
        /// 2π gives 0.
        /// </summary>
        private static double Wrap(double angle)
        {
            if (angle < 0.0)
            {
                angle += ClassK.ad;
            }
            return angle < ClassK.ad ? angle : 0.0;
        }
    }
}
