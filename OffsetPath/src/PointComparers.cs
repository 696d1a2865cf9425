using System.Collections.Generic;
namespace OffsetPath
{
    /// <summary>
    /// Orders points by their DistanceTo value against the point in reference, which must be set before
    /// sorting.
    /// </summary>
    public class DistanceComparer : IComparer<PuntoDueD>
    {
        public PuntoDueD reference;
        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // The same instance compares as equal without calling DistanceTo; equal values also
            // return 0.
            if ((object)first != second)
            {
                double firstDistance = first.DistanceTo(reference);
                double secondDistance = second.DistanceTo(reference);
                if (firstDistance > secondDistance)
                {
                    return 1;
                }
                if (firstDistance < secondDistance)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
    /// <summary>
    /// Orders points by X only, so points with equal X compare as equal whatever their Y.
    /// </summary>
    public class XComparer : IComparer<PuntoDueD>
    {
        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            if ((object)first != second)
            {
                if (first.X > second.X)
                {
                    return 1;
                }
                if (first.X < second.X)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
