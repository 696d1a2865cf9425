using System.Collections.Generic;

namespace OffsetPath
{
    public class ClassF
    {
        private ClassN node;

        private LinkedList<SkeletroBaseLineaClasseI> edges;

        private bool flag;

        private ClassZ link;

        /// <summary>
        /// The hash is drawn at random once and then kept, so it stays the same for this instance's
        /// lifetime but differs between instances that hold equal data.
        /// </summary>
        private int? hashCode = null;

        public ClassF(ClassN owner, LinkedList<SkeletroBaseLineaClasseI> edgeList, bool isFlagged)
        {
            node = owner;
            edges = edgeList;
            flag = isFlagged;
            // Every edge gets a back reference to this face while it is built.
            foreach (SkeletroBaseLineaClasseI item in edgeList)
            {
                item.MethodA(this);
            }
        }

        public bool MethodA()
        {
            return flag;
        }

        public void MethodA(ClassZ value)
        {
            link = value;
        }

        public ClassZ MethodB()
        {
            return link;
        }

        public LinkedList<SkeletroBaseLineaClasseI> MethodC()
        {
            return edges;
        }

        public ClassN MethodD()
        {
            return node;
        }

        public override int GetHashCode()
        {
            hashCode ??= System.Guid.NewGuid().GetHashCode();
            return hashCode.Value;
        }
    }
}
