using System.Collections.Generic;

namespace OffsetPath
{
    public class CurvedShape : PolygonalShape
    {
        public CurvedShape()
        {
            ExternProfile = new CurvedPolygon();
        }
        /// <summary>
        /// Deep-copies the outer outline and every hole into new CurvedPolygon instances, so later edits
        /// do not reach source.
        /// </summary>
        public CurvedShape(PolygonalShape source)
        {
            ExternProfile = new CurvedPolygon(source.GetExternPolygon());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new CurvedPolygon(source.GetHolesProfileAt(i)));
            }
        }
        public CurvedShape(CurvedPolygon outline)
        {
            ExternProfile = new CurvedPolygon(outline);
        }
        public CurvedShape(CurvedShape source)
        {
            ExternProfile = new CurvedPolygon(source.GetOuterOutline());
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new CurvedPolygon(source.GetHoleOutline(i)));
            }
        }
        public CurvedShape(OffsetProfilo2D outline)
        {
            ExternProfile = new CurvedPolygon(outline);
        }
        public CurvedPolygon GetOuterOutline()
        {
            return ExternProfile as CurvedPolygon;
        }
        /// <summary>
        /// Overwrites the outer outline in place, then replaces all holes with copies of those of
        /// source.
        /// </summary>
        public void CopyFrom(PolygonalShape source)
        {
            ExternProfile.CopyFrom(source.GetExternPolygon());
            PolygonHoles.Clear();
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new CurvedPolygon(source.GetHolesProfileAt(i)));
            }
        }
        /// <summary>
        /// Stores outline itself, not a copy, so changes made by the caller show up in this shape.
        /// </summary>
        public void SetOuterOutline(CurvedPolygon outline)
        {
            ExternProfile = outline;
        }
        public void CopyFrom(CurvedShape source)
        {
            ExternProfile.CopyFrom(source.GetOuterOutline());
            PolygonHoles.Clear();
            for (int i = 0; i < source.holesCount(); i++)
            {
                PolygonHoles.Add(new CurvedPolygon(source.GetHoleOutline(i)));
            }
        }
        /// <summary>
        /// A hole that is not a CurvedPolygon is ignored without any error.
        /// </summary>
        public void AddHoleIfOwnType(OffsetProfilo2D hole)
        {
            if (hole is CurvedPolygon)
            {
                PolygonHoles.Add(hole);
            }
        }
        public void RemoveHoleAt(int index)
        {
            PolygonHoles.RemoveAt(index);
        }
        public void SetHoleAt(int index, CurvedPolygon hole)
        {
            PolygonHoles[index] = hole;
        }
        public void SetHoleAtIfOwnType(int index, OffsetProfilo2D hole)
        {
            if (hole is CurvedPolygon)
            {
                PolygonHoles[index] = hole;
            }
        }
        /// <summary>
        /// Results arrive as PolygonalShape and are each copied into a new CurvedShape before being
        /// added to result.
        /// </summary>
        public void Union(CurvedShape other, List<CurvedShape> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Union(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new CurvedShape(list[i]));
            }
        }
        /// <summary>
        /// Takes each hole's area and centre away from the running area and point, so the centre
        /// moves away from the holes.
        /// </summary>
        private PuntoDueD Centroid()
        {
            PuntoDueD p = GetOuterOutline().GetCentroid();
            double remainingArea = GetOuterOutline().Area();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                Vector shift = new Vector(p, GetHoleOutline(i).GetCentroid());
                double holeArea = GetHoleOutline(i).Area();
                // Weight example: remaining 40 and hole 10 give -10 / 30, a step away from the hole.
                shift.Scale(-holeArea / (remainingArea - holeArea));
                p.X += shift.dx;
                p.Y += shift.dy;
                remainingArea -= holeArea;
            }
            return p;
        }
        public void AddHole(CurvedPolygon hole)
        {
            PolygonHoles.Add(hole);
        }
        public CurvedPolygon GetHoleOutline(int index)
        {
            return PolygonHoles[index] as CurvedPolygon;
        }
        public void Intersect(CurvedShape other, List<CurvedShape> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Intersect(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new CurvedShape(list[i]));
            }
        }
        /// <summary>
        /// Net value: the outer outline's Area() minus the Area() of every hole; with no holes it is just
        /// the outer value.
        /// </summary>
        public double Area()
        {
            double area = 0.0;
            area += GetOuterOutline().Area();
            for (int i = 0; i < PolygonHoles.Count; i++)
            {
                area -= GetHoleOutline(i).Area();
            }
            return area;
        }
        public void Subtract(CurvedShape other, List<CurvedShape> result, Settings options)
        {
            List<PolygonalShape> list = new List<PolygonalShape>();
            Subtract(other, list, options);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(new CurvedShape(list[i]));
            }
        }
    }
}
