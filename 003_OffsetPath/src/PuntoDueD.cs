namespace OffsetPath
{
    /// <summary>
    /// 2D point with an AngleStart flag. The copy constructor and e() carry the flag; results built
    /// from coordinates alone start with it false.
    /// </summary>
    public class PuntoDueD : ClassAk
    {
        public double X = 0.0;

        public double Y = 0.0;

        public bool AngleStart = false;

        public PuntoDueD()
        {
        }

        public PuntoDueD(ClassAtPuntoIncrementale vector)
        {
            X = vector.a;
            Y = vector.b;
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
        public PuntoDueD(float x0, float y, bool angleStart = false)
        {
            X = x0;
            Y = y;
            X = System.Math.Round(x0, 11);
            Y = System.Math.Round(y, 11);
            AngleStart = angleStart;
        }

        public PuntoDueD(double x0, double y, bool angleStart = false)
        {
            X = x0;
            Y = y;
            AngleStart = angleStart;
        }

        /// <summary>
        /// Moves the point onto the infinite line through line.a along line.b. The factor is
        /// divided by the squared length of line.b, so a zero direction vector gives a non-finite
        /// result.
        /// </summary>
        public void MethodA(ForseLineaClassA line)
        {
            var offset = new ClassAtPuntoIncrementale(line.a, this);
            var factor = offset.MethodB(line.b) / (line.b.a * line.b.a + line.b.b * line.b.b);
            var projection = new ClassAtPuntoIncrementale(line.b);
            projection.a = projection.a * factor;
            projection.b = projection.b * factor;
            MethodA(line.a.X + projection.a, line.a.Y + projection.b);
        }

        public double MethodA(ClassAtPuntoIncrementale vector)
        {
            var position = new ClassAtPuntoIncrementale(X, Y);
            return position.MethodB(vector) / vector.c();
        }

        public void MethodA(double factor)
        {
            X *= factor;
            Y *= factor;
        }

        /// <summary>
        /// Midpoint: (0,0) and (4,2) give (2,1).
        /// </summary>
        public PuntoDueD MethodA(PuntoDueD other)
        {
            return new PuntoDueD((X + other.X) / 2.0, (Y + other.Y) / 2.0);
        }

        public void MethodA(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Returns the difference first − second; MethodB below returns the sum. Neither keeps
        /// AngleStart.
        /// </summary>
        public static PuntoDueD MethodA(PuntoDueD first, PuntoDueD second)
        {
            return new PuntoDueD(first.X - second.X, first.Y - second.Y);
        }

        /// <summary>
        /// Bounded projection onto the segment. Before the start it returns false with beyondEnd
        /// false; past the end it returns false with beyondEnd true. On success result is
        /// overwritten and beyondEnd is left as it was. Both end points count as on the segment.
        /// </summary>
        public bool MethodA(ForseLineaClassA line, PuntoDueD result, ref bool beyondEnd)
        {
            var offset = new ClassAtPuntoIncrementale(X - line.a.X, Y - line.a.Y);
            var distance = offset.MethodB(line.b);
            if (distance < 0.0)
            {
                beyondEnd = false;
                return false;
            }
            var length = line.b.c();
            distance /= length;
            if (distance > length)
            {
                beyondEnd = true;
                return false;
            }
            var ratio = distance / length;
            var step = new ClassAtPuntoIncrementale(line.b);
            step.d(ratio);
            result.MethodA(line.a.X + step.a, line.a.Y + step.b);
            return true;
        }

        public void MethodB()
        {
            X = -X;
        }

        public double MethodB(ForseLineaClassA line)
        {
            var offset = new ClassAtPuntoIncrementale(line.a, this);
            return offset.MethodB(line.b) / line.b.c();
        }

        public PuntoDueD MethodB(ClassAtPuntoIncrementale vector)
        {
            return new PuntoDueD(X + vector.a, Y + vector.b);
        }

        public void MethodB(double divisor)
        {
            X /= divisor;
            Y /= divisor;
        }

        /// <summary>
        /// Compares each coordinate relative to this point's value against ClassK.e, so
        /// a.MethodB(b) and b.MethodB(a) can differ. A zero coordinate matches only an exact zero:
        /// 0 against 1e-20 is unequal.
        /// </summary>
        public bool MethodB(PuntoDueD other)
        {
            bool sameX = X == 0.0 ? other.X == 0.0 : System.Math.Abs((other.X - X) / X) < ClassK.e;
            return sameX && (Y == 0.0 ? other.Y == 0.0 : System.Math.Abs((other.Y - Y) / Y) < ClassK.e);
        }

        public static PuntoDueD MethodB(PuntoDueD first, PuntoDueD second)
        {
            return new PuntoDueD(first.X + second.X, first.Y + second.Y);
        }

        public void c()
        {
            Y = -Y;
        }

        /// <summary>
        /// Euclidean distance: (0,0) to (3,4) is 5.
        /// </summary>
        public override double MethodC(PuntoDueD other)
        {
            var deltaX = X - other.X;
            var deltaY = Y - other.Y;
            return System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        public ClassAtPuntoIncrementale d(PuntoDueD other)
        {
            return new ClassAtPuntoIncrementale(other.X - X, other.Y - Y);
        }

        public void e(PuntoDueD other)
        {
            X = other.X;
            Y = other.Y;
            AngleStart = other.AngleStart;
        }

        public override void f(ClassAb box)
        {
            box.MethodB(this);
        }

        ~PuntoDueD() { }

        /// <summary>
        /// A point spans a zero-width range with both ends equal.
        /// </summary>
        public override void k(ForseLineaClassA line, ClassAj range)
        {
            range.a = MethodB(line);
            range.b = range.a;
        }

        public override void l(ClassAtPuntoIncrementale vector, ClassAj range)
        {
            range.a = MethodA(vector);
            range.b = range.a;
        }

        /// <summary>
        /// Snaps each coordinate to the nearest multiple of grid.MethodB(), with halves rounding
        /// away from zero. With step 0.5, 0.25 becomes 0.5 and -1.3 becomes -1.5. A zero step makes
        /// the coordinates NaN.
        /// </summary>
        public override void n(ClassAg grid)
        {
            var stepsX = System.Math.Abs(X / grid.MethodB()) + 0.5;
            stepsX = System.Math.Floor(stepsX);
            if (X < 0.0)
            {
                X = -stepsX * grid.MethodB();
            }
            else
            {
                X = stepsX * grid.MethodB();
            }
            var stepsY = System.Math.Abs(Y / grid.MethodB()) + 0.5;
            stepsY = System.Math.Floor(stepsY);
            if (Y < 0.0)
            {
                Y = -stepsY * grid.MethodB();
                return;
            }
            Y = stepsY * grid.MethodB();
        }

        public override void o(double factor, PuntoDueD origin)
        {
            var offset = new ClassAtPuntoIncrementale(origin, this);
            offset.d(factor);
            X = origin.X + offset.a;
            Y = origin.Y + offset.b;
        }

        public override void p(ClassAtPuntoIncrementale vector)
        {
            X += vector.a;
            Y += vector.b;
        }

        /// <summary>
        /// Same arithmetic as the bounded projection but with no range check, so the foot may lie
        /// beyond either end. r is then applied with that foot as its centre.
        /// </summary>
        public override void q(ForseLineaClassA line)
        {
            var offset = new ClassAtPuntoIncrementale(line.a, this);
            var length = line.b.c();
            var distance = offset.MethodB(line.b) / length;
            var ratio = distance / length;
            var step = new ClassAtPuntoIncrementale(line.b);
            step.d(ratio);
            var foot = new PuntoDueD(line.a.MethodB(step));
            r(foot);
        }

        /// <summary>
        /// AngleStart is copied from a point built from coordinates alone, so r and q always leave
        /// it false.
        /// </summary>
        public override void r(PuntoDueD center)
        {
            var offset = new ClassAtPuntoIncrementale(this, center);
            e(center.MethodB(offset));
        }

        public override void GetStartPoint(double factor, PuntoDueD origin)
        {
            var offset = new ClassAtPuntoIncrementale(origin, this);
            offset.MethodB(factor);
            X = origin.X + offset.a;
            Y = origin.Y + offset.b;
        }
    }
}
