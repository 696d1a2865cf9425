namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Straight segment: start point startPoint plus the direction vector direction (end − start, not normalised).
    /// The end point is computed from startPoint and direction, so it follows any in-place edit of either. The
    /// constructors copy what they get, so two segments never share a point or a vector.
    /// </summary>
    public class Line : PathElement
    {
        public PuntoDueD startPoint;

        public Vector direction;

        public Line()
        {
            startPoint = new PuntoDueD();
            direction = new Vector();
        }

        public Line(PuntoDueD start, PuntoDueD end)
        {
            startPoint = new PuntoDueD(start);
            direction = new Vector(start, end);
        }

        public Line(PuntoDueD start, Vector vector)
        {
            startPoint = new PuntoDueD(start);
            direction = new Vector(vector);
        }

        public Line(Line other) : this(other.startPoint, other.direction)
        {
        }

        /// <summary>
        /// Moves the start to the point and keeps the end.
        /// </summary>
        public void SetStart(PuntoDueD start)
        {
            Set(start, End());
        }

        /// <summary>
        /// The start becomes a new copy of the point, so a caller still holding the old start
        /// keeps its coordinates.
        /// </summary>
        public void Set(PuntoDueD start, PuntoDueD end)
        {
            startPoint = new PuntoDueD(start);
            SetEnd(end);
        }

        /// <summary>
        /// Sets the length keeping start and direction; a negative length flips the direction.
        /// </summary>
        public void SetLength(double length)
        {
            direction.SetLength(length);
        }

        /// <summary>
        /// Closest pair between the two segments: distance gets their distance (0 where they
        /// touch or cross), ownPoint and otherPoint the points on this and on other. Always true.
        /// </summary>
        public bool FindClosestPoints(Line other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            distance = DistanceToSegment(other, ownPoint, otherPoint);
            return true;
        }

        /// <summary>
        /// True when the point lies on the right-hand side of the line, the interior side of a
        /// clockwise outline. Points on the line, within rounding, count as on the right.
        /// </summary>
        public bool IsPointOnRight(PuntoDueD point)
        {
            double dx = point.X - startPoint.X;
            double dy = point.Y - startPoint.Y;
            double cross = direction.dx * dy - direction.dy * dx;
            return cross <= 1E-12 * (System.Math.Abs(direction.dx) + System.Math.Abs(direction.dy)) * (System.Math.Abs(dx) + System.Math.Abs(dy));
        }

        /// <summary>
        /// Joins this segment with the next one: this end and the start of next both move to
        /// where the two lines cross, or to the middle of the gap when the lines are parallel.
        /// </summary>
        public void JoinWith(Line next)
        {
            PuntoDueD joint = Geometry.LineIntersection(this, next, out double x, out double y)
                ? new PuntoDueD(x, y)
                : End().Midpoint(next.startPoint);
            SetEnd(joint);
            next.SetStart(joint);
        }

        /// <summary>
        /// Scales the length by factor keeping the start.
        /// </summary>
        public void ScaleLength(double factor)
        {
            direction.Scale(factor);
        }

        /// <summary>
        /// Distance of the point from the infinite line; the foot of the perpendicular is written
        /// into foot.
        /// </summary>
        public double DistanceToLine(PuntoDueD point, PuntoDueD foot)
        {
            return DistanceToFoot(point, foot, false);
        }

        /// <summary>
        /// Same result as FindClosestPoints(other, ...).
        /// </summary>
        public bool FindClosestPair(Line other, ref double distance, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            distance = DistanceToSegment(other, ownPoint, otherPoint);
            return true;
        }

        /// <summary>
        /// Point at fraction t along the segment: 0 gives the start, 1 the end.
        /// </summary>
        public PuntoDueD PointAt(double t)
        {
            return new PuntoDueD(startPoint.X + t * direction.dx, startPoint.Y + t * direction.dy);
        }

        public void CopyFrom(Line other)
        {
            startPoint = new PuntoDueD(other.startPoint);
            direction = new Vector(other.direction);
        }

        /// <summary>
        /// Moves the end to the point and keeps the start.
        /// </summary>
        public void SetEnd(PuntoDueD end)
        {
            direction.dx = end.X - startPoint.X;
            direction.dy = end.Y - startPoint.Y;
        }

        /// <summary>
        /// Distance of the point from the infinite line.
        /// </summary>
        public double DistanceToLine(PuntoDueD point)
        {
            return DistanceToFoot(point, new PuntoDueD(), false);
        }

        public PuntoDueD Midpoint()
        {
            return PointAt(0.5);
        }

        public override double DistanceTo(PuntoDueD point)
        {
            return DistanceToFoot(point, new PuntoDueD(), true);
        }

        /// <summary>
        /// Resets the box to the bounds of the segment.
        /// </summary>
        public override void GetBounds(Box box)
        {
            box.Set(startPoint.X, startPoint.Y, startPoint.X, startPoint.Y);
            box.Include(End());
        }

        public override void ProjectOntoLine(Line line, Interval range)
        {
            double first = startPoint.ScalarProjection(line);
            double second = End().ScalarProjection(line);
            range.min = System.Math.Min(first, second);
            range.max = System.Math.Max(first, second);
        }

        public override void ProjectOntoAxis(Vector axis, Interval range)
        {
            double first = startPoint.ScalarProjection(axis);
            double second = End().ScalarProjection(axis);
            range.min = System.Math.Min(first, second);
            range.max = System.Math.Max(first, second);
        }

        public override void SnapToGrid(Settings grid)
        {
            PuntoDueD end = End();
            startPoint.SnapToGrid(grid);
            end.SnapToGrid(grid);
            SetEnd(end);
        }

        public override void Scale(double factor, PuntoDueD origin)
        {
            startPoint.Scale(factor, origin);
            direction.Scale(factor);
        }

        public override void Translate(Vector offset)
        {
            startPoint.Translate(offset);
        }

        public override void Mirror(Line axis)
        {
            PuntoDueD end = End();
            startPoint.Mirror(axis);
            end.Mirror(axis);
            SetEnd(end);
        }

        public override void ReflectThrough(PuntoDueD centre)
        {
            startPoint.ReflectThrough(centre);
            direction.Negate();
        }

        /// <summary>
        /// Rotates clockwise about origin, like PuntoDueD.Rotate.
        /// </summary>
        public override void Rotate(double angle, PuntoDueD origin)
        {
            startPoint.Rotate(angle, origin);
            direction.RotateClockwise(angle);
        }

        public override PathElement Clone()
        {
            return new Line(this);
        }

        /// <summary>
        /// Appends the point where this segment meets other, end points included; parallel
        /// segments give none. Arcs answer for themselves.
        /// </summary>
        public override bool Intersect(PathElement other, List<PuntoDueD> intersections)
        {
            if (other is Arc arc)
            {
                return arc.Intersect(this, intersections);
            }
            Line line = (Line)other;
            double denominator = direction.dx * line.direction.dy - direction.dy * line.direction.dx;
            if (System.Math.Abs(denominator) <= 1E-12 * direction.Length() * line.direction.Length())
            {
                return false;
            }
            double dx = line.startPoint.X - startPoint.X;
            double dy = line.startPoint.Y - startPoint.Y;
            double t = (dx * line.direction.dy - dy * line.direction.dx) / denominator;
            double u = (dx * direction.dy - dy * direction.dx) / denominator;
            if (t < 0.0 || t > 1.0 || u < 0.0 || u > 1.0)
            {
                return false;
            }
            intersections.Add(PointAt(t));
            return true;
        }

        /// <summary>
        /// Distance of the point from the segment; the nearest point of the segment is written
        /// into nearest.
        /// </summary>
        public override double DistanceTo(PuntoDueD point, PuntoDueD nearest)
        {
            return DistanceToFoot(point, nearest, true);
        }

        /// <summary>
        /// Distance between the two elements; the closest points are written into ownPoint and
        /// otherPoint.
        /// </summary>
        public override double DistanceTo(PathElement other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            if (other is Line line)
            {
                return DistanceToSegment(line, ownPoint, otherPoint);
            }
            return other.DistanceTo(this, otherPoint, ownPoint);
        }

        public override double Length()
        {
            return direction.Length();
        }

        public override PuntoDueD Start()
        {
            return startPoint;
        }

        public override PuntoDueD End()
        {
            return new PuntoDueD(startPoint.X + direction.dx, startPoint.Y + direction.dy);
        }

        /// <summary>
        /// Splits at the points that lie strictly inside the segment, taken in order from the
        /// start, and appends the pieces.
        /// </summary>
        public override void Split(List<PuntoDueD> splitPoints, List<PathElement> pieces)
        {
            PuntoDueD start = startPoint;
            double last = 0.0;
            foreach (PuntoDueD point in splitPoints.OrderBy(Parameter))
            {
                double t = Parameter(point);
                if (t <= last || t >= 1.0)
                {
                    continue;
                }
                pieces.Add(new Line(start, point));
                start = point;
                last = t;
            }
            pieces.Add(new Line(start, End()));
        }

        /// <summary>
        /// Reverses the segment: start and end swap.
        /// </summary>
        public override void Reverse()
        {
            startPoint = End();
            direction.Negate();
        }

        /// <summary>
        /// Position of the point's projection along the segment, 0 at the start and 1 at the end
        /// (0 for a zero-length segment).
        /// </summary>
        private double Parameter(PuntoDueD point)
        {
            double lengthSquared = direction.dx * direction.dx + direction.dy * direction.dy;
            return lengthSquared > 0.0 ? ((point.X - startPoint.X) * direction.dx + (point.Y - startPoint.Y) * direction.dy) / lengthSquared : 0.0;
        }

        private double DistanceToFoot(PuntoDueD point, PuntoDueD foot, bool clampToSegment)
        {
            double t = Parameter(point);
            if (clampToSegment)
            {
                t = System.Math.Max(0.0, System.Math.Min(1.0, t));
            }
            foot.Set(startPoint.X + t * direction.dx, startPoint.Y + t * direction.dy);
            return point.DistanceTo(foot);
        }

        private double DistanceToSegment(Line other, PuntoDueD ownPoint, PuntoDueD otherPoint)
        {
            List<PuntoDueD> crossings = new List<PuntoDueD>();
            if (Intersect(other, crossings))
            {
                ownPoint.Set(crossings[0].X, crossings[0].Y);
                otherPoint.Set(crossings[0].X, crossings[0].Y);
                return 0.0;
            }
            double best = double.MaxValue;
            PuntoDueD foot = new PuntoDueD();
            foreach (PuntoDueD end in new[] { startPoint, End() })
            {
                double distance = other.DistanceTo(end, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.Set(end.X, end.Y);
                    otherPoint.Set(foot.X, foot.Y);
                }
            }
            foreach (PuntoDueD end in new[] { other.startPoint, other.End() })
            {
                double distance = DistanceTo(end, foot);
                if (distance < best)
                {
                    best = distance;
                    ownPoint.Set(foot.X, foot.Y);
                    otherPoint.Set(end.X, end.Y);
                }
            }
            return best;
        }
    }
}
