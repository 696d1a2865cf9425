namespace OffsetPath
{
    /// <summary>
    /// Mutable 2D vector (dx, dy), Y up. Angles are in radians: ClockwiseAngleTo(v) and RotateClockwise(angle)
    /// work clockwise, CounterClockwiseAngleTo(v) and RotateCounterClockwise(angle) counter-clockwise.
    /// </summary>
    public class Vector
    {
        public double dx;

        public double dy;

        public Vector()
        {
        }

        public Vector(double dx, double dy)
        {
            this.dx = dx;
            this.dy = dy;
        }

        public Vector(Vector other)
        {
            dx = other.dx;
            dy = other.dy;
        }

        /// <summary>
        /// Vector from start to end.
        /// </summary>
        public Vector(PuntoDueD start, PuntoDueD end)
        {
            dx = end.X - start.X;
            dy = end.Y - start.Y;
        }

        /// <summary>
        /// Normalises to unit length; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            SetLength(1.0);
        }

        /// <summary>
        /// Sets the length keeping the direction; a negative length reverses the vector. A zero
        /// vector stays zero.
        /// </summary>
        public void SetLength(double length)
        {
            double current = Length();
            if (current != 0.0)
            {
                Scale(length / current);
            }
        }

        /// <summary>
        /// Turns by −90° (right-hand normal): (1, 0) becomes (0, −1).
        /// </summary>
        public void TurnRight()
        {
            double x = dx;
            dx = dy;
            dy = -x;
        }

        /// <summary>
        /// Rotates clockwise by angle.
        /// </summary>
        public void RotateClockwise(double angle)
        {
            RotateCounterClockwise(-angle);
        }

        /// <summary>
        /// Dot product.
        /// </summary>
        public double Dot(Vector other)
        {
            return dx * other.dx + dy * other.dy;
        }

        public static Vector Add(Vector first, Vector second)
        {
            return new Vector(first.dx + second.dx, first.dy + second.dy);
        }

        /// <summary>
        /// Length.
        /// </summary>
        public double Length()
        {
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Rotates counter-clockwise by angle.
        /// </summary>
        public void RotateCounterClockwise(double angle)
        {
            double cos = System.Math.Cos(angle);
            double sin = System.Math.Sin(angle);
            double x = dx * cos - dy * sin;
            dy = dx * sin + dy * cos;
            dx = x;
        }

        /// <summary>
        /// Clockwise angle from this vector to other, in [0, 2π): (0, 1) to (1, 0) gives π/2.
        /// </summary>
        public double ClockwiseAngleTo(Vector other)
        {
            return Wrap(-System.Math.Atan2(Cross(other), Dot(other)));
        }

        public void Negate()
        {
            dx = -dx;
            dy = -dy;
        }

        public void Scale(double factor)
        {
            dx *= factor;
            dy *= factor;
        }

        /// <summary>
        /// Counter-clockwise angle from this vector to other, in [0, 2π): (1, 0) to (0, 1) gives
        /// π/2.
        /// </summary>
        public double CounterClockwiseAngleTo(Vector other)
        {
            return Wrap(System.Math.Atan2(Cross(other), Dot(other)));
        }

        /// <summary>
        /// Turns by +90° (left-hand normal): (1, 0) becomes (0, 1).
        /// </summary>
        public void TurnLeft()
        {
            double x = dx;
            dx = -dy;
            dy = x;
        }

        /// <summary>
        /// Unsigned angle between the two vectors, in [0, π].
        /// </summary>
        public double AngleBetween(Vector other)
        {
            return System.Math.Atan2(System.Math.Abs(Cross(other)), Dot(other));
        }

        public void CopyFrom(Vector other)
        {
            dx = other.dx;
            dy = other.dy;
        }

        /// <summary>
        /// Cross product this × other: positive when other lies counter-clockwise of this.
        /// </summary>
        public double Cross(Vector other)
        {
            return dx * other.dy - dy * other.dx;
        }

        /// <summary>
        /// Brings an angle from [−π, π] into [0, 2π); a tiny negative angle that would round to
        /// 2π gives 0.
        /// </summary>
        private static double Wrap(double angle)
        {
            if (angle < 0.0)
            {
                angle += Constants.twoPi;
            }
            return angle < Constants.twoPi ? angle : 0.0;
        }
    }
}
