using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OffsetPath
{
	/// <summary>
	/// Circular list of active vertices. Each vertex stores its own LinkedListNode under NodeKey so
	/// insert and remove avoid a scan, and its previous/next links mirror list order with the last
	/// wrapping to the first.
	/// </summary>
	public class ClassAr
	{

		public ClassAr (IEnumerable<ClassAa_OssaSkeletro> vertices, bool isClosed)
		{
			this.isClosed = isClosed;
			this.SetVertices(vertices);
		}

		/// <summary>
		/// Starts the walk at the first vertex whose flag is clear, so the loop stops after one
		/// full circle. If every vertex is flagged, all are set again and nothing else changes.
		/// </summary>
		public void MethodA ()
		{
			ClassAa_OssaSkeletro ossaSkeletro = null;
			foreach (ClassAa_OssaSkeletro ossaSkeletro2 in this.vertexList) {
				bool flag = !ossaSkeletro2.MethodE();
				if (flag) {
					ossaSkeletro = ossaSkeletro2;
					break;
				}
			}
			bool flag2 = ossaSkeletro == null;
			if (flag2) {
				foreach (ClassAa_OssaSkeletro ossaSkeletro3 in this.vertexList) {
					ossaSkeletro3.MethodE(true);
				}
			} else {
				ClassAa_OssaSkeletro ossaSkeletro4 = ossaSkeletro.Method();
				// A flagged reflex vertex takes the inverse of its predecessor's MethodF; a
				// non-reflex one copies it.
				while (ossaSkeletro4 != ossaSkeletro) {
					bool flag3 = ossaSkeletro4.MethodE();
					if (flag3) {
						bool flag4 = ossaSkeletro4.MethodT();
						if (flag4) {
							ossaSkeletro4.MethodE(!ossaSkeletro4.MethodN().MethodF());
						} else {
							ossaSkeletro4.MethodE(ossaSkeletro4.MethodN().MethodF());
						}
					}
					ossaSkeletro4 = ossaSkeletro4.Method();
				}
			}
		}

		/// <summary>
		/// Detaches every current vertex from this list before clearing, so a vertex moved into a
		/// new list never keeps a stale node or owner.
		/// </summary>
		private void SetVertices (IEnumerable<ClassAa_OssaSkeletro> vertices)
		{
			foreach (ClassAa_OssaSkeletro ossaSkeletro in this.vertexList) {
				ossaSkeletro.MethodA(ClassAr.NodeKey, null);
				ossaSkeletro.MethodB((ClassAr)null);
			}
			this.vertexList.Clear();
			foreach (ClassAa_OssaSkeletro ossaSkeletro2 in vertices) {
				LinkedListNode<ClassAa_OssaSkeletro> value = this.vertexList.AddLast(ossaSkeletro2);
				ossaSkeletro2.MethodA(ClassAr.NodeKey, value);
			}
			bool flag = this.vertexList.Count == 0;
			if (!flag) {
				for (LinkedListNode<ClassAa_OssaSkeletro> linkedListNode3 = this.vertexList.First; linkedListNode3 != null; linkedListNode3 = linkedListNode3.Next) {
					ClassAa_OssaSkeletro value2 = linkedListNode3.Value;
					// The first node's predecessor is the last node, closing the ring; one vertex
					// ends up linked to itself.
					LinkedListNode<ClassAa_OssaSkeletro> linkedListNode4 = linkedListNode3.Previous;
					bool flag2 = linkedListNode4 == null;
					if (flag2) {
						linkedListNode4 = this.vertexList.Last;
					}
					ClassAa_OssaSkeletro value3 = linkedListNode4.Value;
					value3.MethodA(value2);
					value2.MethodB(value3);
					value2.MethodB(this);
				}
			}
		}

		/// <summary>
		/// Collapses at most three vertices into one. Each old vertex is detached and the shared
		/// edges are told about the replacement, deduplicated so each edge is updated once even
		/// though neighbours share edges.
		/// </summary>
		public void MethodA (ClassAa_OssaSkeletro vertex)
		{
			bool flag = this.MethodD() > 3;
			if (flag) {
				throw new InvalidOperationException();
			}
			Dictionary<SkeletroBaseLineaClasseI, bool> dictionary = new Dictionary<SkeletroBaseLineaClasseI, bool>();
			foreach (ClassAa_OssaSkeletro ossaSkeletro in this.vertexList) {
				ossaSkeletro.MethodB((ClassAr)null);
				ossaSkeletro.MethodC(vertex);
				ossaSkeletro.MethodA(ClassAr.NodeKey, null);
				dictionary[ossaSkeletro.MethodW()] = true;
				dictionary[ossaSkeletro.MethodC()] = true;
			}
			foreach (KeyValuePair<SkeletroBaseLineaClasseI, bool> keyValuePair in dictionary) {
				keyValuePair.Key.MethodD(vertex);
			}
			this.vertexList.Clear();
			LinkedListNode<ClassAa_OssaSkeletro> value = this.vertexList.AddLast(vertex);
			vertex.MethodA(ClassAr.NodeKey, value);
			vertex.MethodB(vertex);
			vertex.MethodA(vertex);
			vertex.MethodB(this);
		}

		public void MethodA (PresuntoSkeletroClassAe owner)
		{
			this.owner = owner;
		}

		public void MethodA (ClassAa_OssaSkeletro existing, ClassAa_OssaSkeletro inserted)
		{
			// The inserted vertex must not yet belong to any list and the existing one must belong
			// to this list.
			bool flag = existing == null || inserted == null || inserted == existing || inserted.MethodS() != null || existing.MethodS() != this;
			if (flag) {
				throw new ArgumentException();
			}
			LinkedListNode<ClassAa_OssaSkeletro> linkedListNode = existing.MethodA(ClassAr.NodeKey) as LinkedListNode<ClassAa_OssaSkeletro>;
			bool flag2 = linkedListNode == null;
			if (flag2) {
				throw new ArgumentException();
			}
			LinkedListNode<ClassAa_OssaSkeletro> value = this.vertexList.AddAfter(linkedListNode, inserted);
			inserted.MethodA(ClassAr.NodeKey, value);
			// Captures the old successor before relinking, since MethodA(inserted) overwrites it.
			ClassAa_OssaSkeletro ossaSkeletro = existing.Method();
			existing.MethodA(inserted);
			inserted.MethodA(ossaSkeletro);
			ossaSkeletro.MethodB(inserted);
			inserted.MethodB(existing);
			inserted.MethodB(this);
		}

		/// <summary>
		/// Handles a split whose target vertex lies in another list: the two lists are joined into
		/// this one and the other is removed from the owner. When splitVertex is null it returns
		/// false with both outputs null, though the null check above already throws first.
		/// </summary>
		public bool MethodA (ClassAa_OssaSkeletro eventVertex, ClassAa_OssaSkeletro splitVertex, out ClassAa_OssaSkeletro firstNew, out ClassAa_OssaSkeletro secondNew)
		{
			bool flag = eventVertex == null || splitVertex == null;
			if (flag) {
				throw new ArgumentException();
			}
			ClassAa_OssaSkeletro ossaSkeletro = eventVertex.MethodA(0);
			bool flag2 = ossaSkeletro.MethodS() != this;
			if (flag2) {
				throw new InvalidOperationException();
			}
			firstNew = null;
			secondNew = null;
			PresuntoSkeletroClassAe presuntoSkeletroClassAe = this.MethodE();
			ClassAa_OssaSkeletro ossaSkeletro2 = splitVertex;
			bool flag3 = ossaSkeletro2 == null;
			bool result;
			if (flag3) {
				result = false;
			} else {
				ClassAr classAr = ossaSkeletro2.MethodS();
				// Both new vertices share the event point; the first takes the event's C edge and
				// the split's W edge, the second takes the split's W edge and the event's W edge.
				firstNew = new ClassAa_OssaSkeletro(eventVertex.MethodJ(), eventVertex.MethodC(), ossaSkeletro2.MethodW(), true);
				secondNew = new ClassAa_OssaSkeletro(eventVertex.MethodJ(), ossaSkeletro2.MethodW(), eventVertex.MethodW(), true);
				bool isReflex = eventVertex.MethodT();
				if (isReflex) {
					firstNew.MethodD(eventVertex.MethodH());
				}
				bool isReflex2 = eventVertex.MethodT();
				if (isReflex2) {
					secondNew.MethodD(eventVertex.MethodH());
				}
				bool flag4 = !firstNew.MethodF();
				if (flag4) {
					firstNew.MethodE(true);
				}
				bool flag5 = !secondNew.MethodF();
				if (flag5) {
					secondNew.MethodE(true);
				}
				this.MergeWith(ossaSkeletro, firstNew, secondNew, classAr, ossaSkeletro2);
				presuntoSkeletroClassAe.MethodB(classAr);
				presuntoSkeletroClassAe.MethodC();
				// The replaced event vertex is unlinked only after the new ring is built, because
				// the walk still follows its links.
				ossaSkeletro.MethodB((ClassAr)null);
				ossaSkeletro.MethodB((ClassAa_OssaSkeletro)null);
				ossaSkeletro.MethodA((ClassAa_OssaSkeletro)null);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds firstNew, the other ring from splitVertex's successor around to splitVertex, then
		/// secondNew and the rest of this ring. The old vertex is dropped and two are added, so the
		/// count is sum+1. For example, rings of 4 and 5 give 10.
		/// </summary>
		private void MergeWith (ClassAa_OssaSkeletro oldVertex, ClassAa_OssaSkeletro firstNew, ClassAa_OssaSkeletro secondNew, ClassAr other, ClassAa_OssaSkeletro splitVertex)
		{
			List<ClassAa_OssaSkeletro> list = new List<ClassAa_OssaSkeletro>
			{
				firstNew
			};
			ClassAa_OssaSkeletro ossaSkeletro = splitVertex.Method();
			while (ossaSkeletro != splitVertex) {
				list.Add(ossaSkeletro);
				bool flag = list.Count >= this.MethodD() + other.MethodD();
				if (flag) {
					throw new CustomException("Merge LAV encounter infinite loop.");
				}
				ossaSkeletro = ossaSkeletro.Method();
			}
			list.Add(splitVertex);
			list.Add(secondNew);
			ossaSkeletro = oldVertex.Method();
			while (ossaSkeletro != oldVertex) {
				list.Add(ossaSkeletro);
				bool flag2 = list.Count > this.MethodD() + other.MethodD() + 1;
				if (flag2) {
					throw new CustomException("Merge LAV encounter infinite loop.");
				}
				ossaSkeletro = ossaSkeletro.Method();
			}
			bool flag3 = list.Count != this.MethodD() + other.MethodD() + 1;
			if (flag3) {
				throw new CustomException("Break LAV error: invalid vertex count.");
			}
			// Joining with an open list makes the result open.
			bool flag4 = !other.MethodB();
			if (flag4) {
				this.isClosed = false;
			}
			this.SetVertices(list);
		}

		/// <summary>
		/// Splits one ring into two. The first part runs from splitVertex's successor up to
		/// oldVertex, plus firstNew. The second part is secondNew, then from oldVertex's successor
		/// up to splitVertex. oldVertex is dropped and two are added, so the parts total count+1.
		/// For example, 6 gives 7.
		/// </summary>
		private void BreakInto (ClassAa_OssaSkeletro oldVertex, ClassAa_OssaSkeletro firstNew, ClassAa_OssaSkeletro secondNew, ClassAa_OssaSkeletro splitVertex, out ClassAr firstPart, out ClassAr secondPart)
		{
			firstPart = null;
			secondPart = null;
			List<ClassAa_OssaSkeletro> list = new List<ClassAa_OssaSkeletro>();
			for (ClassAa_OssaSkeletro ossaSkeletro = splitVertex.Method(); ossaSkeletro != oldVertex; ossaSkeletro = ossaSkeletro.Method()) {
				list.Add(ossaSkeletro);
				bool flag = list.Count >= this.MethodD();
				if (flag) {
					throw new CustomException("Break LAV encounter infinite loop.");
				}
			}
			list.Add(firstNew);
			List<ClassAa_OssaSkeletro> list2 = new List<ClassAa_OssaSkeletro>
			{
				secondNew
			};
			for (ClassAa_OssaSkeletro ossaSkeletro2 = oldVertex.Method(); ossaSkeletro2 != splitVertex; ossaSkeletro2 = ossaSkeletro2.Method()) {
				list2.Add(ossaSkeletro2);
				bool flag2 = list2.Count >= this.MethodD();
				if (flag2) {
					throw new CustomException("Break LAV encounter infinite loop.");
				}
			}
			list2.Add(splitVertex);
			bool flag3 = list.Count + list2.Count != this.MethodD() + 1;
			if (flag3) {
				throw new CustomException("Break LAV error: invalid vertex count.");
			}
			firstPart = new ClassAr(list, this.MethodB());
			secondPart = new ClassAr(list2, this.MethodB());
		}

		public bool MethodA (ClassAa_OssaSkeletro eventVertex, ClassAa_OssaSkeletro splitVertex, out ClassAa_OssaSkeletro firstNew, out ClassAa_OssaSkeletro secondNew, out ClassAr firstPart, out ClassAr secondPart)
		{
			bool flag = eventVertex == null || splitVertex == null;
			if (flag) {
				throw new ArgumentException();
			}
			ClassAa_OssaSkeletro ossaSkeletro = eventVertex.MethodA(0);
			bool flag2 = ossaSkeletro.MethodS() != this;
			if (flag2) {
				throw new InvalidOperationException();
			}
			firstNew = null;
			secondNew = null;
			firstPart = null;
			secondPart = null;
			PresuntoSkeletroClassAe presuntoSkeletroClassAe = this.MethodE();
			ClassAa_OssaSkeletro ossaSkeletro2 = splitVertex;
			bool flag3 = ossaSkeletro2 == null;
			if (flag3) {
				throw new CustomException("Can not find split edge in LAV.");
			}
			firstNew = new ClassAa_OssaSkeletro(eventVertex.MethodJ(), eventVertex.MethodC(), ossaSkeletro2.MethodW(), true);
			secondNew = new ClassAa_OssaSkeletro(eventVertex.MethodJ(), ossaSkeletro2.MethodW(), eventVertex.MethodW(), true);
			bool isReflex = eventVertex.MethodT();
			if (isReflex) {
				firstNew.MethodD(eventVertex.MethodH());
			}
			bool isReflex2 = eventVertex.MethodT();
			if (isReflex2) {
				secondNew.MethodD(eventVertex.MethodH());
			}
			bool flag4 = !firstNew.MethodF();
			if (flag4) {
				firstNew.MethodE(true);
			}
			bool flag5 = !secondNew.MethodF();
			if (flag5) {
				secondNew.MethodE(true);
			}
			this.BreakInto(ossaSkeletro, firstNew, secondNew, ossaSkeletro2, out firstPart, out secondPart);
			// The owner drops this list and registers both parts. The event vertex is unlinked
			// last because BreakInto walked from it.
			presuntoSkeletroClassAe.MethodB(this);
			presuntoSkeletroClassAe.MethodA(firstPart);
			presuntoSkeletroClassAe.MethodA(secondPart);
			ossaSkeletro.MethodB((ClassAr)null);
			ossaSkeletro.MethodB((ClassAa_OssaSkeletro)null);
			ossaSkeletro.MethodA((ClassAa_OssaSkeletro)null);
			return true;
		}

		public bool MethodB ()
		{
			return this.isClosed;
		}

		/// <summary>
		/// Splices out a vertex by joining its neighbours directly, then clears all its links
		/// before MethodV.
		/// </summary>
		public void MethodB (ClassAa_OssaSkeletro vertex)
		{
			bool flag = vertex == null || vertex.MethodS() != this;
			if (flag) {
				throw new ArgumentException();
			}
			LinkedListNode<ClassAa_OssaSkeletro> linkedListNode = vertex.MethodA(ClassAr.NodeKey) as LinkedListNode<ClassAa_OssaSkeletro>;
			this.vertexList.Remove(linkedListNode);
			vertex.MethodA(ClassAr.NodeKey, null);
			ClassAa_OssaSkeletro ossaSkeletro = vertex.MethodN();
			ClassAa_OssaSkeletro ossaSkeletro2 = vertex.Method();
			ossaSkeletro.MethodA(ossaSkeletro2);
			ossaSkeletro2.MethodB(ossaSkeletro);
			vertex.MethodB((ClassAr)null);
			vertex.MethodB((ClassAa_OssaSkeletro)null);
			vertex.MethodA((ClassAa_OssaSkeletro)null);
			vertex.MethodV();
		}

		public void MethodB (ClassAa_OssaSkeletro existing, ClassAa_OssaSkeletro inserted)
		{
			bool flag = existing == null || inserted == null || existing == inserted || inserted.MethodS() != null || existing.MethodS() != this;
			if (flag) {
				throw new ArgumentException();
			}
			LinkedListNode<ClassAa_OssaSkeletro> linkedListNode = existing.MethodA(ClassAr.NodeKey) as LinkedListNode<ClassAa_OssaSkeletro>;
			bool flag2 = linkedListNode == null;
			if (flag2) {
				throw new ArgumentException();
			}
			LinkedListNode<ClassAa_OssaSkeletro> value = this.vertexList.AddBefore(linkedListNode, inserted);
			inserted.MethodA(ClassAr.NodeKey, value);
			// Mirror of the insert-after method: the old predecessor is captured before
			// existing.MethodB overwrites it.
			ClassAa_OssaSkeletro ossaSkeletro = existing.MethodN();
			existing.MethodB(inserted);
			inserted.MethodB(ossaSkeletro);
			ossaSkeletro.MethodA(inserted);
			inserted.MethodA(existing);
			inserted.MethodB(this);
		}

		public IEnumerable<ClassAa_OssaSkeletro> MethodC ()
		{
			return this.vertexList;
		}

		public int MethodD ()
		{
			return this.vertexList.Count;
		}

		public PresuntoSkeletroClassAe MethodE ()
		{
			return this.owner;
		}

		/// <summary>
		/// Shared key under which each vertex stores its list node. It is reset to null whenever
		/// the vertex leaves a list.
		/// </summary>
		private static ClassAa_OssaSkeletro.SubClassA NodeKey = new ClassAa_OssaSkeletro.SubClassA();

		private LinkedList<ClassAa_OssaSkeletro> vertexList = new LinkedList<ClassAa_OssaSkeletro>();

		private PresuntoSkeletroClassAe owner;

		private bool isClosed;
	}
}
