namespace OffsetPath
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Circular arc on a chord: radius, sweep sense counterClockwise (true: counter-clockwise from start to
    /// end) and centre side centreOnRight (true: the centre lies on the right of the chord). The arc lies on
    /// the right of the chord when counterClockwise is true, so it is the shorter of the two arcs when counterClockwise and centreOnRight
    /// differ and the longer one when they agree.
    /// </summary>
    public class Arc : PathElement
    {
        public bool counterClockwise;

        public bool centreOnRight;

        public double radius;

        private Line chord = new Line();

        public Arc()
        {
        }

        public Arc(PuntoDueD start, PuntoDueD end, double radius, bool centreOnRight, bool counterClockwise)
        {
            Set(start, end, radius, centreOnRight, counterClockwise);
        }

        public Arc(Line chord, double radius, bool centreOnRight, bool counterClockwise)
        {
            Set(chord, radius, centreOnRight, counterClockwise);
        }

        public void CopyFrom(Arc other)
        {
            Set(other.chord, other.radius, other.centreOnRight, other.counterClockwise);
        }

        public void Set(Line chord, double radius, bool centreOnRight, bool counterClockwise)
        {
            Assign(new Line(chord), radius, centreOnRight, counterClockwise);
        }

        public void Set(PuntoDueD start, Vector chordVector, double radius, bool centreOnRight, bool counterClockwise)
        {
            Assign(new Line(start, chordVector), radius, centreOnRight, counterClockwise);
        }

        public void Set(PuntoDueD start, PuntoDueD end, double radius, bool centreOnRight, bool counterClockwise)
        {
            Assign(new Line(start, end), radius, centreOnRight, counterClockwise);
        }

        /// <summary>
        /// Angle in radians that the chord subtends at the centre, in [0, π]. It is the sweep of
        /// the shorter arc; the arc itself sweeps 2π minus it when counterClockwise and centreOnRight agree.
        /// </summary>
        public double CentralAngle()
        {
            return 2.0 * Math.Asin(Math.Min(1.0, chord.Length() / (2.0 * radius)));
        }

        /// <summary>
        /// True when the radius fits the chord, that is when it is at least half the chord
        /// length (within rounding).
        /// </summary>
        public bool IsValid()
        {
            double length = chord.Length();
            return radius > 0.0 && length > 0.0 && 2.0 * radius >= length * (1.0 - Constants.epsilon);
        }

        /// <summary>
        /// Centre, on the side of the chord that centreOnRight picks.
        /// </summary>
        public PuntoDueD Centre()
        {
            double length = chord.Length();
            double shift = Math.Sqrt(Math.Max(0.0, radius * radius - length * length / 4.0)) / length;
            if (!centreOnRight)
            {
                shift = -shift;
            }
            PuntoDueD middle = chord.Midpoint();
            return new PuntoDueD(middle.X + shift * chord.direction.dy, middle.Y - shift * chord.direction.dx);
        }

        /// <summary>
        /// The chord from start to end (the arc's own object).
        /// </summary>
        public Line GetChord()
        {
            return chord;
        }

        public override double DistanceTo(PuntoDueD point)
        {
            return DistanceTo(point, new PuntoDueD());
        }

        public override void GetBounds(Box box)
        {
            PuntoDueD start = Start();
            box.Set(start.X, start.Y, start.X, start.Y);
            box.Include(End());
            foreach (PuntoDueD point in Extremes(1.0, 0.0).Concat(Extremes(0.0, 1.0)))
            {
                box.Include(point);
            }
        }

        public override void ProjectOntoLine(Line line, Interval range)
        {
            Range(Extremes(line.direction.dx, line.direction.dy), point => point.ScalarProjection(line), range);
        }

        public override void ProjectOntoAxis(Vector axis, Interval range)
        {
            Range(Extremes(axis.dx, axis.dy), point => point.ScalarProjection(axis), range);
        }

        /// <summary>
        /// Snaps the end points; the radius grows if the snapped chord no longer fits it.
        /// </summary>
        public override void SnapToGrid(Settings grid)
        {
            chord.SnapToGrid(grid);
            radius = Math.Max(radius, chord.Length() / 2.0);
        }

        public override void Scale(double factor, PuntoDueD origin)
        {
            chord.Scale(factor, origin);
            radius *= Math.Abs(factor);
        }

        public override void Translate(Vector offset)
        {
            chord.Translate(offset);
        }

        /// <summary>
        /// Mirroring reverses the sweep sense and the centre side.
        /// </summary>
        public override void Mirror(Line axis)
        {
            chord.Mirror(axis);
            counterClockwise = !counterClockwise;
            centreOnRight = !centreOnRight;
        }

        public override void ReflectThrough(PuntoDueD centre)
        {
            chord.ReflectThrough(centre);
        }

        public override void Rotate(double angle, PuntoDueD origin)
        {
            chord.Rotate(angle, origin);
        }

        public override PathElement Clone()
        {
            return new Arc(chord, radius, centreOnRight, counterClockwise);
        }

        /// <summary>
        /// Appends the points where the arc meets the other line or arc, end points included.
        /// </summary>
        public override bool Intersect(PathElement other, List<PuntoDueD> intersections)
        {
            PuntoDueD centre = Centre();
            List<PuntoDueD> found = new List<PuntoDueD>();
            if (other is Line line)
            {
                double fx = line.startPoint.X - centre.X;
                double fy = line.startPoint.Y - centre.Y;
                double quadratic = line.direction.dx * line.direction.dx + line.direction.dy * line.direction.dy;
                double linear = 2.0 * (fx * line.direction.dx + fy * line.direction.dy);
                double discriminant = linear * linear - 4.0 * quadratic * (fx * fx + fy * fy - radius * radius);
                if (quadratic > 0.0 && discriminant >= 0.0)
                {
                    foreach (double sign in discriminant > 0.0 ? new[] { 1.0, -1.0 } : new[] { 1.0 })
                    {
                        double t = (-linear + sign * Math.Sqrt(discriminant)) / (2.0 * quadratic);
                        PuntoDueD point = line.PointAt(t);
                        if (t >= 0.0 && t <= 1.0 && OnArc(point))
                        {
                            found.Add(point);
                        }
                    }
                }
            }
            else if (other is Arc arc)
            {
                PuntoDueD otherCentre = arc.Centre();
                double dx = otherCentre.X - centre.X;
                double dy = otherCentre.Y - centre.Y;
                double distance = Math.Sqrt(dx * dx + dy * dy);
                if (distance > 0.0 && distance <= radius + arc.radius && distance >= Math.Abs(radius - arc.radius))
                {
                    double along = (radius * radius - arc.radius * arc.radius + distance * distance) / (2.0 * distance);
                    double across = Math.Sqrt(Math.Max(0.0, radius * radius - along * along));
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
        public override double DistanceTo(PuntoDueD point, PuntoDueD nearest)
        {
            PuntoDueD centre = Centre();
            double distance = point.DistanceTo(centre);
            if (distance > 0.0)
            {
                PuntoDueD onCircle = new PuntoDueD(centre.X + (point.X - centre.X) * radius / distance,
                    centre.Y + (point.Y - centre.Y) * radius / distance);
                if (OnArc(onCircle))
                {
                    nearest.Set(onCircle.X, onCircle.Y);
                    return Math.Abs(distance - radius);
                }
            }
            PuntoDueD start = Start();
            PuntoDueD end = End();
            PuntoDueD closer = point.DistanceTo(start) <= point.DistanceTo(end) ? start : end;
            nearest.Set(closer.X, closer.Y);
            return point.DistanceTo(closer);
        }

        /// <summary>
        /// Distance between the two elements; the closest points are written into ownPoint and
        /// otherPoint. Besides crossings and end points, the only candidates are the arc points
        /// whose radius is normal to the other line or runs through the other centre.
        /// </summary>
        public override double DistanceTo(PathElement other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            List<PuntoDueD> crossings = new List<PuntoDueD>();
            if (Intersect(other, crossings))
            {
                ownPoint.Set(crossings[0].X, crossings[0].Y);
                otherPoint.Set(crossings[0].X, crossings[0].Y);
                return 0.0;
            }
            List<PuntoDueD> own = new List<PuntoDueD> { Start(), End() };
            List<PuntoDueD> others = new List<PuntoDueD> { other.Start(), other.End() };
            if (other is Line line)
            {
                own.AddRange(Extremes(line.direction.dy, -line.direction.dx));
            }
            else if (other is Arc arc)
            {
                PuntoDueD centre = Centre();
                PuntoDueD otherCentre = arc.Centre();
                own.AddRange(Extremes(otherCentre.X - centre.X, otherCentre.Y - centre.Y));
                others.AddRange(arc.Extremes(otherCentre.X - centre.X, otherCentre.Y - centre.Y));
            }
            double best = double.MaxValue;
            PuntoDueD foot = new PuntoDueD();
            foreach (PuntoDueD point in own)
            {
                double distance = other.DistanceTo(point, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.Set(point.X, point.Y);
                    otherPoint.Set(foot.X, foot.Y);
                }
            }
            foreach (PuntoDueD point in others)
            {
                double distance = DistanceTo(point, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.Set(foot.X, foot.Y);
                    otherPoint.Set(point.X, point.Y);
                }
            }
            return best;
        }

        /// <summary>
        /// Arc length.
        /// </summary>
        public override double Length()
        {
            return radius * Swept();
        }

        public override PuntoDueD Start()
        {
            return chord.Start();
        }

        public override PuntoDueD End()
        {
            return chord.End();
        }

        /// <summary>
        /// Splits into sub-arcs at the points, taken in order along the sweep from the start, and
        /// appends them. Points at or beyond the ends are skipped.
        /// </summary>
        public override void Split(List<PuntoDueD> splitPoints, List<PathElement> pieces)
        {
            PuntoDueD centre = Centre();
            double total = Swept();
            PuntoDueD start = Start();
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
            pieces.Add(Piece(start, End(), centre));
        }

        /// <summary>
        /// Reverses the arc: start and end swap, and with them the sweep sense and the centre
        /// side.
        /// </summary>
        public override void Reverse()
        {
            chord.Reverse();
            counterClockwise = !counterClockwise;
            centreOnRight = !centreOnRight;
        }

        private void Assign(Line ownChord, double newRadius, bool centreOnRight, bool counterClockwise)
        {
            chord = ownChord;
            radius = newRadius;
            this.centreOnRight = centreOnRight;
            this.counterClockwise = counterClockwise;
        }

        /// <summary>
        /// For a point on the circle: true if it lies on the arc, i.e. on the arc's side of the
        /// chord (the right side when counterClockwise is set). The end points count.
        /// </summary>
        private bool OnArc(PuntoDueD point)
        {
            double cross = chord.direction.dx * (point.Y - chord.startPoint.Y) - chord.direction.dy * (point.X - chord.startPoint.X);
            double tolerance = Constants.epsilon * chord.Length() * (chord.Length() + radius);
            return counterClockwise ? cross <= tolerance : cross >= -tolerance;
        }

        /// <summary>
        /// The two circle points at radius from the centre along ±(x, y) that lie on the arc.
        /// </summary>
        private List<PuntoDueD> Extremes(double x, double y)
        {
            List<PuntoDueD> points = new List<PuntoDueD>();
            double length = Math.Sqrt(x * x + y * y);
            if (length == 0.0)
            {
                return points;
            }
            PuntoDueD centre = Centre();
            foreach (double sign in new[] { 1.0, -1.0 })
            {
                PuntoDueD point = new PuntoDueD(centre.X + sign * radius * x / length, centre.Y + sign * radius * y / length);
                if (OnArc(point))
                {
                    points.Add(point);
                }
            }
            return points;
        }

        private void Range(List<PuntoDueD> extremes, Func<PuntoDueD, double> measure, Interval range)
        {
            extremes.Add(Start());
            extremes.Add(End());
            range.min = extremes.Min(measure);
            range.max = extremes.Max(measure);
        }

        private double Swept()
        {
            return centreOnRight ^ counterClockwise ? CentralAngle() : Constants.twoPi - CentralAngle();
        }

        /// <summary>
        /// Angle swept from the start to the point around the centre, in the arc's sense, in
        /// [0, 2π).
        /// </summary>
        private double Sweep(PuntoDueD point, PuntoDueD centre)
        {
            PuntoDueD start = Start();
            double angle = Math.Atan2(point.Y - centre.Y, point.X - centre.X) - Math.Atan2(start.Y - centre.Y, start.X - centre.X);
            if (!counterClockwise)
            {
                angle = -angle;
            }
            angle %= Constants.twoPi;
            return angle < 0.0 ? angle + Constants.twoPi : angle;
        }

        private Arc Piece(PuntoDueD start, PuntoDueD end, PuntoDueD centre)
        {
            Line pieceChord = new Line(start, end);
            return new Arc(pieceChord, radius, pieceChord.IsPointOnRight(centre), counterClockwise);
        }
    }
}
