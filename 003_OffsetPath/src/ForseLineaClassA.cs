namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Straight segment: start point a plus the direction vector b (end − start, not normalised).
    /// The end point is computed from a and b, so it follows any in-place edit of either. The
    /// constructors copy what they get, so two segments never share a point or a vector.
    /// </summary>
    public class ForseLineaClassA : ClasseBaseLineaArcoClassAf
    {
        public PuntoDueD a;

        public ClassAtPuntoIncrementale b;

        public ForseLineaClassA()
        {
            a = new PuntoDueD();
            b = new ClassAtPuntoIncrementale();
        }

        public ForseLineaClassA(PuntoDueD start, PuntoDueD end)
        {
            a = new PuntoDueD(start);
            b = new ClassAtPuntoIncrementale(start, end);
        }

        public ForseLineaClassA(PuntoDueD start, ClassAtPuntoIncrementale direction)
        {
            a = new PuntoDueD(start);
            b = new ClassAtPuntoIncrementale(direction);
        }

        public ForseLineaClassA(ForseLineaClassA other) : this(other.a, other.b)
        {
        }

        /// <summary>
        /// Moves the start to the point and keeps the end.
        /// </summary>
        public void MethodA(PuntoDueD start)
        {
            MethodA(start, i());
        }

        /// <summary>
        /// The start becomes a new copy of the point, so a caller still holding the old start
        /// keeps its coordinates.
        /// </summary>
        public void MethodA(PuntoDueD start, PuntoDueD end)
        {
            a = new PuntoDueD(start);
            d(end);
        }

        /// <summary>
        /// Sets the length keeping start and direction; a negative length flips the direction.
        /// </summary>
        public void MethodA(double length)
        {
            b.MethodA(length);
        }

        /// <summary>
        /// Closest pair between the two segments: distance gets their distance (0 where they
        /// touch or cross), ownPoint and otherPoint the points on this and on other. Always true.
        /// </summary>
        public bool MethodA(ForseLineaClassA other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            distance = Closest(other, ownPoint, otherPoint);
            return true;
        }

        /// <summary>
        /// True when the point lies on the right-hand side of the line, the interior side of a
        /// clockwise outline. Points on the line, within rounding, count as on the right.
        /// </summary>
        public bool MethodB(PuntoDueD point)
        {
            double dx = point.X - a.X;
            double dy = point.Y - a.Y;
            double cross = b.a * dy - b.b * dx;
            return cross <= 1E-12 * (System.Math.Abs(b.a) + System.Math.Abs(b.b)) * (System.Math.Abs(dx) + System.Math.Abs(dy));
        }

        /// <summary>
        /// Joins this segment with the next one: this end and the start of next both move to
        /// where the two lines cross, or to the middle of the gap when the lines are parallel.
        /// </summary>
        public void MethodB(ForseLineaClassA next)
        {
            PuntoDueD joint = ClassAtAs.MethodA(this, next, out double x, out double y)
                ? new PuntoDueD(x, y)
                : i().MethodA(next.a);
            d(joint);
            next.MethodA(joint);
        }

        /// <summary>
        /// Scales the length by factor keeping the start.
        /// </summary>
        public void MethodB(double factor)
        {
            b.d(factor);
        }

        /// <summary>
        /// Distance of the point from the infinite line; the foot of the perpendicular is written
        /// into foot.
        /// </summary>
        public double MethodB(PuntoDueD point, PuntoDueD foot)
        {
            return Foot(point, foot, false);
        }

        /// <summary>
        /// Same result as MethodA(other, ...).
        /// </summary>
        public bool MethodB(ForseLineaClassA other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            distance = Closest(other, ownPoint, otherPoint);
            return true;
        }

        /// <summary>
        /// Point at fraction t along the segment: 0 gives the start, 1 the end.
        /// </summary>
        public PuntoDueD c(double t)
        {
            return new PuntoDueD(a.X + t * b.a, a.Y + t * b.b);
        }

        public void c(ForseLineaClassA other)
        {
            a = new PuntoDueD(other.a);
            b = new ClassAtPuntoIncrementale(other.b);
        }

        /// <summary>
        /// Moves the end to the point and keeps the start.
        /// </summary>
        public void d(PuntoDueD end)
        {
            b.a = end.X - a.X;
            b.b = end.Y - a.Y;
        }

        /// <summary>
        /// Distance of the point from the infinite line.
        /// </summary>
        public double e(PuntoDueD point)
        {
            return Foot(point, new PuntoDueD(), false);
        }

        public PuntoDueD p()
        {
            return c(0.5);
        }

        public override double MethodC(PuntoDueD point)
        {
            return Foot(point, new PuntoDueD(), true);
        }

        /// <summary>
        /// Resets the box to the bounds of the segment.
        /// </summary>
        public override void f(ClassAb box)
        {
            box.MethodA(a.X, a.Y, a.X, a.Y);
            box.MethodB(i());
        }

        public override void k(ForseLineaClassA line, ClassAj range)
        {
            double first = a.MethodB(line);
            double second = i().MethodB(line);
            range.a = System.Math.Min(first, second);
            range.b = System.Math.Max(first, second);
        }

        public override void l(ClassAtPuntoIncrementale axis, ClassAj range)
        {
            double first = a.MethodA(axis);
            double second = i().MethodA(axis);
            range.a = System.Math.Min(first, second);
            range.b = System.Math.Max(first, second);
        }

        public override void n(ClassAg grid)
        {
            PuntoDueD end = i();
            a.n(grid);
            end.n(grid);
            d(end);
        }

        public override void o(double factor, PuntoDueD origin)
        {
            a.o(factor, origin);
            b.d(factor);
        }

        public override void p(ClassAtPuntoIncrementale offset)
        {
            a.p(offset);
        }

        public override void q(ForseLineaClassA axis)
        {
            PuntoDueD end = i();
            a.q(axis);
            end.q(axis);
            d(end);
        }

        public override void r(PuntoDueD centre)
        {
            a.r(centre);
            b.d();
        }

        /// <summary>
        /// Rotates clockwise about origin, like PuntoDueD.GetStartPoint.
        /// </summary>
        public override void GetStartPoint(double angle, PuntoDueD origin)
        {
            a.GetStartPoint(angle, origin);
            b.MethodB(angle);
        }

        public override ClasseBaseLineaArcoClassAf MethodA()
        {
            return new ForseLineaClassA(this);
        }

        /// <summary>
        /// Appends the point where this segment meets other, end points included; parallel
        /// segments give none. Arcs answer for themselves.
        /// </summary>
        public override bool MethodB(ClasseBaseLineaArcoClassAf other, List<PuntoDueD> intersections)
        {
            if (other is ForseArco2ClassQ arc)
            {
                return arc.MethodB(this, intersections);
            }
            ForseLineaClassA line = (ForseLineaClassA)other;
            double denominator = b.a * line.b.b - b.b * line.b.a;
            if (System.Math.Abs(denominator) <= 1E-12 * b.c() * line.b.c())
            {
                return false;
            }
            double dx = line.a.X - a.X;
            double dy = line.a.Y - a.Y;
            double t = (dx * line.b.b - dy * line.b.a) / denominator;
            double u = (dx * b.b - dy * b.a) / denominator;
            if (t < 0.0 || t > 1.0 || u < 0.0 || u > 1.0)
            {
                return false;
            }
            intersections.Add(c(t));
            return true;
        }

        /// <summary>
        /// Distance of the point from the segment; the nearest point of the segment is written
        /// into nearest.
        /// </summary>
        public override double MethodD(PuntoDueD point, PuntoDueD nearest)
        {
            return Foot(point, nearest, true);
        }

        /// <summary>
        /// Distance between the two elements; the closest points are written into ownPoint and
        /// otherPoint.
        /// </summary>
        public override double e(ClasseBaseLineaArcoClassAf other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            if (other is ForseLineaClassA line)
            {
                return Closest(line, ownPoint, otherPoint);
            }
            return other.e(this, otherPoint, ownPoint);
        }

        public override double g()
        {
            return b.c();
        }

        public override PuntoDueD h()
        {
            return a;
        }

        public override PuntoDueD i()
        {
            return new PuntoDueD(a.X + b.a, a.Y + b.b);
        }

        /// <summary>
        /// Splits at the points that lie strictly inside the segment, taken in order from the
        /// start, and appends the pieces.
        /// </summary>
        public override void j(List<PuntoDueD> splitPoints, List<ClasseBaseLineaArcoClassAf> pieces)
        {
            PuntoDueD start = a;
            double last = 0.0;
            foreach (PuntoDueD point in splitPoints.OrderBy(Parameter))
            {
                double t = Parameter(point);
                if (t <= last || t >= 1.0)
                {
                    continue;
                }
                pieces.Add(new ForseLineaClassA(start, point));
                start = point;
                last = t;
            }
            pieces.Add(new ForseLineaClassA(start, i()));
        }

        /// <summary>
        /// Reverses the segment: start and end swap.
        /// </summary>
        public override void m()
        {
            a = i();
            b.d();
        }

        /// <summary>
        /// Position of the point's projection along the segment, 0 at the start and 1 at the end
        /// (0 for a zero-length segment).
        /// </summary>
        private double Parameter(PuntoDueD point)
        {
            double lengthSquared = b.a * b.a + b.b * b.b;
            return lengthSquared > 0.0 ? ((point.X - a.X) * b.a + (point.Y - a.Y) * b.b) / lengthSquared : 0.0;
        }

        private double Foot(PuntoDueD point, PuntoDueD foot, bool onSegment)
        {
            double t = Parameter(point);
            if (onSegment)
            {
                t = System.Math.Max(0.0, System.Math.Min(1.0, t));
            }
            foot.MethodA(a.X + t * b.a, a.Y + t * b.b);
            return point.MethodC(foot);
        }

        private double Closest(ForseLineaClassA other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            List<PuntoDueD> crossings = new List<PuntoDueD>();
            if (MethodB(other, crossings))
            {
                ownPoint.MethodA(crossings[0].X, crossings[0].Y);
                otherPoint.MethodA(crossings[0].X, crossings[0].Y);
                return 0.0;
            }
            double best = double.MaxValue;
            PuntoDueD foot = new PuntoDueD();
            foreach (PuntoDueD end in new[] { a, i() })
            {
                double distance = other.MethodD(end, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.MethodA(end.X, end.Y);
                    otherPoint.MethodA(foot.X, foot.Y);
                }
            }
            foreach (PuntoDueD end in new[] { other.a, other.i() })
            {
                double distance = MethodD(end, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.MethodA(foot.X, foot.Y);
                    otherPoint.MethodA(end.X, end.Y);
                }
            }
            return best;
        }
    }
}
