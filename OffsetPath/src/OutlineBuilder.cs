using System.Collections.Generic;
namespace OffsetPath
{
    /// <summary>
    /// Builds one closed outline through a set of points: it starts from their convex hull and
    /// inserts each remaining point into the edge where it lengthens the outline least.
    /// </summary>
    public class OutlineBuilder
    {
        private readonly List<PuntoDueD> outline = new List<PuntoDueD>();

        public OutlineBuilder()
        {
        }

        /// <summary>
        /// Finishes the merge by closing the outline: the first point is repeated at the end.
        /// </summary>
        public void Close()
        {
            if (outline.Count > 0)
            {
                outline.Add(outline[0]);
            }
        }

        /// <summary>
        /// Starts from the hull polygon; a closing point equal to the first is dropped.
        /// </summary>
        public void StartFromHull(PointList hull)
        {
            outline.Clear();
            outline.AddRange(hull);
            if (outline.Count > 1 && Same(outline[0], outline[outline.Count - 1]))
            {
                outline.RemoveAt(outline.Count - 1);
            }
        }

        /// <summary>
        /// Inserts the point into the edge where it adds the least length. A point with the same
        /// coordinates as one already on the outline is skipped.
        /// </summary>
        public void InsertPoint(PuntoDueD point)
        {
            int best = 0;
            double bestCost = double.MaxValue;
            for (int index = 0; index < outline.Count; index++)
            {
                PuntoDueD start = outline[index];
                if (Same(start, point))
                {
                    return;
                }
                PuntoDueD end = outline[(index + 1) % outline.Count];
                double cost = start.DistanceTo(point) + point.DistanceTo(end) - start.DistanceTo(end);
                if (cost < bestCost)
                {
                    bestCost = cost;
                    best = index + 1;
                }
            }
            outline.Insert(best, point);
        }

        /// <summary>
        /// Writes the closed point sequence (first point repeated at the end) into result.
        /// </summary>
        public void GetOutline(PointList result)
        {
            result.Clear();
            result.AddRange(outline);
        }

        private static bool Same(PuntoDueD first, PuntoDueD second)
        {
            return first.X == second.X && first.Y == second.Y;
        }
    }
}
