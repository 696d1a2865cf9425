namespace OffsetPath
{
    /// <summary>
    /// Arc element held in field arc. Almost every member forwards to it or to its chord from
    /// GetChord().
    /// </summary>
    public class CircularSegment : GeometricElement
    {
        protected Arc arc = new Arc();

        public CircularSegment() : base()
        {
        }

        public CircularSegment(Arc arc) : base()
        {
            GetArc().CopyFrom(arc);
        }

        public CircularSegment(Line chord, double radius, bool centreOnRight, bool counterClockwise) : base()
        {
            GetArc().Set(chord, radius, centreOnRight, counterClockwise);
        }

        public CircularSegment(PuntoDueD start, Vector chordVector, double radius, bool centreOnRight, bool counterClockwise) : base()
        {
            GetArc().Set(start, chordVector, radius, centreOnRight, counterClockwise);
        }

        public CircularSegment(PuntoDueD start, PuntoDueD end, double radius, bool centreOnRight, bool counterClockwise) : base()
        {
            GetArc().Set(start, end, radius, centreOnRight, counterClockwise);
        }

        /// <summary>
        /// Sets other to the arc on the same chord with the same radius and centreOnRight, but with counterClockwise inverted.
        /// </summary>
        public void CopyComplementTo(CircularSegment other)
        {
            other.Set(GetArc().GetChord(), GetArc().radius, GetArc().centreOnRight, !GetArc().counterClockwise);
        }

        /// <summary>
        /// A point is inside when it is no farther than radius from the centre and the chord test
        /// on it equals flag counterClockwise. A point exactly at distance radius counts as inside.
        /// </summary>
        public bool Contains(PuntoDueD point)
        {
            var center = new PuntoDueD(Centre());
            if (point.DistanceTo(center) > GetArc().radius)
            {
                return false;
            }
            return GetArc().GetChord().IsPointOnRight(point) == GetArc().counterClockwise;
        }

        public void Set(Line chord, double radius, bool centreOnRight, bool counterClockwise)
        {
            GetArc().Set(chord, radius, centreOnRight, counterClockwise);
        }

        public void Set(PuntoDueD start, Vector chordVector, double radius, bool centreOnRight, bool counterClockwise)
        {
            GetArc().Set(start, chordVector, radius, centreOnRight, counterClockwise);
        }

        public void Set(PuntoDueD start, PuntoDueD end, double radius, bool centreOnRight, bool counterClockwise)
        {
            GetArc().Set(start, end, radius, centreOnRight, counterClockwise);
        }

        public bool IsValid()
        {
            return GetArc().IsValid();
        }

        public double Perimeter()
        {
            return GetArc().GetChord().direction.Length() + GetArc().Length();
        }

        /// <summary>
        /// Inside points are at distance zero. Otherwise the nearer of arc and chord wins.
        /// </summary>
        public override double DistanceTo(PuntoDueD point)
        {
            if (Contains(point))
            {
                return 0.0;
            }
            var arcDistance = GetArc().DistanceTo(point);
            var chordDistance = GetArc().GetChord().DistanceTo(point);
            return System.Math.Min(arcDistance, chordDistance);
        }

        public PuntoDueD Start()
        {
            return GetArc().GetChord().Start();
        }

        public PuntoDueD Centre()
        {
            return GetArc().Centre();
        }

        /// <summary>
        /// r²(θ − sin θ)/2 is the segment cut off by the chord. When centreOnRight and counterClockwise agree, r²·Constants.pi
        /// minus that segment is returned instead. Example: r = 2 and θ = π/2 give 4(1.5708 − 1)/2
        /// ≈ 1.142.
        /// </summary>
        public double Area()
        {
            var angle = GetArc().CentralAngle();
            var radius = GetArc().radius;
            if (GetArc().centreOnRight ^ GetArc().counterClockwise)
            {
                return radius * radius * (angle - System.Math.Sin(angle)) / 2.0;
            }
            return radius * radius * (Constants.pi - (angle - System.Math.Sin(angle)) / 2.0);
        }

        public override void GetBounds(Box box)
        {
            GetArc().GetBounds(box);
        }

        ~CircularSegment() { }

        public Arc GetArc()
        {
            return arc;
        }

        public PuntoDueD End()
        {
            return GetArc().GetChord().End();
        }

        /// <summary>
        /// The chord's range is combined into the arc's range through Include, so the result
        /// reflects the chord as well.
        /// </summary>
        public override void ProjectOntoLine(Line line, Interval range)
        {
            GetArc().ProjectOntoLine(line, range);
            var chordRange = new Interval();
            GetArc().GetChord().ProjectOntoLine(line, chordRange);
            range.Include(chordRange);
        }

        /// <summary>
        /// Centroid of the area that Area() measures. The segment centroid lies on the axis from the
        /// chord middle toward the centre.
        /// </summary>
        public PuntoDueD Centroid()
        {
            var angle = GetArc().CentralAngle();
            var sameSide = GetArc().counterClockwise == GetArc().centreOnRight;
            var radius = GetArc().radius;
            var radiusSquared = radius * radius;
            var circleArea = radiusSquared * Constants.pi;
            var segmentArea = radiusSquared * ((angle - System.Math.Sin(angle)) / 2.0);
            var chordLength = GetArc().GetChord().Length();
            // A zero-length chord divides by zero here and gives a non-finite offset.
            var offset = segmentArea / chordLength;
            var chordMiddle = new PuntoDueD(GetArc().GetChord().Midpoint());
            var center = new PuntoDueD(GetArc().Centre());
            var axis = new Line(chordMiddle, center);
            axis.direction.Negate();
            axis.direction.SetLength(offset / 2.0);
            // When counterClockwise equals centreOnRight the area is the circle minus the segment, matching the split in Area().
            // Its centroid is then (centre·A − segment centroid·a)/(A − a).
            if (sameSide)
            {
                // The segment centroid is read off the axis before center is scaled in place
                // below.
                var segmentCentroid = new PuntoDueD(axis.End());
                center.Scale(circleArea);
                segmentCentroid.Scale(segmentArea);
                var result = PuntoDueD.Subtract(center, segmentCentroid);
                result.Scale(1.0 / (circleArea - segmentArea));
                return result;
            }
            return axis.End();
        }

        public override void ProjectOntoAxis(Vector axis, Interval range)
        {
            GetArc().ProjectOntoAxis(axis, range);
            var chordRange = new Interval();
            GetArc().GetChord().ProjectOntoAxis(axis, chordRange);
            range.Include(chordRange);
        }

        public double ArcLength()
        {
            return GetArc().Length();
        }

        public override void SnapToGrid(Settings grid)
        {
            GetArc().SnapToGrid(grid);
        }

        /// <summary>
        /// Returns zero unless IsValid() holds.
        /// </summary>
        public double CentralAngle()
        {
            if (!IsValid())
            {
                return 0.0;
            }
            return GetArc().CentralAngle();
        }

        public override void Scale(double factor, PuntoDueD origin)
        {
            GetArc().Scale(factor, origin);
        }

        public Line CopyChord()
        {
            return new Line(GetArc().GetChord());
        }

        public override void Translate(Vector offset)
        {
            GetArc().Translate(offset);
        }

        /// <summary>
        /// Signed area: positive when counterClockwise is set, negative otherwise.
        /// </summary>
        public double SignedArea()
        {
            if (GetArc().counterClockwise)
            {
                return Area();
            }
            return -Area();
        }

        public override void Mirror(Line axis)
        {
            GetArc().Mirror(axis);
        }

        public override void ReflectThrough(PuntoDueD centre)
        {
            GetArc().ReflectThrough(centre);
        }

        public override void Rotate(double angle, PuntoDueD origin)
        {
            GetArc().Rotate(angle, origin);
        }
    }
}
