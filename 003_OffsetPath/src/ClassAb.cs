namespace OffsetPath
{
    /// <summary>
    /// Axis-aligned box held as two live corners: GetEndPnt() = (minX, maxY) and GetStartPoint() =
    /// (maxX, minY). A box made with ClassAb() is empty until it is set or extended: the first
    /// point or box added sets it, and it overlaps and contains nothing.
    /// </summary>
    public class ClassAb
    {
        private readonly PuntoDueD end = new PuntoDueD();

        private readonly PuntoDueD start = new PuntoDueD();

        private bool empty;

        public ClassAb()
        {
            empty = true;
        }

        /// <summary>
        /// Box spanned by two opposite corners, given in any order.
        /// </summary>
        public ClassAb(double x1, double y1, double x2, double y2)
        {
            MethodA(x1, y1, x2, y2);
        }

        /// <summary>
        /// Corner (maxX, minY). Callers may move it in place; d(this) then restores the order.
        /// </summary>
        public PuntoDueD GetStartPoint()
        {
            return start;
        }

        /// <summary>
        /// Corner (minX, maxY). Callers may move it in place; d(this) then restores the order.
        /// </summary>
        public PuntoDueD GetEndPnt()
        {
            return end;
        }

        /// <summary>
        /// Sets the box from two opposite corners, given in any order.
        /// </summary>
        public void MethodA(double x1, double y1, double x2, double y2)
        {
            end.MethodA(System.Math.Min(x1, x2), System.Math.Max(y1, y2));
            start.MethodA(System.Math.Max(x1, x2), System.Math.Min(y1, y2));
            empty = false;
        }

        /// <summary>
        /// Centre point.
        /// </summary>
        public PuntoDueD MethodB()
        {
            return new PuntoDueD((e() + o()) / 2.0, (k() + f()) / 2.0);
        }

        /// <summary>
        /// Scales the width by factor about the centre.
        /// </summary>
        public void MethodB(double factor)
        {
            double centre = (e() + o()) / 2.0;
            double half = l() * factor / 2.0;
            MethodA(centre - half, k(), centre + half, f());
        }

        /// <summary>
        /// Extends the box to include the point; an empty box becomes the point itself. Corners
        /// moved out of order are put back in order.
        /// </summary>
        public void MethodB(PuntoDueD point)
        {
            if (empty)
            {
                MethodA(point.X, point.Y, point.X, point.Y);
                return;
            }
            MethodA(System.Math.Min(System.Math.Min(end.X, start.X), point.X),
                System.Math.Min(System.Math.Min(end.Y, start.Y), point.Y),
                System.Math.Max(System.Math.Max(end.X, start.X), point.X),
                System.Math.Max(System.Math.Max(end.Y, start.Y), point.Y));
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool MethodB(ClassAb other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Size as a point (width, height).
        /// </summary>
        public PuntoDueD d()
        {
            return new PuntoDueD(l(), n());
        }

        /// <summary>
        /// True if the point lies inside the box or on its border.
        /// </summary>
        public bool d(PuntoDueD point)
        {
            return !empty && point.X >= e() && point.X <= o() && point.Y >= k() && point.Y <= f();
        }

        /// <summary>
        /// Extends the box to include other; d(this) puts corners moved out of order back in order.
        /// </summary>
        public void d(ClassAb other)
        {
            if (other.empty)
            {
                return;
            }
            MethodB(other.end);
            MethodB(other.start);
        }

        /// <summary>
        /// Minimum X (left).
        /// </summary>
        public double e()
        {
            return end.X;
        }

        /// <summary>
        /// Scales the height by factor about the centre.
        /// </summary>
        public void e(double factor)
        {
            double centre = (k() + f()) / 2.0;
            double half = n() * factor / 2.0;
            MethodA(e(), centre - half, o(), centre + half);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool e(ClassAb other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Maximum Y (top).
        /// </summary>
        public double f()
        {
            return end.Y;
        }

        /// <summary>
        /// Scales both sides by factor about the centre.
        /// </summary>
        public void f(double factor)
        {
            MethodB(factor);
            e(factor);
        }

        /// <summary>
        /// Copies other.
        /// </summary>
        public void g(ClassAb other)
        {
            MethodA(other.e(), other.k(), other.o(), other.f());
            empty = other.empty;
        }

        /// <summary>
        /// Moves every side outward by margin.
        /// </summary>
        public void h(double margin)
        {
            MethodA(e() - margin, k() - margin, o() + margin, f() + margin);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool h(ClassAb other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// True if the boxes overlap or touch.
        /// </summary>
        public bool i(ClassAb other)
        {
            return Overlaps(other);
        }

        /// <summary>
        /// Minimum Y (bottom).
        /// </summary>
        public double k()
        {
            return start.Y;
        }

        /// <summary>
        /// Width.
        /// </summary>
        public double l()
        {
            return o() - e();
        }

        /// <summary>
        /// Height.
        /// </summary>
        public double n()
        {
            return f() - k();
        }

        /// <summary>
        /// Maximum X (right).
        /// </summary>
        public double o()
        {
            return start.X;
        }

        public void p(ClassAtPuntoIncrementale offset)
        {
            end.p(offset);
            start.p(offset);
        }

        private bool Overlaps(ClassAb other)
        {
            return !empty && !other.empty && e() <= other.o() && other.e() <= o() && k() <= other.f() && other.k() <= f();
        }
    }
}
