using System.Collections.Generic;

namespace OffsetPath
{
    /// <summary>
    /// A list of path elements with in-place filters. Items move between lists by popping from the
    /// end, so each transfer reverses their order unless they are popped a second time.
    /// </summary>
    public class ElementLoopList : List<ElementLoop>
    {
        /// <summary>
        /// Drops an item when it fails HasWinding(true) and some earlier item, itself failing
        /// HasWinding(true), returns true from Encloses on it. Items passing HasWinding(true) are always
        /// kept. Survivors come back in reverse order.
        /// </summary>
        public void RemoveNestedHoles()
        {
            List<ElementLoop> kept = new ElementLoopList();
            while (Count > 0)
            {
                var current = this[Count - 1];
                RemoveAt(Count - 1);
                if (!current.HasWinding(true))
                {
                    for (var index = 0; index < Count; index++)
                    {
                        if (this[index].HasWinding(true) || !this[index].Encloses(current)) continue;
                        current = null;
                        // Pushes index past Count to leave the loop on the first match.
                        index += Count;
                    }
                }
                if (current != null)
                {
                    kept.Add(current);
                }
            }
            MoveAllFrom(kept);
        }

        /// <summary>
        /// Appends every item and empties the argument, so the items end up only in this list.
        /// </summary>
        public void MoveAllFrom(List<ElementLoop> items)
        {
            for (var index = 0; index < items.Count; index++)
            {
                Add(items[index]);
            }
            items.Clear();
        }

        public ElementLoop TakeAt(int index)
        {
            var item = this[index];
            RemoveAt(index);
            return item;
        }

        /// <summary>
        /// Removes from loops each item that some member of this list, failing HasWinding(true),
        /// accepts through Encloses. Survivors keep their original order because kept is popped a
        /// second time.
        /// </summary>
        public void RemoveLoopsInsideHoles(ElementLoopList loops)
        {
            var kept = new ElementLoopList();
            while (loops.Count > 0)
            {
                var current = loops.TakeAt(loops.Count - 1);
                for (var index = 0; index < Count; index++)
                {
                    if (this[index].HasWinding(true) || !this[index].Encloses(current)) continue;
                    current = null;
                    index += Count;
                }
                if (current != null)
                {
                    kept.Add(current);
                }
            }
            while (kept.Count > 0)
            {
                loops.Add(kept.TakeAt(kept.Count - 1));
            }
        }

        /// <summary>
        /// Moves items passing HasWinding(clockwise) into this list in reverse order. The rest go back to
        /// source in their original order.
        /// </summary>
        public void MoveByOrientation(ElementLoopList source, bool clockwise)
        {
            var rest = new ElementLoopList();
            while (source.Count > 0)
            {
                var item = source.TakeAt(source.Count - 1);
                if (item.HasWinding(clockwise))
                {
                    Add(item);
                }
                else
                {
                    rest.Add(item);
                }
            }
            while (rest.Count > 0)
            {
                source.Add(rest.TakeAt(rest.Count - 1));
            }
        }

        ~ElementLoopList() { }
    }
}
