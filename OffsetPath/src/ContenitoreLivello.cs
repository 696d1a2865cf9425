using System.Collections.Generic;

namespace OffsetPath
{
    /// <summary>
    /// One offset level: the shapes found at the same offset distance.
    /// </summary>
    public class ContenitoreLivello : List<PolygonalShape>
    {
    }
}
