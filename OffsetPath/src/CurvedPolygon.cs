/*
 * Builds and measures closed profiles of lines and arcs on top of OffsetProfilo2D. A profile is
 * seeded with StartAt, grown with LineTo and ArcTo from the last element's end, and closed with
 * CloseWithLine or CloseWithArc; of these builders only the two Close methods rebuild the element
 * and overall bounds. Union, Intersect and Subtract run the inherited boolean operation and rewrap
 * each PolygonalShape result as a CurvedShape. Area and GetCentroid combine a shoelace sum over
 * element chords with the signed circular segment of every arc.
 */
using System;
using System.Collections.Generic;

namespace OffsetPath
{
    public class CurvedPolygon : OffsetProfilo2D
    {
        public CurvedPolygon() { }
        public CurvedPolygon(CurvedPolygon source) : base(source) { }
        public CurvedPolygon(OffsetProfilo2D profile) : base(profile) { }

        /// <summary>
        /// Rotates the whole profile by angle around the point GetCentroid returns, so that point
        /// stays where it is.
        /// </summary>
        public void RotateAboutCentroid(double angle)
        {
            this.Rotate(angle, this.GetCentroid());
        }

        /// <summary>
        /// Starts a new profile with a zero-length line whose start and end are the same object.
        /// The next LineTo(PuntoDueD) or ArcTo(PuntoDueD,...) recognises it by that shared reference and
        /// replaces it instead of appending.
        /// </summary>
        public void StartAt(PuntoDueD start)
        {
            this.Clear();
            elements.Add(new Line(start, start));
        }

        /// <summary>
        /// Replaces the profile with a random Polygon, then tries to bend each side into an arc.
        /// One random draw per side picks the flags, so centreOnRight and counterClockwise are
        /// always opposite.
        /// </summary>
        public bool CreateRandom(Box bounds, int minCount, int maxCount)
        {
            Polygon polygon = new Polygon();
            // Returns false before the profile is touched if Polygon rejects the input.
            if (!polygon.CreateRandom(bounds, minCount, maxCount))
            {
                return false;
            }
            RandomRange randomRange = new RandomRange(0.0, 1.0);
            this.CopyFrom(polygon);
            for (int i = 0; i < elements.Count; i++)
            {
                PathElement segment = elements[i];
                bool positive = randomRange.NextInt() > 0;
                double length = segment.Length();
                // Example: a side of length 4 asks for a radius between 4 and 12; the lower bound
                // is already twice the half-chord of 2 that an arc through both ends needs.
                RandomRange range = new RandomRange(length, length * 3.0);
                Arc arco = new Arc(segment.Start(), segment.End(), range.NextDouble(), positive, !positive);
                // Sides whose arc IsCrossedBy reports as crossing the profile stay straight; an
                // accepted arc has its own bounds box refreshed and merged into the overall
                // bounds.
                if (!this.IsCrossedBy(arco))
                {
                    elements[i] = arco;
                    arco.GetBounds(GetElementBounds()[i]);
                    GetBounds().Include(GetElementBounds()[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Each inherited union result is wrapped in a new CurvedShape, which copies its outer
        /// outline and holes; results is appended to, not cleared.
        /// </summary>
        public void Union(CurvedPolygon other, List<CurvedShape> results, Settings options)
        {
            List<PolygonalShape> list  = new List<PolygonalShape>();
            this.Union(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                results.Add(new CurvedShape(list[i]));
            }
        }

        /// <summary>
        /// Does nothing on an empty profile. The arc runs from the last element's end to the first
        /// element's start, then per-element and overall bounds are rebuilt.
        /// </summary>
        public void CloseWithArc(double radius, bool centreOnRight, bool counterClockwise)
        {
            if (elements.Count != 0)
            {
                elements.Add(new Arc(elements[elements.Count - 1].End(), elements[0].Start(), radius, centreOnRight, counterClockwise));
                UpdateElementBounds();
                UpdateBounds();
            }
        }

        /// <summary>
        /// Does nothing on an empty profile; otherwise the arc starts at the last element's end.
        /// Bounds are left as they were.
        /// </summary>
        public void ArcTo(PuntoDueD end, double radius, bool centreOnRight, bool counterClockwise)
        {
            if (elements.Count != 0)
            {
                Arc arco = new Arc(elements[elements.Count - 1].End(), end, radius, centreOnRight, counterClockwise);
                // Replaces the seed line from StartAt(PuntoDueD) only when it is the only element and
                // its ends are the same instance. Equal coordinates in two distinct objects do not
                // count.
                if (elements.Count == 1 && elements[0] is Line)
                {
                    PathElement linea = elements[0];
                    if (object.ReferenceEquals(linea.End(), linea.Start()))
                    {
                        elements[0] = arco;
                        return;
                    }
                }
                elements.Add(arco);
            }
        }

        /// <summary>
        /// Same as CloseWithArc, but the closing element is a straight line.
        /// </summary>
        public void CloseWithLine()
        {
            if (elements.Count != 0)
            {
                elements.Add(new Line(elements[elements.Count - 1].End(), elements[0].Start()));
                UpdateElementBounds();
                UpdateBounds();
            }
        }

        /// <summary>
        /// Appends a line from the current end. Nothing happens until StartAt(PuntoDueD) has seeded a
        /// start.
        /// </summary>
        public void LineTo(PuntoDueD end)
        {
            if (elements.Count != 0)
            {
                Line linea = new Line(elements[elements.Count - 1].End(), end);
                // Same seed check as in ArcTo: the new line replaces the StartAt seed instead of
                // following it.
                if (elements.Count == 1 && elements[0] is Line)
                {
                    if (object.ReferenceEquals(elements[0].End(), elements[0].Start()))
                    {
                        elements[0] = linea;
                        return;
                    }
                }
                elements.Add(linea);
            }
        }

        /// <summary>
        /// Intersection counterpart of Union, appending each result as a new CurvedShape.
        /// </summary>
        public void Intersect(CurvedPolygon other, List<CurvedShape> results, Settings options)
        {
            List<PolygonalShape> list  = new List<PolygonalShape>();
            this.Intersect(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                results.Add(new CurvedShape(list[i]));
            }
        }

        /// <summary>
        /// Area-weighted centre: the chord polygon's centroid from shoelace sums, blended with each
        /// arc's circular-segment centroid weighted by that segment's signed area.
        /// </summary>
        public PuntoDueD GetCentroid()
        {
            PuntoDueD centroid = new PuntoDueD(0.0, 0.0, false);
            double area = 0.0;
            for (int i = 0; i < elements.Count; i++)
            {
                PuntoDueD start = elements[i].Start();
                PuntoDueD end = elements[i].End();
                centroid.X += (start.X + end.X) * (start.X * end.Y - end.X * start.Y);
                centroid.Y += (start.Y + end.Y) * (start.X * end.Y - end.X * start.Y);
                area += start.X * end.Y - end.X * start.Y;
            }
            area /= 2.0;
            // Example: chords (0,0),(2,0),(2,2),(0,2) give cross terms 0,4,4,0, so area 4 and sums
            // 24, and 24 / (6·4) puts the centre at (1,1).
            centroid.X /= 6.0 * area;
            centroid.Y /= 6.0 * area;
            List<double> segmentAreas = new List<double>();
            double totalArea = area;
            List<PuntoDueD> segmentCentroids = new List<PuntoDueD>();
            for (int j = 0; j < elements.Count; j++)
            {
                if (elements[j] is Arc)
                {
                    CircularSegment circularSegment = new CircularSegment(elements[j] as Arc);
                    double segmentArea = circularSegment.SignedArea();
                    totalArea += segmentArea;
                    segmentAreas.Add(segmentArea);
                    segmentCentroids.Add(circularSegment.Centroid());
                }
            }
            // Scaling by the chord area turns the centre back into a first moment, so segment
            // moments can be added before dividing by the combined area.
            centroid.Scale(area);
            for (int k = 0; k < segmentAreas.Count; k++)
            {
                centroid.X += segmentCentroids[k].X * segmentAreas[k];
                centroid.Y += segmentCentroids[k].Y * segmentAreas[k];
            }
            centroid.Scale(1.0 / totalArea);
            return centroid;
        }

        /// <summary>
        /// Difference counterpart of Union, appending each piece as a new CurvedShape.
        /// </summary>
        public void Subtract(CurvedPolygon other, List<CurvedShape> results, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            this.Subtract(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                results.Add(new CurvedShape(list[i]));
            }
        }

        /// <summary>
        /// The chord shoelace area plus each arc's signed segment area; the absolute value is
        /// returned, so the winding's sign does not show.
        /// </summary>
        public double Area()
        {
            double area = 0.0;
            for (int i = 0; i < elements.Count; i++)
            {
                PuntoDueD start = elements[i].Start();
                PuntoDueD end = elements[i].End();
                area += start.X * end.Y - end.X * start.Y;
            }
            area /= 2.0;
            for (int j = 0; j < elements.Count; j++)
            {
                if (elements[j] is Arc)
                {
                    Arc arco = elements[j] as Arc;
                    CircularSegment circularSegment = new CircularSegment(arco);
                    area += circularSegment.SignedArea();
                }
            }
            return Math.Abs(area);
        }

        ~CurvedPolygon()
        {
        }
    }
}
