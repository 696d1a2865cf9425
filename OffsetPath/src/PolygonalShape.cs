using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace OffsetPath
{
    /// <summary>
    /// Shape: an outer profile with holes inside it. Boolean operations take each outline as the
    /// polygon through its element ends (arcs as chords) and return shapes whose outlines are
    /// clockwise Polygon profiles.
    /// </summary>
    public class PolygonalShape
    {
        public OffsetProfilo2D ExternProfile;

        public List<OffsetProfilo2D> PolygonHoles = new List<OffsetProfilo2D>();

        public PolygonalShape()
        {
        }

        /// <summary>
        /// Shape with the given outer profile itself (not a copy) and no holes.
        /// </summary>
        public PolygonalShape(OffsetProfilo2D externProfile)
        {
            ExternProfile = externProfile;
        }

        public int holesCount()
        {
            return PolygonHoles.Count;
        }

        public OffsetProfilo2D GetExternPolygon()
        {
            return ExternProfile;
        }

        public OffsetProfilo2D GetHolesProfileAt(int index)
        {
            return PolygonHoles[index];
        }

        /// <summary>
        /// Union with other.
        /// </summary>
        public void Union(PolygonalShape other, List<PolygonalShape> result, Settings options)
        {
            BooleanOperation(other, result, false, false, options);
        }

        /// <summary>
        /// Boolean operation with other, result shapes appended to result. The flags say which
        /// parts of each shape's area are kept: (false, false) union, (true, true) intersection,
        /// (false, true) this minus other, (true, false) other minus this. Coordinates are rounded
        /// to the decimals of the options' tolerance (6 without options).
        /// </summary>
        public void BooleanOperation(PolygonalShape other, List<PolygonalShape> result, bool keepThisInsideOther, bool keepOtherInsideThis, Settings options)
        {
            ClipType operation = keepThisInsideOther != keepOtherInsideThis ? ClipType.Difference
                : keepThisInsideOther ? ClipType.Intersection : ClipType.Union;
            bool otherFirst = keepThisInsideOther && !keepOtherInsideThis;
            int precision = options == null ? 6
                : Math.Max(0, Math.Min(8, (int)Math.Ceiling(-Math.Log10(options.GetTolerance()))));
            PolyTreeD tree = new PolyTreeD();
            Clipper.BooleanOp(operation, (otherFirst ? other : this).Paths(), (otherFirst ? this : other).Paths(),
                tree, FillRule.EvenOdd, precision);
            AddShapes(tree, result);
        }

        /// <summary>
        /// Rotates the outline and the holes by angle about centre.
        /// </summary>
        public void Rotate(double angle, PuntoDueD centre)
        {
            ExternProfile.Rotate(angle, centre);
            PolygonHoles.ForEach(hole => hole.Rotate(angle, centre));
        }

        public void AddHole(OffsetProfilo2D hole)
        {
            PolygonHoles.Add(hole);
        }

        /// <summary>
        /// True when the point is inside the outline and in no hole.
        /// </summary>
        public bool Contains(PuntoDueD point)
        {
            return ExternProfile.Contains(point) && !PolygonHoles.Exists(hole => hole.Contains(point));
        }

        /// <summary>
        /// Sets box to the bounds of the shape, which are those of its outline.
        /// </summary>
        public void GetBounds(Box box)
        {
            ExternProfile.GetBounds(box);
        }

        /// <summary>
        /// Intersection with other.
        /// </summary>
        public void Intersect(PolygonalShape other, List<PolygonalShape> result, Settings options)
        {
            BooleanOperation(other, result, true, true, options);
        }

        /// <summary>
        /// Scales the outline and the holes by factor about centre.
        /// </summary>
        public void Scale(double factor, PuntoDueD centre)
        {
            ExternProfile.Scale(factor, centre);
            PolygonHoles.ForEach(hole => hole.Scale(factor, centre));
        }

        /// <summary>
        /// This shape minus other.
        /// </summary>
        public void Subtract(PolygonalShape other, List<PolygonalShape> result, Settings options)
        {
            BooleanOperation(other, result, false, true, options);
        }

        /// <summary>
        /// True when the profile lies inside the shape, so that it can become a new hole: it starts
        /// inside the outline and outside every hole, crosses neither, and encloses no hole.
        /// </summary>
        public bool FitsAsHole(OffsetProfilo2D profile)
        {
            if (profile.GetListaLineaArco().Count == 0)
            {
                return false;
            }
            PuntoDueD start = profile.GetListaLineaArco()[0].Start();
            return ExternProfile.Contains(start) && !ExternProfile.IsCrossedBy(profile) && PolygonHoles.TrueForAll(hole =>
                !hole.Contains(start) && !hole.IsCrossedBy(profile) &&
                (hole.GetListaLineaArco().Count == 0 || !profile.Contains(hole.GetListaLineaArco()[0].Start())));
        }

        private PathsD Paths()
        {
            PathsD paths = new PathsD { Path(ExternProfile) };
            PolygonHoles.ForEach(hole => paths.Add(Path(hole)));
            return paths;
        }

        private static PathD Path(OffsetProfilo2D profile)
        {
            return new PathD(profile.GetListaLineaArco().Select(element => new PointD(element.Start().X, element.Start().Y)));
        }

        /// <summary>
        /// Each outer outline of the tree becomes a shape with the holes directly inside it; the
        /// islands inside those holes become shapes of their own.
        /// </summary>
        private static void AddShapes(PolyPathD node, List<PolygonalShape> result)
        {
            foreach (PolyPathD outer in node)
            {
                PolygonalShape shape = new PolygonalShape(Profile(outer.Polygon));
                result.Add(shape);
                foreach (PolyPathD hole in outer)
                {
                    shape.AddHole(Profile(hole.Polygon));
                    AddShapes(hole, result);
                }
            }
        }

        private static OffsetProfilo2D Profile(PathD path)
        {
            return new Polygon(path.Select(point => new PuntoDueD(point.x, point.y)).ToList(), false);
        }
    }
}
