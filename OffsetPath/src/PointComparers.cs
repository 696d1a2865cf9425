using System.Collections.Generic;
namespace OffsetPath
{
    /// <summary>
    /// Orders points by their MethodC value against the reference point a, which must be set before
    /// sorting.
    /// </summary>
    public class DistanceComparer : IComparer<PuntoDueD>
    {
        public PuntoDueD reference;
        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // The same instance compares as equal without calling MethodC; equal values also
            // return 0.
            if ((object)first != second)
            {
                double num = first.DistanceTo(reference);
                double num2 = second.DistanceTo(reference);
                if (num > num2)
                {
                    return 1;
                }
                if (num < num2)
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
