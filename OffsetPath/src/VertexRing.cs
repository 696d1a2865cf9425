/*
 * Keeps a closed ring of skeleton vertices in two forms that must stay in step: a LinkedList that
 * gives order and count, and each vertex's own previous and next links. Each vertex's data slot
 * under NodeKey holds its LinkedListNode, so insertions and removals need no search. Single-vertex
 * edits (insert before or after, remove) patch both forms in place. Whole-ring changes rebuild
 * both through SetVertices: collapsing a ring of at most three vertices onto one, merging another
 * ring in at a split event, or breaking this ring into two. The split operations need SetOwner to
 * have been called first, because they update the owning Skeleton's set of rings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OffsetPath
{
	public class VertexRing
	{

		/// <summary>
		/// Links the given vertices into a ring in enumeration order and points each of them at
		/// this ring.
		/// </summary>
		public VertexRing (IEnumerable<SkeletonNode> vertices, bool isHole)
		{
			this.isHole = isHole;
			this.SetVertices(vertices);
		}

		/// <summary>
		/// Gives parallel vertices a convexity taken from their neighbours. The first non-parallel
		/// vertex is the anchor. Walking forward from it, each parallel vertex is set from its
		/// predecessor, which has already been resolved by then, so the value carries along runs of
		/// parallel vertices. Non-parallel vertices keep their own flag. Example: with a convex
		/// anchor, a following antiparallel vertex becomes non-convex, and a plain parallel vertex
		/// after that stays non-convex.
		/// </summary>
		public void ResolveParallelConvexity ()
		{
			SkeletonNode skeletonNode = null;
			foreach (SkeletonNode skeletonNode2 in this.vertexList) {
				if (!skeletonNode2.IsParallel()) {
					skeletonNode = skeletonNode2;
					break;
				}
			}
			// With no anchor every vertex is parallel, so all are marked convex; an empty ring
			// changes nothing.
			if (skeletonNode == null) {
				foreach (SkeletonNode skeletonNode3 in this.vertexList) {
					skeletonNode3.SetConvex(true);
				}
			} else {
				SkeletonNode skeletonNode4 = skeletonNode.GetNext();
				// A flagged reflex vertex takes the inverse of its predecessor's IsConvex; a
				// non-reflex one copies it.
				while (skeletonNode4 != skeletonNode) {
					if (skeletonNode4.IsParallel()) {
						if (skeletonNode4.IsAntiparallel()) {
							skeletonNode4.SetConvex(!skeletonNode4.GetPrevious().IsConvex());
						} else {
							skeletonNode4.SetConvex(skeletonNode4.GetPrevious().IsConvex());
						}
					}
					skeletonNode4 = skeletonNode4.GetNext();
				}
			}
		}

		/// <summary>
		/// Old vertices first lose their list node and their ring, so none keeps a stale reference;
		/// then the new ones are appended and tagged with their list node.
		/// </summary>
		private void SetVertices (IEnumerable<SkeletonNode> vertices)
		{
			foreach (SkeletonNode skeletonNode in this.vertexList) {
				skeletonNode.SetData(VertexRing.NodeKey, null);
				skeletonNode.SetRing(null);
			}
			this.vertexList.Clear();
			foreach (SkeletonNode skeletonNode2 in vertices) {
				LinkedListNode<SkeletonNode> value = this.vertexList.AddLast(skeletonNode2);
				skeletonNode2.SetData(VertexRing.NodeKey, value);
			}
			// Each vertex is linked to its list predecessor, and the first one to the last, which
			// closes the ring. A single vertex becomes its own previous and next, and an empty
			// input leaves no links.
			if (this.vertexList.Count != 0) {
				for (LinkedListNode<SkeletonNode> linkedListNode3 = this.vertexList.First; linkedListNode3 != null; linkedListNode3 = linkedListNode3.Next) {
					SkeletonNode value2 = linkedListNode3.Value;
					LinkedListNode<SkeletonNode> linkedListNode4 = linkedListNode3.Previous;
					if (linkedListNode4 == null) {
						linkedListNode4 = this.vertexList.Last;
					}
					SkeletonNode value3 = linkedListNode4.Value;
					value3.SetNext(value2);
					value2.SetPrevious(value3);
					value2.SetRing(this);
				}
			}
		}

		/// <summary>
		/// Needs at most three vertices and throws otherwise. Each old vertex gets the target as a
		/// child and leaves the ring, which then holds only the target, linked to itself.
		/// </summary>
		public void CollapseTo (SkeletonNode vertex)
		{
			if (this.GetVertexCount() > 3) {
				throw new InvalidOperationException();
			}
			// Neighbours share edges, since one vertex's outgoing edge is the next one's incoming
			// edge. The dictionary keys remove the duplicates so each edge gets the event node
			// once: for a triangle, six stores give three edges.
			Dictionary<SkeletonEdge, bool> dictionary = new Dictionary<SkeletonEdge, bool>();
			foreach (SkeletonNode skeletonNode in this.vertexList) {
				skeletonNode.SetRing(null);
				skeletonNode.AddChild(vertex);
				skeletonNode.SetData(VertexRing.NodeKey, null);
				dictionary[skeletonNode.GetOutgoingEdge()] = true;
				dictionary[skeletonNode.GetIncomingEdge()] = true;
			}
			foreach (KeyValuePair<SkeletonEdge, bool> keyValuePair in dictionary) {
				keyValuePair.Key.AddEventNode(vertex);
			}
			this.vertexList.Clear();
			LinkedListNode<SkeletonNode> value = this.vertexList.AddLast(vertex);
			vertex.SetData(VertexRing.NodeKey, value);
			vertex.SetPrevious(vertex);
			vertex.SetNext(vertex);
			vertex.SetRing(this);
		}

		/// <summary>
		/// Must be called before JoinAtSplit or BreakAtSplit, both of which read the owner.
		/// </summary>
		public void SetOwner (Skeleton owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Needs inserted to belong to no ring, and existing to belong to this ring and carry its
		/// list node; anything else throws ArgumentException.
		/// </summary>
		public void InsertAfter (SkeletonNode existing, SkeletonNode inserted)
		{
			if (existing == null || inserted == null || inserted == existing || inserted.GetRing() != null || existing.GetRing() != this) {
				throw new ArgumentException();
			}
			LinkedListNode<SkeletonNode> linkedListNode = existing.GetData(VertexRing.NodeKey) as LinkedListNode<SkeletonNode>;
			if (linkedListNode == null) {
				throw new ArgumentException();
			}
			// Inserted at the same place in the list as in the links, so list order keeps matching
			// traversal order.
			LinkedListNode<SkeletonNode> value = this.vertexList.AddAfter(linkedListNode, inserted);
			inserted.SetData(VertexRing.NodeKey, value);
			// Captures the old successor before relinking, since SetNext(inserted) overwrites it.
			SkeletonNode skeletonNode = existing.GetNext();
			existing.SetNext(inserted);
			inserted.SetNext(skeletonNode);
			skeletonNode.SetPrevious(inserted);
			inserted.SetPrevious(existing);
			inserted.SetRing(this);
		}

		/// <summary>
		/// Handles a split event whose split vertex lies in another ring. The vertex in this ring
		/// that the event replaces is the event's first parent. The two rings become one, held by
		/// this ring, and the other ring is dropped from the owner. Returns true once merged.
		/// </summary>
		public bool JoinAtSplit (SkeletonNode eventVertex, SkeletonNode splitVertex, out SkeletonNode firstNew, out SkeletonNode secondNew)
		{
			if (eventVertex == null || splitVertex == null) {
				throw new ArgumentException();
			}
			// Throws if the replaced vertex is not in this ring.
			SkeletonNode skeletonNode = eventVertex.GetParent(0);
			if (skeletonNode.GetRing() != this) {
				throw new InvalidOperationException();
			}
			firstNew = null;
			secondNew = null;
			Skeleton skeleton = this.GetOwner();
			bool result;
			if (splitVertex == null) {
				result = false;
			} else {
				VertexRing vertexRing = splitVertex.GetRing();
				// Both new vertices share the event point; the first takes the event's incoming edge
				// and the split's outgoing edge, the second takes the split's outgoing edge and the
				// event's outgoing edge.
				firstNew = new SkeletonNode(eventVertex.GetPoint(), eventVertex.GetIncomingEdge(), splitVertex.GetOutgoingEdge(), true);
				secondNew = new SkeletonNode(eventVertex.GetPoint(), splitVertex.GetOutgoingEdge(), eventVertex.GetOutgoingEdge(), true);
				// For antiparallel events both new vertices take the event's distance.
				if (eventVertex.IsAntiparallel()) {
					firstNew.SetDistance(eventVertex.GetDistance());
				}
				if (eventVertex.IsAntiparallel()) {
					secondNew.SetDistance(eventVertex.GetDistance());
				}
				// Both new vertices are forced to convex, whatever their own computation gave.
				if (!firstNew.IsConvex()) {
					firstNew.SetConvex(true);
				}
				if (!secondNew.IsConvex()) {
					secondNew.SetConvex(true);
				}
				this.MergeWith(skeletonNode, firstNew, secondNew, vertexRing, splitVertex);
				// The other ring's vertices now point at this ring, so that ring is removed from
				// the owner. The hole flag is then recomputed, since a hole may have gone.
				skeleton.RemoveRing(vertexRing);
				skeleton.UpdateHasHoles();
				// The replaced vertex is fully unlinked and stays only as the event's parent.
				skeletonNode.SetRing(null);
				skeletonNode.SetPrevious(null);
				skeletonNode.SetNext(null);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds the merged order: firstNew; the other ring from after splitVertex round to its
		/// predecessor; splitVertex; secondNew; then this ring from after oldVertex round to its
		/// predecessor. oldVertex drops out and two vertices are added, so the count must be this
		/// ring's count plus the other's plus one. Example: rings of 4 and 3 give 1 + 2 + 1 + 1 + 3
		/// = 8.
		/// </summary>
		private void MergeWith (SkeletonNode oldVertex, SkeletonNode firstNew, SkeletonNode secondNew, VertexRing other, SkeletonNode splitVertex)
		{
			List<SkeletonNode> list = new List<SkeletonNode>
			{
				firstNew
			};
			SkeletonNode skeletonNode = splitVertex.GetNext();
			while (skeletonNode != splitVertex) {
				list.Add(skeletonNode);
				// Stops the walk if the links never come back to the start vertex.
				if (list.Count >= this.GetVertexCount() + other.GetVertexCount()) {
					throw new CustomException("Merge LAV encounter infinite loop.");
				}
				skeletonNode = skeletonNode.GetNext();
			}
			list.Add(splitVertex);
			list.Add(secondNew);
			skeletonNode = oldVertex.GetNext();
			while (skeletonNode != oldVertex) {
				list.Add(skeletonNode);
				if (list.Count > this.GetVertexCount() + other.GetVertexCount() + 1) {
					throw new CustomException("Merge LAV encounter infinite loop.");
				}
				skeletonNode = skeletonNode.GetNext();
			}
			if (list.Count != this.GetVertexCount() + other.GetVertexCount() + 1) {
				throw new CustomException("Break LAV error: invalid vertex count.");
			}
			// Merging with a non-hole ring makes the result a non-hole; two holes stay a hole.
			if (!other.IsHole()) {
				this.isHole = false;
			}
			// Relinks every node to this ring, including the nodes that came from the other ring.
			this.SetVertices(list);
		}

		/// <summary>
		/// Cuts the ring in two at oldVertex and splitVertex. The first part runs from after
		/// splitVertex to before oldVertex and ends with firstNew. The second starts with
		/// secondNew, runs from after oldVertex to before splitVertex and ends with splitVertex.
		/// Example: six vertices, with oldVertex at 0 and splitVertex at 3, give parts (4, 5,
		/// firstNew) and (secondNew, 1, 2, 3), 7 vertices in all.
		/// </summary>
		private void BreakInto (SkeletonNode oldVertex, SkeletonNode firstNew, SkeletonNode secondNew, SkeletonNode splitVertex, out VertexRing firstPart, out VertexRing secondPart)
		{
			firstPart = null;
			secondPart = null;
			List<SkeletonNode> list = new List<SkeletonNode>();
			for (SkeletonNode skeletonNode = splitVertex.GetNext(); skeletonNode != oldVertex; skeletonNode = skeletonNode.GetNext()) {
				list.Add(skeletonNode);
				if (list.Count >= this.GetVertexCount()) {
					throw new CustomException("Break LAV encounter infinite loop.");
				}
			}
			list.Add(firstNew);
			List<SkeletonNode> list2 = new List<SkeletonNode>
			{
				secondNew
			};
			for (SkeletonNode skeletonNode2 = oldVertex.GetNext(); skeletonNode2 != splitVertex; skeletonNode2 = skeletonNode2.GetNext()) {
				list2.Add(skeletonNode2);
				if (list2.Count >= this.GetVertexCount()) {
					throw new CustomException("Break LAV encounter infinite loop.");
				}
			}
			list2.Add(splitVertex);
			if (list.Count + list2.Count != this.GetVertexCount() + 1) {
				throw new CustomException("Break LAV error: invalid vertex count.");
			}
			// Both parts inherit the hole flag. Their constructors relink the nodes and point them
			// at the new rings; this ring's own list is left as it was.
			firstPart = new VertexRing(list, this.IsHole());
			secondPart = new VertexRing(list2, this.IsHole());
		}

		/// <summary>
		/// Works like JoinAtSplit, but here both vertices sit in this ring. The ring is replaced in
		/// the owner by two new rings, which are handed back through the out parameters.
		/// </summary>
		public bool BreakAtSplit (SkeletonNode eventVertex, SkeletonNode splitVertex, out SkeletonNode firstNew, out SkeletonNode secondNew, out VertexRing firstPart, out VertexRing secondPart)
		{
			if (eventVertex == null || splitVertex == null) {
				throw new ArgumentException();
			}
			SkeletonNode skeletonNode = eventVertex.GetParent(0);
			if (skeletonNode.GetRing() != this) {
				throw new InvalidOperationException();
			}
			firstNew = null;
			secondNew = null;
			firstPart = null;
			secondPart = null;
			Skeleton skeleton = this.GetOwner();
			if (splitVertex == null) {
				throw new CustomException("Can not find split edge in LAV.");
			}
			firstNew = new SkeletonNode(eventVertex.GetPoint(), eventVertex.GetIncomingEdge(), splitVertex.GetOutgoingEdge(), true);
			secondNew = new SkeletonNode(eventVertex.GetPoint(), splitVertex.GetOutgoingEdge(), eventVertex.GetOutgoingEdge(), true);
			if (eventVertex.IsAntiparallel()) {
				firstNew.SetDistance(eventVertex.GetDistance());
			}
			if (eventVertex.IsAntiparallel()) {
				secondNew.SetDistance(eventVertex.GetDistance());
			}
			if (!firstNew.IsConvex()) {
				firstNew.SetConvex(true);
			}
			if (!secondNew.IsConvex()) {
				secondNew.SetConvex(true);
			}
			this.BreakInto(skeletonNode, firstNew, secondNew, splitVertex, out firstPart, out secondPart);
			// This ring leaves the owner before the two parts are added.
			skeleton.RemoveRing(this);
			skeleton.AddRing(firstPart);
			skeleton.AddRing(secondPart);
			skeletonNode.SetRing(null);
			skeletonNode.SetPrevious(null);
			skeletonNode.SetNext(null);
			return true;
		}

		public bool IsHole ()
		{
			return this.isHole;
		}

		/// <summary>
		/// Splices out a vertex by joining its neighbours directly, then clears all its links
		/// before ClearRingState.
		/// </summary>
		public void Remove (SkeletonNode vertex)
		{
			if (vertex == null || vertex.GetRing() != this) {
				throw new ArgumentException();
			}
			// The list node comes from the vertex's data slot, so removal needs no search.
			LinkedListNode<SkeletonNode> linkedListNode = vertex.GetData(VertexRing.NodeKey) as LinkedListNode<SkeletonNode>;
			this.vertexList.Remove(linkedListNode);
			vertex.SetData(VertexRing.NodeKey, null);
			SkeletonNode skeletonNode = vertex.GetPrevious();
			SkeletonNode skeletonNode2 = vertex.GetNext();
			skeletonNode.SetNext(skeletonNode2);
			skeletonNode2.SetPrevious(skeletonNode);
			vertex.SetRing(null);
			vertex.SetPrevious(null);
			vertex.SetNext(null);
			vertex.ClearRingState();
		}

		/// <summary>
		/// Has the same preconditions and exceptions as InsertAfter.
		/// </summary>
		public void InsertBefore (SkeletonNode existing, SkeletonNode inserted)
		{
			if (existing == null || inserted == null || existing == inserted || inserted.GetRing() != null || existing.GetRing() != this) {
				throw new ArgumentException();
			}
			LinkedListNode<SkeletonNode> linkedListNode = existing.GetData(VertexRing.NodeKey) as LinkedListNode<SkeletonNode>;
			if (linkedListNode == null) {
				throw new ArgumentException();
			}
			LinkedListNode<SkeletonNode> value = this.vertexList.AddBefore(linkedListNode, inserted);
			inserted.SetData(VertexRing.NodeKey, value);
			// Mirror of the insert-after method: the old predecessor is captured before
			// existing.SetPrevious overwrites it.
			SkeletonNode skeletonNode = existing.GetPrevious();
			existing.SetPrevious(inserted);
			inserted.SetPrevious(skeletonNode);
			skeletonNode.SetNext(inserted);
			inserted.SetNext(existing);
			inserted.SetRing(this);
		}

		/// <summary>
		/// Returns the live list, not a copy; changing the ring while enumerating it makes the
		/// LinkedList enumerator throw.
		/// </summary>
		public IEnumerable<SkeletonNode> GetVertices ()
		{
			return this.vertexList;
		}

		public int GetVertexCount ()
		{
			return this.vertexList.Count;
		}

		public Skeleton GetOwner ()
		{
			return this.owner;
		}

		/// <summary>
		/// One key is shared by every ring, so a vertex holds the list node of only one ring at a
		/// time. This matches each vertex having at most one ring.
		/// </summary>
		private static SkeletonNode.DataKey NodeKey = new SkeletonNode.DataKey();

		private LinkedList<SkeletonNode> vertexList = new LinkedList<SkeletonNode>();

		/// <summary>
		/// Null until SetOwner is called.
		/// </summary>
		private Skeleton owner;

		/// <summary>
		/// Set by the constructor and cleared when this ring merges with a non-hole ring.
		/// </summary>
		private bool isHole;
	}
}
