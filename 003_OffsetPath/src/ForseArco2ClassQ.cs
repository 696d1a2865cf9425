namespace OffsetPath
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Circular arc on a chord: radius d, sweep sense b (true: counter-clockwise from start to
    /// end) and centre side c (true: the centre lies on the right of the chord). The arc lies on
    /// the right of the chord when b is true, so it is the shorter of the two arcs when b and c
    /// differ and the longer one when they agree.
    /// </summary>
    public class ForseArco2ClassQ : ClasseBaseLineaArcoClassAf
    {
        public bool b;

        public bool c;

        public double d;

        private ForseLineaClassA chord = new ForseLineaClassA();

        public ForseArco2ClassQ()
        {
        }

        public ForseArco2ClassQ(PuntoDueD start, PuntoDueD end, double radius, bool c, bool b)
        {
            MethodA(start, end, radius, c, b);
        }

        public ForseArco2ClassQ(ForseLineaClassA chord, double radius, bool c, bool b)
        {
            MethodA(chord, radius, c, b);
        }

        public void MethodA(ForseArco2ClassQ other)
        {
            MethodA(other.chord, other.d, other.c, other.b);
        }

        public void MethodA(ForseLineaClassA chord, double radius, bool c, bool b)
        {
            Set(new ForseLineaClassA(chord), radius, c, b);
        }

        public void MethodA(PuntoDueD start, ClassAtPuntoIncrementale chordVector, double radius, bool c, bool b)
        {
            Set(new ForseLineaClassA(start, chordVector), radius, c, b);
        }

        public void MethodA(PuntoDueD start, PuntoDueD end, double radius, bool c, bool b)
        {
            Set(new ForseLineaClassA(start, end), radius, c, b);
        }

        /// <summary>
        /// Angle in radians that the chord subtends at the centre, in [0, π]. It is the sweep of
        /// the shorter arc; the arc itself sweeps 2π minus it when b and c agree.
        /// </summary>
        public double MethodC()
        {
            return 2.0 * Math.Asin(Math.Min(1.0, chord.g() / (2.0 * d)));
        }

        /// <summary>
        /// True when the radius fits the chord, that is when it is at least half the chord
        /// length (within rounding).
        /// </summary>
        public bool MethodD()
        {
            double length = chord.g();
            return d > 0.0 && length > 0.0 && 2.0 * d >= length * (1.0 - 1E-9);
        }

        /// <summary>
        /// Centre, on the side of the chord that c picks.
        /// </summary>
        public PuntoDueD e()
        {
            double length = chord.g();
            double shift = Math.Sqrt(Math.Max(0.0, d * d - length * length / 4.0)) / length;
            if (!c)
            {
                shift = -shift;
            }
            PuntoDueD middle = chord.p();
            return new PuntoDueD(middle.X + shift * chord.b.b, middle.Y - shift * chord.b.a);
        }

        /// <summary>
        /// The chord from start to end (the arc's own object).
        /// </summary>
        public ForseLineaClassA GetLinea()
        {
            return chord;
        }

        public override double MethodC(PuntoDueD point)
        {
            return MethodD(point, new PuntoDueD());
        }

        public override void f(ClassAb box)
        {
            PuntoDueD start = h();
            box.MethodA(start.X, start.Y, start.X, start.Y);
            box.MethodB(i());
            foreach (PuntoDueD point in Extremes(1.0, 0.0).Concat(Extremes(0.0, 1.0)))
            {
                box.MethodB(point);
            }
        }

        public override void k(ForseLineaClassA line, ClassAj range)
        {
            Range(Extremes(line.b.a, line.b.b), point => point.MethodB(line), range);
        }

        public override void l(ClassAtPuntoIncrementale axis, ClassAj range)
        {
            Range(Extremes(axis.a, axis.b), point => point.MethodA(axis), range);
        }

        /// <summary>
        /// Snaps the end points; the radius grows if the snapped chord no longer fits it.
        /// </summary>
        public override void n(ClassAg grid)
        {
            chord.n(grid);
            d = Math.Max(d, chord.g() / 2.0);
        }

        public override void o(double factor, PuntoDueD origin)
        {
            chord.o(factor, origin);
            d *= Math.Abs(factor);
        }

        public override void p(ClassAtPuntoIncrementale offset)
        {
            chord.p(offset);
        }

        /// <summary>
        /// Mirroring reverses the sweep sense and the centre side.
        /// </summary>
        public override void q(ForseLineaClassA axis)
        {
            chord.q(axis);
            b = !b;
            c = !c;
        }

        public override void r(PuntoDueD centre)
        {
            chord.r(centre);
        }

        public override void GetStartPoint(double angle, PuntoDueD origin)
        {
            chord.GetStartPoint(angle, origin);
        }

        public override ClasseBaseLineaArcoClassAf MethodA()
        {
            return new ForseArco2ClassQ(chord, d, c, b);
        }

        /// <summary>
        /// Appends the points where the arc meets the other line or arc, end points included.
        /// </summary>
        public override bool MethodB(ClasseBaseLineaArcoClassAf other, List<PuntoDueD> intersections)
        {
            PuntoDueD centre = e();
            List<PuntoDueD> found = new List<PuntoDueD>();
            if (other is ForseLineaClassA line)
            {
                double fx = line.a.X - centre.X;
                double fy = line.a.Y - centre.Y;
                double qa = line.b.a * line.b.a + line.b.b * line.b.b;
                double qb = 2.0 * (fx * line.b.a + fy * line.b.b);
                double discriminant = qb * qb - 4.0 * qa * (fx * fx + fy * fy - d * d);
                if (qa > 0.0 && discriminant >= 0.0)
                {
                    foreach (double sign in discriminant > 0.0 ? new[] { 1.0, -1.0 } : new[] { 1.0 })
                    {
                        double t = (-qb + sign * Math.Sqrt(discriminant)) / (2.0 * qa);
                        PuntoDueD point = line.c(t);
                        if (t >= 0.0 && t <= 1.0 && OnArc(point))
                        {
                            found.Add(point);
                        }
                    }
                }
            }
            else if (other is ForseArco2ClassQ arc)
            {
                PuntoDueD otherCentre = arc.e();
                double dx = otherCentre.X - centre.X;
                double dy = otherCentre.Y - centre.Y;
                double distance = Math.Sqrt(dx * dx + dy * dy);
                if (distance > 0.0 && distance <= d + arc.d && distance >= Math.Abs(d - arc.d))
                {
                    double along = (d * d - arc.d * arc.d + distance * distance) / (2.0 * distance);
                    double across = Math.Sqrt(Math.Max(0.0, d * d - along * along));
                    foreach (double sign in across > 0.0 ? new[] { 1.0, -1.0 } : new[] { 1.0 })
                    {
                        PuntoDueD point = new PuntoDueD(centre.X + (along * dx - sign * across * dy) / distance,
                            centre.Y + (along * dy + sign * across * dx) / distance);
                        if (OnArc(point) && arc.OnArc(point))
                        {
                            found.Add(point);
                        }
                    }
                }
            }
            intersections.AddRange(found);
            return found.Count > 0;
        }

        /// <summary>
        /// Distance of the point from the arc; the nearest point of the arc is written into
        /// nearest.
        /// </summary>
        public override double MethodD(PuntoDueD point, PuntoDueD nearest)
        {
            PuntoDueD centre = e();
            double distance = point.MethodC(centre);
            if (distance > 0.0)
            {
                PuntoDueD onCircle = new PuntoDueD(centre.X + (point.X - centre.X) * d / distance,
                    centre.Y + (point.Y - centre.Y) * d / distance);
                if (OnArc(onCircle))
                {
                    nearest.MethodA(onCircle.X, onCircle.Y);
                    return Math.Abs(distance - d);
                }
            }
            PuntoDueD start = h();
            PuntoDueD end = i();
            PuntoDueD closer = point.MethodC(start) <= point.MethodC(end) ? start : end;
            nearest.MethodA(closer.X, closer.Y);
            return point.MethodC(closer);
        }

        /// <summary>
        /// Distance between the two elements; the closest points are written into ownPoint and
        /// otherPoint. Besides crossings and end points, the only candidates are the arc points
        /// whose radius is normal to the other line or runs through the other centre.
        /// </summary>
        public override double e(ClasseBaseLineaArcoClassAf other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            List<PuntoDueD> crossings = new List<PuntoDueD>();
            if (MethodB(other, crossings))
            {
                ownPoint.MethodA(crossings[0].X, crossings[0].Y);
                otherPoint.MethodA(crossings[0].X, crossings[0].Y);
                return 0.0;
            }
            List<PuntoDueD> own = new List<PuntoDueD> { h(), i() };
            List<PuntoDueD> others = new List<PuntoDueD> { other.h(), other.i() };
            if (other is ForseLineaClassA line)
            {
                own.AddRange(Extremes(line.b.b, -line.b.a));
            }
            else if (other is ForseArco2ClassQ arc)
            {
                PuntoDueD centre = e();
                PuntoDueD otherCentre = arc.e();
                own.AddRange(Extremes(otherCentre.X - centre.X, otherCentre.Y - centre.Y));
                others.AddRange(arc.Extremes(otherCentre.X - centre.X, otherCentre.Y - centre.Y));
            }
            double best = double.MaxValue;
            PuntoDueD foot = new PuntoDueD();
            foreach (PuntoDueD point in own)
            {
                double distance = other.MethodD(point, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.MethodA(point.X, point.Y);
                    otherPoint.MethodA(foot.X, foot.Y);
                }
            }
            foreach (PuntoDueD point in others)
            {
                double distance = MethodD(point, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.MethodA(foot.X, foot.Y);
                    otherPoint.MethodA(point.X, point.Y);
                }
            }
            return best;
        }

        /// <summary>
        /// Arc length.
        /// </summary>
        public override double g()
        {
            return d * Swept();
        }

        public override PuntoDueD h()
        {
            return chord.h();
        }

        public override PuntoDueD i()
        {
            return chord.i();
        }

        /// <summary>
        /// Splits into sub-arcs at the points, taken in order along the sweep from the start, and
        /// appends them. Points at or beyond the ends are skipped.
        /// </summary>
        public override void j(List<PuntoDueD> splitPoints, List<ClasseBaseLineaArcoClassAf> pieces)
        {
            PuntoDueD centre = e();
            double total = Swept();
            PuntoDueD start = h();
            double last = 0.0;
            foreach (PuntoDueD point in splitPoints.OrderBy(point => Sweep(point, centre)))
            {
                double angle = Sweep(point, centre);
                if (angle <= last || angle >= total)
                {
                    continue;
                }
                pieces.Add(Piece(start, point, centre));
                start = point;
                last = angle;
            }
            pieces.Add(Piece(start, i(), centre));
        }

        /// <summary>
        /// Reverses the arc: start and end swap, and with them the sweep sense and the centre
        /// side.
        /// </summary>
        public override void m()
        {
            chord.m();
            b = !b;
            c = !c;
        }

        private void Set(ForseLineaClassA ownChord, double radius, bool c, bool b)
        {
            chord = ownChord;
            d = radius;
            this.c = c;
            this.b = b;
        }

        /// <summary>
        /// For a point on the circle: true if it lies on the arc, i.e. on the arc's side of the
        /// chord (the right side when b is set). The end points count.
        /// </summary>
        private bool OnArc(PuntoDueD point)
        {
            double cross = chord.b.a * (point.Y - chord.a.Y) - chord.b.b * (point.X - chord.a.X);
            double tolerance = 1E-9 * chord.g() * (chord.g() + d);
            return b ? cross <= tolerance : cross >= -tolerance;
        }

        /// <summary>
        /// The two circle points at radius d from the centre along ±(x, y) that lie on the arc.
        /// </summary>
        private List<PuntoDueD> Extremes(double x, double y)
        {
            List<PuntoDueD> points = new List<PuntoDueD>();
            double length = Math.Sqrt(x * x + y * y);
            if (length == 0.0)
            {
                return points;
            }
            PuntoDueD centre = e();
            foreach (double sign in new[] { 1.0, -1.0 })
            {
                PuntoDueD point = new PuntoDueD(centre.X + sign * d * x / length, centre.Y + sign * d * y / length);
                if (OnArc(point))
                {
                    points.Add(point);
                }
            }
            return points;
        }

        private void Range(List<PuntoDueD> extremes, Func<PuntoDueD, double> measure, ClassAj range)
        {
            extremes.Add(h());
            extremes.Add(i());
            range.a = extremes.Min(measure);
            range.b = extremes.Max(measure);
        }

        private double Swept()
        {
            return c ^ b ? MethodC() : 2.0 * Math.PI - MethodC();
        }

        /// <summary>
        /// Angle swept from the start to the point around the centre, in the arc's sense, in
        /// [0, 2π).
        /// </summary>
        private double Sweep(PuntoDueD point, PuntoDueD centre)
        {
            PuntoDueD start = h();
            double angle = Math.Atan2(point.Y - centre.Y, point.X - centre.X) - Math.Atan2(start.Y - centre.Y, start.X - centre.X);
            if (!b)
            {
                angle = -angle;
            }
            angle %= 2.0 * Math.PI;
            return angle < 0.0 ? angle + 2.0 * Math.PI : angle;
        }

        private ForseArco2ClassQ Piece(PuntoDueD start, PuntoDueD end, PuntoDueD centre)
        {
            ForseLineaClassA pieceChord = new ForseLineaClassA(start, end);
            return new ForseArco2ClassQ(pieceChord, d, pieceChord.MethodB(centre), b);
        }
    }
}
