namespace OffsetPath
{
	public class ClassL
	{
		private ClassAa_OssaSkeletro others;
		
		private SkeletroBaseLineaClasseI id;
		
		private PuntoDueD point;
		
		/// <summary>
		/// Starts at double.MaxValue so any measured distance is smaller.
		/// </summary>
		private double distance = double.MaxValue;
		
		private ClassAa_OssaSkeletro foundBone;
		
		public SkeletroBaseLineaClasseI MethodA() {
			return id;
		}
		
		public void MethodA(ClassAa_OssaSkeletro A_0) {
			others = A_0;
		}
		
		public void MethodA(SkeletroBaseLineaClasseI A_0) {
			id = A_0;
		}
		
		public void MethodA(double A_0) {
			distance = A_0;
		}
		
		public void MethodA(PuntoDueD A_0) {
			point = A_0;
		}
		
		public ClassAa_OssaSkeletro MethodB() {
			return foundBone;
		}
		
		/// <summary>
		/// Clears the previous result first, so a failed search never leaves a stale bone.
		/// </summary>
		public void MethodC() {
			foundBone = null;
			// Skips the search when the stored line is one of the lines of the own bone, its
			// neighbour or their endpoints; foundBone then stays null.
			if (others.MethodW() != MethodA() && others.MethodC() != MethodA() && others.Method().MethodW() != MethodA() && others.MethodN().MethodC() != MethodA()) {
				// Takes the first bone of the line that reports MethodAa true and has the point
				// outside its own line but inside the line of its Method() neighbour, in list
				// order.
				for (int i = 0; i < MethodA().l(); i++) {
					ClassAa_OssaSkeletro classAa_OssaSkeletro = MethodA().MethodB(i);
					if (classAa_OssaSkeletro.MethodAa() && !ClassAtAs.MethodA(classAa_OssaSkeletro.GetLineaImp(), MethodD(), true) && ClassAtAs.MethodA(classAa_OssaSkeletro.Method().GetLineaImp(), MethodD(), true)) {
						foundBone = classAa_OssaSkeletro;
						break;
					}
				}
			}
		}
		
		public PuntoDueD MethodD() {
			return point;
		}
		
		public ClassAa_OssaSkeletro MethodE() {
			return others;
		}
		
		public double f() {
			return distance;
		}
	}
}
