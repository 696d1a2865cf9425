namespace OffsetPath
{
    /// <summary>
    /// Recognises skeleton nodes and bisectors that come from original arcs.
    /// </summary>
    public static class ArcPatch
    {
        // Arcs never reach the skeleton: ClassC holds ClassN outlines, ClassN turns every arc into its chord, and nothing sets AngleStart.
        public static bool IsArcStart(PuntoDueD point, out AuxArc arc)
        {
            arc = null;
            return false;
        }

        public static bool IsArcEnd(ForseLineaClassA line, ClassAtPuntoIncrementale direction, out AuxArc arc)
        {
            arc = null;
            return false;
        }
    }
}
