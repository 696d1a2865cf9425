/*
 * Each edge is a line of a ring's outline that records its neighbouring edges, its owning Face,
 * the nodes that currently start on it, the nodes that reached events on it and the split
 * candidates aimed at it. SkeletonNode.SetRing keeps the active nodes in step with ring
 * membership, and SkeletonNode registers each SplitCandidate here. When the edge changes, Skeleton
 * walks both lists to requeue the affected nodes.
 */
using System;
using System.Collections.Generic;

namespace OffsetPath
{
	public class SkeletonEdge : Line
	{
		/// <summary>
		/// Null until the first AddSplitCandidate, so callers of GetSplitCandidates must handle
		/// null, as Skeleton.MarkNodesAffectedByEdge does.
		/// </summary>
		private LinkedList<SplitCandidate> splitCandidates;
		
		/// <summary>
		/// Nodes whose outgoing edge is this one while they belong to a ring; filled and emptied
		/// through SkeletonNode.SetRing.
		/// </summary>
		private List<SkeletonNode> activeNodes;
		
		private int? hashCode;
		
		private SkeletonEdge previousEdge;
		
		private SkeletonEdge nextEdge;
		
		private List<SkeletonNode> eventNodes;
		
		private Line sourceLine;
		
		private Face owner;
		
		private SkeletonNode startNode;
		
		private SkeletonNode endNode;
		
		public SkeletonEdge(Line line) : base(line) {
			activeNodes = new List<SkeletonNode>();
			hashCode = null;
			eventNodes = new List<SkeletonNode>();
		}
		
		public SkeletonEdge(PuntoDueD start, PuntoDueD end) : base(start, end) {
			activeNodes = new List<SkeletonNode>();
			hashCode = null;
			eventNodes = new List<SkeletonNode>();
		}
		
		public void SetSourceLine(Line sourceLine) {
			this.sourceLine = sourceLine;
		}
		
		public void SetEndNode(SkeletonNode node) {
			endNode = node;
		}
		
		/// <summary>
		/// The owner can be set only once: setting it from null or setting the same Face again
		/// passes, but changing it to a different Face, null included, throws.
		/// </summary>
		public void SetOwner(Face owner) {
			if (this.owner != null && this.owner != owner) {
				throw new InvalidOperationException();
			}
			this.owner = owner;
		}
		
		public void SetNextEdge(SkeletonEdge edge) {
			nextEdge = edge;
		}
		
		/// <summary>
		/// Only candidates whose line is this instance are accepted; the list is created lazily, so
		/// GetSplitCandidates() returns null until the first candidate is added.
		/// </summary>
		public void AddSplitCandidate(SplitCandidate candidate) {
			if (candidate == null || candidate.GetEdge() != this) {
				throw new ArgumentException();
			}
			if (splitCandidates == null) {
				splitCandidates = new LinkedList<SplitCandidate>();
			}
			splitCandidates.AddLast(candidate);
		}
		
		/// <summary>
		/// Indexes eventNodes, not activeNodes; the bounds come from EventNodeCount().
		/// </summary>
		public SkeletonNode GetEventNode(int index) {
			return eventNodes[index];
		}
		
		public SkeletonNode GetStartNode() {
			return startNode;
		}
		
		/// <summary>
		/// SkeletonNode.SetRing clears the node's ring before it calls this, and that order is what
		/// lets the check pass.
		/// </summary>
		public void RemoveActiveNode(SkeletonNode node) {
			if (node.GetRing() != null) {
				throw new InvalidOperationException();
			}
			activeNodes.Remove(node);
		}
		
		public void SetPreviousEdge(SkeletonEdge edge) {
			previousEdge = edge;
		}
		
		public SkeletonNode GetActiveNode(int index) {
			return activeNodes[index];
		}
		
		public Face GetOwner() {
			return owner;
		}
		
		/// <summary>
		/// Only bones with a non-null GetRing() may be added, and only bones whose GetRing() is
		/// null may be removed.
		/// </summary>
		public void AddActiveNode(SkeletonNode node) {
			if (node.GetRing() == null) {
				throw new InvalidOperationException();
			}
			activeNodes.Add(node);
		}
		
		public IEnumerable<SkeletonNode> GetActiveNodes() {
			return activeNodes;
		}
		
		public void AddEventNode(SkeletonNode node) {
			eventNodes.Add(node);
		}
		
		public SkeletonNode GetEndNode() {
			return endNode;
		}
		
		public void SetStartNode(SkeletonNode node) {
			startNode = node;
		}
		
		public SkeletonEdge GetNextEdge() {
			return nextEdge;
		}
		
		/// <summary>
		/// The hash is a random value drawn on the first call and then kept, so it stays the same
		/// for the life of the instance but has nothing to do with the line's ends; two edges with
		/// the same ends normally hash differently.
		/// </summary>
		public override int GetHashCode() {
			if (!hashCode.HasValue) {
				hashCode = new int?(Guid.NewGuid().GetHashCode());
			}
			return hashCode.Value;
		}
		
		public int EventNodeCount() {
			return eventNodes.Count;
		}
		
		public SkeletonEdge GetPreviousEdge() {
			return previousEdge;
		}
		
		public int ActiveNodeCount() {
			return activeNodes.Count;
		}
		
		public Line GetSourceLine() {
			return sourceLine;
		}
		
		public IEnumerable<SplitCandidate> GetSplitCandidates() {
			return splitCandidates;
		}
	}
}
