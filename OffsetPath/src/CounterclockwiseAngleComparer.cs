namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Same as ClockwiseAngleComparer but orders by classA.b.d instead of c; ties and the same instance compare as
    /// 0, so sorting leaves their order undefined.
    /// </summary>
    public class CounterclockwiseAngleComparer : IComparer<PuntoDueD>
    {
        public Line referenceLine;

        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // Same instance returns 0 at once, skipping both evaluations.
            if (first != second)
            {
                Vector incremental = new Vector(this.referenceLine.startPoint, first);
                Vector incremental2 = new Vector(this.referenceLine.startPoint, second);
                double num = this.referenceLine.direction.CounterClockwiseAngleTo(incremental);
                double num2 = this.referenceLine.direction.CounterClockwiseAngleTo(incremental2);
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
}
