namespace OffsetPath
{
    /// <summary>
    /// 2D point with an AngleStart flag. The copy constructor and CopyFrom() carry the flag; results built
    /// from coordinates alone start with it false.
    /// </summary>
    public class PuntoDueD : GeometricElement
    {
        public double X = 0.0;

        public double Y = 0.0;

        public bool AngleStart = false;

        public PuntoDueD()
        {
        }

        public PuntoDueD(Vector vector)
        {
            X = vector.dx;
            Y = vector.dy;
        }

        public PuntoDueD(PuntoDueD other)
        {
            X = other.X;
            Y = other.Y;
            AngleStart = other.AngleStart;
        }

        /// <summary>
        /// Rounding to 11 decimals strips the noise of widening float to double. For example, 0.1f
        /// widens to 0.100000001490116… and is stored as 0.10000000149. The plain assignments above
        /// are overwritten.
        /// </summary>
        public PuntoDueD(float x, float y, bool angleStart = false)
        {
            X = x;
            Y = y;
            X = System.Math.Round(x, 11);
            Y = System.Math.Round(y, 11);
            AngleStart = angleStart;
        }

        public PuntoDueD(double x, double y, bool angleStart = false)
        {
            X = x;
            Y = y;
            AngleStart = angleStart;
        }

        /// <summary>
        /// Moves the point onto the infinite line through line.startPoint along line.direction. The factor is
        /// divided by the squared length of line.direction, so a zero direction vector gives a non-finite
        /// result.
        /// </summary>
        public void ProjectOntoLine(Line line)
        {
            var offset = new Vector(line.startPoint, this);
            var factor = offset.Dot(line.direction) / (line.direction.dx * line.direction.dx + line.direction.dy * line.direction.dy);
            var projection = new Vector(line.direction);
            projection.dx = projection.dx * factor;
            projection.dy = projection.dy * factor;
            Set(line.startPoint.X + projection.dx, line.startPoint.Y + projection.dy);
        }

        public double ScalarProjection(Vector vector)
        {
            var position = new Vector(X, Y);
            return position.Dot(vector) / vector.Length();
        }

        public void Scale(double factor)
        {
            X *= factor;
            Y *= factor;
        }

        /// <summary>
        /// Midpoint: (0,0) and (4,2) give (2,1).
        /// </summary>
        public PuntoDueD Midpoint(PuntoDueD other)
        {
            return new PuntoDueD((X + other.X) / 2.0, (Y + other.Y) / 2.0);
        }

        public void Set(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Returns the difference first − second; Add below returns the sum. Neither keeps
        /// AngleStart.
        /// </summary>
        public static PuntoDueD Subtract(PuntoDueD first, PuntoDueD second)
        {
            return new PuntoDueD(first.X - second.X, first.Y - second.Y);
        }

        /// <summary>
        /// Bounded projection onto the segment. Before the start it returns false with beyondEnd
        /// false; past the end it returns false with beyondEnd true. On success result is
        /// overwritten and beyondEnd is left as it was. Both end points count as on the segment.
        /// </summary>
        public bool ProjectOntoSegment(Line line, PuntoDueD result, ref bool beyondEnd)
        {
            var offset = new Vector(X - line.startPoint.X, Y - line.startPoint.Y);
            var distance = offset.Dot(line.direction);
            if (distance < 0.0)
            {
                beyondEnd = false;
                return false;
            }
            var length = line.direction.Length();
            distance /= length;
            if (distance > length)
            {
                beyondEnd = true;
                return false;
            }
            var ratio = distance / length;
            var step = new Vector(line.direction);
            step.Scale(ratio);
            result.Set(line.startPoint.X + step.dx, line.startPoint.Y + step.dy);
            return true;
        }

        public void NegateX()
        {
            X = -X;
        }

        public double ScalarProjection(Line line)
        {
            var offset = new Vector(line.startPoint, this);
            return offset.Dot(line.direction) / line.direction.Length();
        }

        public PuntoDueD Plus(Vector vector)
        {
            return new PuntoDueD(X + vector.dx, Y + vector.dy);
        }

        public void Divide(double divisor)
        {
            X /= divisor;
            Y /= divisor;
        }

        /// <summary>
        /// Compares each coordinate relative to this point's value against Constants.epsilon, so
        /// a.NearlyEquals(b) and b.NearlyEquals(a) can differ. A zero coordinate matches only an exact zero:
        /// 0 against 1e-20 is unequal.
        /// </summary>
        public bool NearlyEquals(PuntoDueD other)
        {
            bool sameX = X == 0.0 ? other.X == 0.0 : System.Math.Abs((other.X - X) / X) < Constants.epsilon;
            return sameX && (Y == 0.0 ? other.Y == 0.0 : System.Math.Abs((other.Y - Y) / Y) < Constants.epsilon);
        }

        public static PuntoDueD Add(PuntoDueD first, PuntoDueD second)
        {
            return new PuntoDueD(first.X + second.X, first.Y + second.Y);
        }

        public void NegateY()
        {
            Y = -Y;
        }

        /// <summary>
        /// Euclidean distance: (0,0) to (3,4) is 5.
        /// </summary>
        public override double DistanceTo(PuntoDueD other)
        {
            var deltaX = X - other.X;
            var deltaY = Y - other.Y;
            return System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        public Vector VectorTo(PuntoDueD other)
        {
            return new Vector(other.X - X, other.Y - Y);
        }

        public void CopyFrom(PuntoDueD other)
        {
            X = other.X;
            Y = other.Y;
            AngleStart = other.AngleStart;
        }

        public override void GetBounds(Box box)
        {
            box.Include(this);
        }

        ~PuntoDueD() { }

        /// <summary>
        /// A point spans a zero-width range with both ends equal.
        /// </summary>
        public override void ProjectOntoLine(Line line, Interval range)
        {
            range.min = ScalarProjection(line);
            range.max = range.min;
        }

        public override void ProjectOntoAxis(Vector vector, Interval range)
        {
            range.min = ScalarProjection(vector);
            range.max = range.min;
        }

        /// <summary>
        /// Snaps each coordinate to the nearest multiple of grid.GetTolerance(), with halves rounding
        /// away from zero. With step 0.5, 0.25 becomes 0.5 and -1.3 becomes -1.5. A zero step makes
        /// the coordinates NaN.
        /// </summary>
        public override void SnapToGrid(Settings grid)
        {
            var stepsX = System.Math.Abs(X / grid.GetTolerance()) + 0.5;
            stepsX = System.Math.Floor(stepsX);
            if (X < 0.0)
            {
                X = -stepsX * grid.GetTolerance();
            }
            else
            {
                X = stepsX * grid.GetTolerance();
            }
            var stepsY = System.Math.Abs(Y / grid.GetTolerance()) + 0.5;
            stepsY = System.Math.Floor(stepsY);
            if (Y < 0.0)
            {
                Y = -stepsY * grid.GetTolerance();
                return;
            }
            Y = stepsY * grid.GetTolerance();
        }

        public override void Scale(double factor, PuntoDueD origin)
        {
            var offset = new Vector(origin, this);
            offset.Scale(factor);
            X = origin.X + offset.dx;
            Y = origin.Y + offset.dy;
        }

        public override void Translate(Vector vector)
        {
            X += vector.dx;
            Y += vector.dy;
        }

        /// <summary>
        /// Same arithmetic as the bounded projection but with no range check, so the foot may lie
        /// beyond either end. ReflectThrough is then applied with that foot as its centre.
        /// </summary>
        public override void Mirror(Line line)
        {
            var offset = new Vector(line.startPoint, this);
            var length = line.direction.Length();
            var distance = offset.Dot(line.direction) / length;
            var ratio = distance / length;
            var step = new Vector(line.direction);
            step.Scale(ratio);
            var foot = new PuntoDueD(line.startPoint.Plus(step));
            ReflectThrough(foot);
        }

        /// <summary>
        /// AngleStart is copied from a point built from coordinates alone, so ReflectThrough and Mirror always leave
        /// it false.
        /// </summary>
        public override void ReflectThrough(PuntoDueD center)
        {
            var offset = new Vector(this, center);
            CopyFrom(center.Plus(offset));
        }

        public override void Rotate(double factor, PuntoDueD origin)
        {
            var offset = new Vector(origin, this);
            offset.RotateClockwise(factor);
            X = origin.X + offset.dx;
            Y = origin.Y + offset.dy;
        }
    }
}
