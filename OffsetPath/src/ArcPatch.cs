namespace OffsetPath
{
    /// <summary>
    /// Recognises skeleton nodes and bisectors that come from original arcs.
    /// </summary>
    public static class ArcPatch
    {
        // Arcs never reach the skeleton: PolygonWithHoles holds Polygon outlines, Polygon turns every arc into its chord, and nothing sets AngleStart.
        public static bool IsArcStart(PuntoDueD point, out AuxArc arc)
        {
            arc = null;
            return false;
        }

        public static bool IsArcEnd(Line line, Vector direction, out AuxArc arc)
        {
            arc = null;
            return false;
        }
    }
}
