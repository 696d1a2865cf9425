/*
 * Holds one face: its outline polygon, the linked list of skeleton edges around it, a hole flag,
 * and the BorderPolygonGroup assigned later through SetGroup. The constructor makes this face the
 * owner of every edge in the list.
 */
using System.Collections.Generic;

namespace OffsetPath
{
    public class Face
    {
        private Polygon outline;

        private LinkedList<SkeletonEdge> edges;

        private bool isHole;

        private BorderPolygonGroup group;

        private int? hashCode = null;

        public Face(Polygon outline, LinkedList<SkeletonEdge> edgeList, bool isHole)
        {
            this.outline = outline;
            edges = edgeList;
            this.isHole = isHole;
            foreach (SkeletonEdge item in edgeList)
            {
                item.SetOwner(this);
            }
        }

        public bool IsHole()
        {
            return isHole;
        }

        public void SetGroup(BorderPolygonGroup group)
        {
            this.group = group;
        }

        public BorderPolygonGroup GetGroup()
        {
            return group;
        }

        public LinkedList<SkeletonEdge> GetEdges()
        {
            return edges;
        }

        public Polygon GetOutline()
        {
            return outline;
        }

        public override int GetHashCode()
        {
            // A random value made on the first call and kept after that; Equals is not overridden,
            // so it stays reference equality.
            hashCode ??= System.Guid.NewGuid().GetHashCode();
            return hashCode.Value;
        }
    }
}
