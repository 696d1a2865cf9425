namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Orders points by the value that referenceLine.direction.ClockwiseAngleTo gives for the increment from referenceLine.startPoint to each
    /// point; equal values and the same instance compare as 0, so a sort gives no order among ties.
    /// </summary>
    public class ClockwiseAngleComparer : IComparer<PuntoDueD>
    {
        public Line referenceLine;

        public int Compare(PuntoDueD first, PuntoDueD second)
        {
            // Same instance short-circuits to 0 without building increments or evaluating
            // referenceLine.direction.ClockwiseAngleTo.
            if (first != second)
            {
                Vector toFirst = new Vector(this.referenceLine.startPoint, first);
                Vector toSecond = new Vector(this.referenceLine.startPoint, second);
                double firstAngle = this.referenceLine.direction.ClockwiseAngleTo(toFirst);
                double secondAngle = this.referenceLine.direction.ClockwiseAngleTo(toSecond);
                if (firstAngle > secondAngle)
                {
                    return 1;
                }
                if (firstAngle < secondAngle)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
