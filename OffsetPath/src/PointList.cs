using System;
using System.Collections.Generic;
namespace OffsetPath
{
    /// <summary>
    /// List of points with convex hull, enclosing circle, bounding box and distance sort.
    /// </summary>
    public class PointList : List<PuntoDueD>
    {
        /// <summary>
        /// Smallest circle enclosing the points (incremental Welzl). An empty list gives radius 0
        /// at the origin.
        /// </summary>
        public void GetEnclosingCircle(Circle circle)
        {
            PuntoDueD centre = new PuntoDueD();
            double radius = 0;
            for (int i = 0; i < Count; i++)
            {
                if (i > 0 && Inside(this[i], centre, radius))
                {
                    continue;
                }
                centre = new PuntoDueD(this[i].X, this[i].Y);
                radius = 0;
                for (int j = 0; j < i; j++)
                {
                    if (Inside(this[j], centre, radius))
                    {
                        continue;
                    }
                    centre = this[i].Midpoint(this[j]);
                    radius = this[i].DistanceTo(this[j]) / 2;
                    for (int k = 0; k < j; k++)
                    {
                        if (!Inside(this[k], centre, radius))
                        {
                            radius = Circumcircle(this[i], this[j], this[k], out centre);
                        }
                    }
                }
            }
            circle.center = centre;
            circle.radius = radius;
        }

        /// <summary>
        /// Appends a copy of the point.
        /// </summary>
        public void AddCopy(PuntoDueD point)
        {
            Add(new PuntoDueD(point));
        }

        public void GetBounds(Box box)
        {
            if (Count == 0)
            {
                return;
            }
            double minX = this[0].X, maxX = minX, minY = this[0].Y, maxY = minY;
            foreach (PuntoDueD point in this)
            {
                minX = Math.Min(minX, point.X);
                maxX = Math.Max(maxX, point.X);
                minY = Math.Min(minY, point.Y);
                maxY = Math.Max(maxY, point.Y);
            }
            box.Set(minX, maxY, maxX, minY);
        }

        /// <summary>
        /// Removes and returns the point at index.
        /// </summary>
        public PuntoDueD TakeAt(int index)
        {
            PuntoDueD point = this[index];
            RemoveAt(index);
            return point;
        }

        /// <summary>
        /// Replaces the content with the convex hull of source (monotone chain), as copies of its
        /// points in clockwise order (Y up), starting from the leftmost point. Repeated and
        /// collinear points are left out, so every vertex is a strict turn.
        /// </summary>
        public void SetToConvexHull(PointList source)
        {
            Clear();
            XComparer byX = new XComparer();
            List<PuntoDueD> sorted = new List<PuntoDueD>(source);
            // XComparer leaves points of equal X unordered: Y breaks the tie.
            sorted.Sort((p, q) =>
            {
                int order = byX.Compare(p, q);
                return order != 0 ? order : p.Y.CompareTo(q.Y);
            });
            List<PuntoDueD> points = new List<PuntoDueD>();
            foreach (PuntoDueD point in sorted)
            {
                if (points.Count == 0 || point.X != points[points.Count - 1].X || point.Y != points[points.Count - 1].Y)
                {
                    points.Add(point);
                }
            }
            // The upper chain runs left to right, then the lower chain back: both keep only right
            // turns. Each chain's last point is the next chain's first.
            for (int pass = 0; pass < 2; pass++)
            {
                int chainStart = Count;
                for (int index = 0; index < points.Count; index++)
                {
                    PuntoDueD point = points[pass == 0 ? index : points.Count - 1 - index];
                    while (Count >= chainStart + 2 && !RightTurn(this[Count - 2], this[Count - 1], point))
                    {
                        RemoveAt(Count - 1);
                    }
                    Add(new PuntoDueD(point));
                }
                if (Count > 1)
                {
                    RemoveAt(Count - 1);
                }
            }
        }

        /// <summary>
        /// Sorts by distance from the reference point, nearest first.
        /// </summary>
        public void SortByDistanceFrom(PuntoDueD reference)
        {
            DistanceComparer byDistance = new DistanceComparer();
            byDistance.reference = reference;
            Sort(byDistance);
        }

        /// <summary>
        /// A turn counts as right only beyond a relative tolerance, so nearly straight corners are
        /// dropped from the hull.
        /// </summary>
        private static bool RightTurn(PuntoDueD origin, PuntoDueD middle, PuntoDueD end)
        {
            double cross = (middle.X - origin.X) * (end.Y - origin.Y) - (middle.Y - origin.Y) * (end.X - origin.X);
            return cross < -1E-12 * middle.DistanceTo(origin) * end.DistanceTo(origin);
        }

        private static bool Inside(PuntoDueD point, PuntoDueD centre, double radius)
        {
            return point.DistanceTo(centre) <= radius * (1 + 1E-12);
        }

        /// <summary>
        /// Circle through the three points; collinear points give the circle on the farthest pair.
        /// </summary>
        private static double Circumcircle(PuntoDueD p, PuntoDueD q, PuntoDueD r, out PuntoDueD centre)
        {
            double bx = q.X - p.X, by = q.Y - p.Y, cx = r.X - p.X, cy = r.Y - p.Y;
            double d = 2 * (bx * cy - by * cx);
            if (d == 0)
            {
                PuntoDueD first = p, second = q;
                if (p.DistanceTo(r) > first.DistanceTo(second))
                {
                    second = r;
                }
                if (q.DistanceTo(r) > first.DistanceTo(second))
                {
                    first = q;
                    second = r;
                }
                centre = first.Midpoint(second);
                return first.DistanceTo(second) / 2;
            }
            double b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            double ux = (cy * b2 - by * c2) / d, uy = (bx * c2 - cx * b2) / d;
            centre = new PuntoDueD(p.X + ux, p.Y + uy);
            return Math.Sqrt(ux * ux + uy * uy);
        }
    }
}
