/*
 * Models a shape made of one outer outline, kept in ExternProfile, and a list of holes, kept in
 * PolygonHoles, with typed accessors that cast those profiles to Polygon. Constructors and
 * CopyFrom build new Polygon copies of the source outline and holes, while SetOuterPolygon,
 * AddHole and SetHoleAt store the passed instance itself. Union, Intersect and Subtract call the
 * overloads that fill a PolygonalShape list, then wrap each piece. Area, Centroid, Offset and
 * Simplify act on the outline and every hole together, and Rotate and Scale pivot on Centroid().
 */
using System.Collections.Generic;

namespace OffsetPath
{
    public class PolygonWithHoles:PolygonalShape
    {
        #region Constructors
        public PolygonWithHoles()
        {
            // A PolygonWithHoles always starts with a Polygon outer outline, which GetOuterPolygon() depends on; GetOuterPolygon()
            // returns null otherwise.
            ExternProfile = new Polygon();
        }
        public PolygonWithHoles(PolygonWithHoles source)
        {
            ExternProfile = new Polygon(source.GetOuterPolygon());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new Polygon(source.GetHolePolygon(i)));
            }
        }
        public PolygonWithHoles(PolygonalShape source)
        {
            // Reads the source through GetExternPolygon and GetHolesProfileAt rather than the
            // Polygon-typed accessors, so any PolygonalShape can be copied.
            ExternProfile = new Polygon(source.GetExternPolygon());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new Polygon(source.GetHolesProfileAt(i)));
            }
        }
        /// <summary>
        /// Copies the outline, so later edits to the caller's polygon do not reach this shape; the
        /// new shape has no holes.
        /// </summary>
        public PolygonWithHoles(Polygon outline)
        {
            ExternProfile = new Polygon(outline);
        }
        public PolygonWithHoles(OffsetProfilo2D outline)
        {
            ExternProfile = new Polygon(outline);
        }
        #endregion
        public Polygon GetOuterPolygon()
        {
            // The as cast yields null instead of throwing when ExternProfile is not a Polygon;
            // Area, Offset and Centroid dereference this result without a null check.
            return ExternProfile as Polygon;
        }
        /// <summary>
        /// Clears the holes before copying the outer outline and the holes of source, so nothing from
        /// the earlier state remains.
        /// </summary>
        public void CopyFrom(PolygonalShape source)
        {
            PolygonHoles.Clear();
            ExternProfile = new Polygon(source.GetExternPolygon());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new Polygon(source.GetHolesProfileAt(i)));
            }
        }
        public void CopyFrom(PolygonWithHoles source)
        {
            PolygonHoles.Clear();
            ExternProfile = new Polygon(source.GetOuterPolygon());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new Polygon(source.GetHolePolygon(i)));
            }
        }
        /// <summary>
        /// Stores the reference without copying, so this shape and the caller share one Polygon
        /// afterwards.
        /// </summary>
        public void SetOuterPolygon(Polygon outline)
        {
            ExternProfile = outline;
        }
        /// <summary>
        /// Only Polygon holes are added; any other profile is dropped without notice.
        /// </summary>
        public void AddHoleIfOwnType(OffsetProfilo2D hole)
        {
            if (hole is Polygon)
            {
                PolygonHoles.Add(hole);
            }
        }
        /// <summary>
        /// Uses the point from Centroid() as the reference for Rotate.
        /// </summary>
        public void Rotate(double angle)
        {
            Rotate(angle, Centroid());
        }
        public void RemoveHoleAt(int index)
        {
            PolygonHoles.RemoveAt(index);
        }
        public void SetHoleAt(int index, Polygon hole)
        {
            PolygonHoles[index] = hole;
        }
        public void SetHoleAtIfOwnType(int index, OffsetProfilo2D hole)
        {
            if (hole is Polygon)
            {
                PolygonHoles[index] = hole;
            }
        }
        /// <summary>
        /// Each resulting PolygonalShape is copied into a new PolygonWithHoles; result is appended
        /// to and not cleared, so entries already in it stay.
        /// </summary>
        public void Union(PolygonWithHoles other, List<PolygonWithHoles> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Union(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new PolygonWithHoles(list[i]));
            }
        }
        /// <summary>
        /// Net area: outer Area() minus each hole's Area(); with no holes it is the outer area.
        /// </summary>
        public double Area()
        {
            double area = 0.0;
            area += GetOuterPolygon().Area();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                area -= GetHolePolygon(i).Area();
            }
            return area;
        }
        public void AddHole(Polygon hole)
        {
            PolygonHoles.Add(hole);
        }
        public void Offset(double distance)
        {
            // Holes get the negated distance, so for one call the outline and the holes move in
            // opposite directions relative to their own edges.
            GetOuterPolygon().OffsetEdges(distance);
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                GetHolePolygon(i).OffsetEdges(-distance);
            }
        }
        /// <summary>
        /// An out-of-range index throws from the List indexer; a hole that is not a Polygon comes
        /// back as null.
        /// </summary>
        public Polygon GetHolePolygon(int index)
        {
            return PolygonHoles[index] as Polygon;
        }
        public void Intersect(PolygonWithHoles other, List<PolygonWithHoles> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Intersect(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new PolygonWithHoles(list[i]));
            }
        }
        public PuntoDueD Centroid()
        {
            // Accumulator for the area-weighted mean of the hole centroids, starting at the
            // origin.
            PuntoDueD pt = new PuntoDueD(0d, 0d, false);
            if (PolygonHoles.Count == 0)
                return GetOuterPolygon().GetCentroid();
            PuntoDueD pt2 = GetOuterPolygon().GetCentroid();
            double extArea = GetOuterPolygon().Area();
            double totalHoleArea = 0;
            for (int i = 0; i < PolygonHoles.Count; i++)
                totalHoleArea += GetHolePolygon(i).Area();
            // No hole area means the outer centroid stands as is; hole area equal to the outer
            // area would make the divisor below zero.
            if (totalHoleArea == 0 || totalHoleArea == extArea)
                return GetOuterPolygon().GetCentroid();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                PuntoDueD pt3 = GetHolePolygon(i).GetCentroid();
                pt3.Scale(GetHolePolygon(i).Area() / totalHoleArea);
                pt = PuntoDueD.Add(pt, pt3);
            }
            // Result is (A·Cext − H·Ch)/(A − H): the outer centroid pushed away from the hole
            // centroid Ch by H/(A − H) of their gap, taking the vector as running from pt to pt2.
            // Example: outer area 100 at (0,0), one hole of area 20 at (5,0): shift is
            // (−5,0)·20/80, giving (−1.25,0).
            Vector shift = new Vector(pt, pt2);
            shift.Scale(totalHoleArea / (extArea - totalHoleArea));
            pt2.Translate(shift);
            return pt2;
        }
        public void Scale(double factor)
        {
            Scale(factor, Centroid());
        }
        public void Subtract(PolygonWithHoles other, List<PolygonWithHoles> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Subtract(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new PolygonWithHoles(list[i]));
            }
        }
        /// <summary>
        /// Returns true, keeping every hole, as soon as the outer outline meets RemoveCollinearVertices(tolerance); otherwise
        /// removes the holes that meet it and returns false.
        /// </summary>
        public bool Simplify(double tolerance)
        {
            if (GetOuterPolygon() != null && GetOuterPolygon().RemoveCollinearVertices(tolerance))
                return true;
            // i advances only when the hole is kept, because RemoveAt shifts the following holes
            // down one place.
            for (int i = 0; i < PolygonHoles.Count;)
            {
                if (GetHolePolygon(i).RemoveCollinearVertices(tolerance))
                {
                    PolygonHoles.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            return false;
        }
        ~PolygonWithHoles()
        {
        }
    }

}
