using System;
using System.Collections.Generic;
namespace OffsetPath
{
	public class Skeleton
	{
		/// <summary>
		/// While bones are still pending, this returns double.MinValue instead of the last height
		/// set.
		/// </summary>
		public double GetFinalHeight()
		{
			if (this.contenitoreOssa.Count > 0)
			{
				return double.MinValue;
			}
			return this.quotaCorrente;
		}

		private void MarkForRefresh(SkeletonNode osso)
		{
			// The node stored under chiaveNodo marks a bone as already queued. The null check
			// keeps a bone from being added to nodesToRefresh twice.
			if (osso.IsActive() && osso.GetData(Skeleton.chiaveNodo) == null)
			{
				LinkedListNode<SkeletonNode> value = this.nodesToRefresh.AddLast(osso);
				osso.SetData(Skeleton.chiaveNodo, value);
			}
		}

		public void SetBounds(Box limitiDaAggiungere)
		{
			this.limiti.CopyFrom(limitiDaAggiungere);
		}

		public void AddRing(VertexRing gruppo)
		{
			this.gruppi.Add(gruppo);
			gruppo.SetOwner(this);
		}

		public void AddFace(Face elemento)
		{
			this.faces.Add(elemento);
		}

		/// <summary>
		/// Recomputes every queued bone at the new height. If any bone's event changed, the queue
		/// is re-sorted once at the end rather than once per bone.
		/// </summary>
		public void RefreshEvents(double quota)
		{
			this.quotaCorrente = quota;
			if (this.nodesToRefresh.Count == 0)
			{
				return;
			}
			foreach (SkeletonNode skeletonNode in this.nodesToRefresh)
			{
				if (skeletonNode.IsActive())
				{
					if (skeletonNode.UpdateEvolved(quota))
					{
						this.flagNeedSorting = true;
					}
					// Clearing the node key lets the bone be queued again in a later pass. It must
					// match the Clear call below.
					skeletonNode.SetData(Skeleton.chiaveNodo, null);
				}
			}
			this.nodesToRefresh.Clear();
			this.SortEvents();
		}

		public Face GetFace(int indice)
		{
			return this.faces[indice];
		}

		/// <summary>
		/// Comparison used to sort the queue. Bones where HasEvent is false go first, then bones
		/// whose GetDistance is NaN or infinite, then finite heights from highest to lowest.
		/// PopNextEvent pops from the end, so the lowest finite height is taken first.
		/// </summary>
		private static int CompareEvents(SkeletonNode primo, SkeletonNode secondo)
		{
			if (primo != secondo)
			{
				if (!primo.HasEvent() && !secondo.HasEvent())
				{
					return 0;
				}
				if (!primo.HasEvent() && secondo.HasEvent())
				{
					return -1;
				}
				if (primo.HasEvent() && !secondo.HasEvent())
				{
					return 1;
				}
				bool flag = double.IsNaN(primo.GetDistance()) || double.IsInfinity(primo.GetDistance());
				bool flag2 = double.IsNaN(secondo.GetDistance()) || double.IsInfinity(secondo.GetDistance());
				if (flag)
				{
					if (flag2)
					{
						return 0;
					}
				}
				if (flag)
				{
					return -1;
				}
				if (flag2)
				{
					return 1;
				}
				// Heights within the Geometry.GetEpsilon tolerance count as equal, so the
				// IsFromAntiparallel, IsAntiparallel and IsSplitEvent flags decide the order instead.
				// This keeps near-equal events in a stable priority.
				if (Math.Abs(primo.GetDistance() - secondo.GetDistance()) > Geometry.GetEpsilon())
				{
					if (primo.GetDistance() > secondo.GetDistance())
					{
						return -1;
					}
					if (primo.GetDistance() < secondo.GetDistance())
					{
						return 1;
					}
				}
				if (primo.IsFromAntiparallel() && !secondo.IsFromAntiparallel())
				{
					return 1;
				}
				if (!primo.IsFromAntiparallel() && secondo.IsFromAntiparallel())
				{
					return -1;
				}
				if (primo.IsAntiparallel() && !secondo.IsAntiparallel())
				{
					return 1;
				}
				if (!primo.IsAntiparallel() && secondo.IsAntiparallel())
				{
					return -1;
				}
				if (primo.IsSplitEvent() && !secondo.IsSplitEvent())
				{
					return -1;
				}
				if (!primo.IsSplitEvent() && secondo.IsSplitEvent())
				{
					return 1;
				}
			}
			return 0;
		}

		public void MarkNodesAffectedByCollapse(SkeletonNode osso, double quota)
		{
			foreach (SkeletonNode current in osso.GetParents())
			{
				this.MarkNodesAffectedByEdge(current.GetOutgoingEdge(), quota, true);
			}
		}

		/// <summary>
		/// When accodaOssa is false, the line's own bones are skipped. Only bones reached through
		/// SplitCandidate entries are queued, and only if their event changed.
		/// </summary>
		private void MarkNodesAffectedByEdge(SkeletonEdge edge, double quota, bool accodaOssa = true)
		{
			if (accodaOssa)
			{
				foreach (SkeletonNode osso in edge.GetActiveNodes())
				{
					this.MarkForRefresh(osso);
				}
			}
			IEnumerable<SplitCandidate> enumerable = edge.GetSplitCandidates();
			if (enumerable != null)
			{
				foreach (SplitCandidate splitCandidate in enumerable)
				{
					SkeletonNode skeletonNode = splitCandidate.GetSourceNode();
					if (skeletonNode.IsActive() && skeletonNode.RefreshSplitCandidate(splitCandidate, quota))
					{
						this.MarkForRefresh(skeletonNode);
					}
				}
			}
		}

		public void MarkNodesAffectedBySplit(SkeletonNode osso, SkeletonNode osso1, SkeletonNode osso2, double quota)
		{
			this.MarkNodesAffectedByEdge(osso.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso1.GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso1.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso2.GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso2.GetOutgoingEdge(), quota, true);
			this.MarkForRefresh(osso1.GetPrevious());
			this.MarkForRefresh(osso1.GetNext());
			this.MarkForRefresh(osso2.GetPrevious());
			this.MarkForRefresh(osso2.GetNext());
		}

		public void MarkNodesAffectedBySplit(SkeletonNode osso, SkeletonNode osso1, SkeletonNode osso2, VertexRing gruppo1, VertexRing gruppo2, double quota)
		{
			this.MarkNodesAffectedByEdge(osso.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso1.GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso1.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso2.GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso2.GetOutgoingEdge(), quota, true);
			this.MarkForRefresh(osso1.GetPrevious());
			this.MarkForRefresh(osso1.GetNext());
			this.MarkForRefresh(osso2.GetPrevious());
			this.MarkForRefresh(osso2.GetNext());
		}

		public int EventCount()
		{
			return this.contenitoreOssa.Count;
		}

		public void AddEvent(SkeletonNode osso)
		{
			// A new bone may belong anywhere in the order, so the next SortEvents call has to
			// sort again.
			this.contenitoreOssa.Add(osso);
			this.flagNeedSorting = true;
		}

		/// <summary>
		/// Throws if the group is null or was not registered. After removal the group's
		/// back-reference is cleared.
		/// </summary>
		public void RemoveRing(VertexRing gruppo)
		{
			if (gruppo == null)
			{
				throw new ArgumentNullException();
			}
			if (!this.gruppi.Remove(gruppo))
			{
				throw new InvalidOperationException();
			}
			gruppo.SetOwner(null);
		}

		public SkeletonNode GetEvent(int indice)
		{
			return this.contenitoreOssa[indice];
		}

		public void MarkNodesSplittingOutgoingEdge(SkeletonNode osso, double quota)
		{
			this.MarkNodesAffectedByEdge(osso.GetOutgoingEdge(), quota, false);
		}

		public void MarkNodesAffectedByMerge(SkeletonNode osso, SkeletonNode osso1, SkeletonNode osso2, double quota)
		{
			this.MarkNodesAffectedByEdge(osso1.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso2.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso.GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso.GetOutgoingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso.GetPrevious().GetIncomingEdge(), quota, true);
			this.MarkNodesAffectedByEdge(osso.GetNext().GetOutgoingEdge(), quota, true);
			this.MarkForRefresh(osso.GetPrevious());
			this.MarkForRefresh(osso.GetNext());
		}

		/// <summary>
		/// Stops at the first group for which IsHole is true. The flag is false only when no group
		/// reports true, including when there are no groups.
		/// </summary>
		public void UpdateHasHoles()
		{
			foreach (VertexRing vertexRing in this.gruppi)
			{
				if (vertexRing.IsHole())
				{
					this.hasHoles = true;
					return;
				}
			}
			this.hasHoles = false;
		}

		public int FaceCount()
		{
			return this.faces.Count;
		}

		public Box GetBounds()
		{
			return this.limiti;
		}

		public IEnumerable<VertexRing> GetRings()
		{
			return this.gruppi;
		}

		public void QueueInitialEvents()
		{
			foreach (VertexRing vertexRing in this.gruppi)
			{
				foreach (SkeletonNode skeletonNode in vertexRing.GetVertices())
				{
					SkeletonNode skeletonNode2 = skeletonNode.GetOrCreateEvolved();
					if (skeletonNode2 != null)
					{
						// The new bone takes its start angle from its source before it joins the
						// queue.
						skeletonNode2.GetBisector().startPoint.AngleStart = skeletonNode.GetBisector().startPoint.AngleStart;
						this.contenitoreOssa.Add(skeletonNode2);
					}
				}
			}
			this.flagNeedSorting = true;
			this.SortEvents();
		}

		/// <summary>
		/// Pops the last element, which is the next event in the sorted order. Returns null when
		/// the queue is empty.
		/// </summary>
		public SkeletonNode PopNextEvent()
		{
			if (this.contenitoreOssa.Count == 0)
			{
				return null;
			}
			SkeletonNode result = this.contenitoreOssa[this.contenitoreOssa.Count - 1];
			this.contenitoreOssa.RemoveAt(this.contenitoreOssa.Count - 1);
			return result;
		}

		/// <summary>
		/// Unlinks every queued bone's node key before clearing the list, so those bones can be
		/// queued again later.
		/// </summary>
		public void Clear()
		{
			this.gruppi.Clear();
			this.flagNeedSorting = false;
			this.contenitoreOssa.Clear();
			foreach (SkeletonNode skeletonNode in this.nodesToRefresh)
			{
				skeletonNode.SetData(Skeleton.chiaveNodo, null);
			}
			this.nodesToRefresh.Clear();
			this.hasHoles = false;
			this.faces.Clear();
		}

		public bool HasHoles()
		{
			return this.hasHoles;
		}

		public void SortEvents()
		{
			if (this.flagNeedSorting)
			{
				this.contenitoreOssa.Sort(new Comparison<SkeletonNode>(Skeleton.CompareEvents));
				this.flagNeedSorting = false;
			}
		}

		private List<VertexRing> gruppi = new List<VertexRing>();

		private List<SkeletonNode> contenitoreOssa = new List<SkeletonNode>();

		private bool flagNeedSorting;

		private static SkeletonNode.DataKey chiaveNodo = new SkeletonNode.DataKey();

		private LinkedList<SkeletonNode> nodesToRefresh = new LinkedList<SkeletonNode>();

		/// <summary>
		/// Starts with extreme values so the first bounds merged in through CopyFrom replace them.
		/// </summary>
		private Box limiti = new Box(double.MinValue, double.MaxValue, double.MaxValue, double.MinValue);

		private double quotaCorrente = double.MinValue;

		private List<Face> faces = new List<Face>();

		private bool hasHoles;
	}
}
