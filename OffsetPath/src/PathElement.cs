/*
 * Declares the operations each path segment supplies, so a profile can copy, intersect, measure,
 * split and reverse its elements alike.
 */
namespace OffsetPath {
    using System.Collections.Generic;

    public abstract class PathElement : GeometricElement {
        public abstract PathElement Clone();
        public abstract bool Intersect(PathElement other, List<PuntoDueD> intersections);
        public abstract double DistanceTo(PuntoDueD point, PuntoDueD nearest);
        /// <summary>
        /// Line passes non-line elements back through this call with the point arguments swapped,
        /// so an override must write ownPoint on itself and otherPoint on other.
        /// </summary>
        public abstract double DistanceTo(PathElement other, PuntoDueD ownPoint, PuntoDueD otherPoint);
        public abstract double Length();
        public abstract PuntoDueD Start();
        public abstract PuntoDueD End();
        public abstract void Split(List<PuntoDueD> splitPoints, List<PathElement> pieces);
        public abstract void Reverse();
    }
}
