namespace OffsetPath
{
	public class SplitCandidate
	{
		private SkeletonNode sourceNode;
		
		private SkeletonEdge edge;
		
		private PuntoDueD point;
		
		/// <summary>
		/// Starts at double.MaxValue so any measured distance is smaller.
		/// </summary>
		private double distance = double.MaxValue;
		
		private SkeletonNode target;
		
		public SkeletonEdge GetEdge() {
			return edge;
		}
		
		public void SetSourceNode(SkeletonNode sourceNode) {
            this.sourceNode = sourceNode;
		}
		
		public void SetEdge(SkeletonEdge edge) {
            this.edge = edge;
		}
		
		public void SetDistance(double distance) {
			this.distance = distance;
		}
		
		public void SetPoint(PuntoDueD point) {
			this.point = point;
		}
		
		public SkeletonNode GetTarget() {
			return target;
		}
		
		/// <summary>
		/// Clears the previous result first, so a failed search never leaves a stale bone.
		/// </summary>
		public void FindTarget() {
			target = null;
			// Skips the search when the stored line is one of the lines of the own bone, its
			// neighbour or their endpoints; target then stays null.
			if (sourceNode.GetOutgoingEdge() != GetEdge() && sourceNode.GetIncomingEdge() != GetEdge() && sourceNode.GetNext().GetOutgoingEdge() != GetEdge() && sourceNode.GetPrevious().GetIncomingEdge() != GetEdge()) {
				// Takes the first bone of the line that reports IsActive true and has the point
				// outside its own line but inside the line of its GetNext() neighbour, in list
				// order.
				for (int i = 0; i < GetEdge().ActiveNodeCount(); i++) {
					SkeletonNode skeletonNode = GetEdge().GetActiveNode(i);
					if (skeletonNode.IsActive() && !Geometry.IsOnRightSide(skeletonNode.GetBisector(), GetPoint(), true) && Geometry.IsOnRightSide(skeletonNode.GetNext().GetBisector(), GetPoint(), true)) {
						target = skeletonNode;
						break;
					}
				}
			}
		}
		
		public PuntoDueD GetPoint() {
			return point;
		}
		
		public SkeletonNode GetSourceNode() {
			return sourceNode;
		}
		
		public double GetDistance() {
			return distance;
		}
	}
}
