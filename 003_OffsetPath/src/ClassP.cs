namespace OffsetPath
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Same as ClassR but orders by classA.b.d instead of c; ties and the same instance compare as
    /// 0, so sorting leaves their order undefined.
    /// </summary>
    public class ClassP : IComparer<PuntoDueD>
    {
        public ForseLineaClassA classA;

        public int Compare(PuntoDueD P1, PuntoDueD P2)
        {
            // Same instance returns 0 at once, skipping both evaluations.
            if (P1 != P2)
            {
                ClassAtPuntoIncrementale incremental = new ClassAtPuntoIncrementale(this.classA.a, P1);
                ClassAtPuntoIncrementale incremental2 = new ClassAtPuntoIncrementale(this.classA.a, P2);
                double num = this.classA.b.d(incremental);
                double num2 = this.classA.b.d(incremental2);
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
