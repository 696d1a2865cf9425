using System.Collections.Generic;
namespace OffsetPath
{
    /// <summary>
    /// Orders points by their MethodC value against the reference point a, which must be set before
    /// sorting.
    /// </summary>
    public class ClassE : IComparer<PuntoDueD>
    {
        public PuntoDueD a;
        public int Compare(PuntoDueD P1, PuntoDueD P2)
        {
            // The same instance compares as equal without calling MethodC; equal values also
            // return 0.
            if ((object)P1 != P2)
            {
                double num = P1.MethodC(a);
                double num2 = P2.MethodC(a);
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
    public class ClassU : IComparer<PuntoDueD>
    {
        public int Compare(PuntoDueD A, PuntoDueD B)
        {
            if ((object)A != B)
            {
                if (A.X > B.X)
                {
                    return 1;
                }
                if (A.X < B.X)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
