using System.Collections.Generic;

namespace OffsetPath
{
    /// <summary>
    /// Closed loop of line and arc elements: each element ends where the next one starts, and the
    /// last one ends at the start of the first.
    /// </summary>
    public class ElementLoop : List<PathElement>
    {
        /// <summary>
        /// Self-intersections of the loop: for every pair of non-adjacent elements that meet, each
        /// meeting point with the index of the earlier element and of the later one.
        /// </summary>
        public void FindSelfIntersections(List<PuntoDueD> intersections, List<int> firstIndices, List<int> secondIndices)
        {
            for (int first = 0; first < Count; first++)
            {
                for (int second = first + 2; second < Count; second++)
                {
                    List<PuntoDueD> points = new List<PuntoDueD>();
                    if ((first == 0 && second == Count - 1) || !this[first].Intersect(this[second], points))
                    {
                        continue;
                    }
                    foreach (PuntoDueD point in points)
                    {
                        intersections.Add(point);
                        firstIndices.Add(first);
                        secondIndices.Add(second);
                    }
                }
            }
        }

        /// <summary>
        /// True when the loop winds clockwise (negative signed area) and clockwise is true, or winds
        /// counter-clockwise and clockwise is false.
        /// </summary>
        public bool HasWinding(bool clockwise)
        {
            return Geometry.IsClockwise(this) == clockwise;
        }

        /// <summary>
        /// True when every element of other starts inside this loop and crosses none of its
        /// elements.
        /// </summary>
        public bool Encloses(ElementLoop other)
        {
            OffsetProfilo2D outline = new OffsetProfilo2D();
            outline.TakeElements(this);
            return other.Count > 0 && other.TrueForAll(element => outline.Contains(element.Start()) && !outline.IsCrossedBy(element));
        }
    }
}
