using System.Collections.Generic;
using System.Windows.Forms;

namespace OffsetPath
{
	/// <summary>
	/// Groups border polygons and faces that share at most one rim polygon; dictionaries act as
	/// sets, so adding a duplicate is a no-op.
	/// </summary>
	public class BorderPolygonGroup
	{

		public IEnumerable<Face> GetFaces ()
		{
			return faces.Keys;
		}

		public void AddFace (Face face)
		{
			faces [face] = true;
		}

		public void AddHole (Polygon hole)
		{
			holes [hole] = true;
		}

		/// <summary>
		/// Absorbs another group: adopts its rim only if this group has none, and fails if both
		/// have one. Each absorbed face is re-pointed to this group, and the other group is flagged
		/// merged but not emptied.
		/// </summary>
		public void Absorb (BorderPolygonGroup other)
		{
			if (this.rim == null) {
				this.rim = other.rim;
				this.rimIsOuterOutline = other.rimIsOuterOutline;
			} else {
				if (other.rim != null) {
					throw new CustomException("Border polygon group can not be merged.");
				}
			}
			foreach (Polygon polygon in other.GetHoles()) {
				this.AddHole(polygon);
			}
			foreach (Face face in other.GetFaces()) {
				this.AddFace(face);
				face.SetGroup(this);
			}
			other.merged = true;
		}

		public void SetRim (Polygon newRim, bool rimIsOuterOutline)
		{
			// Setting the same rim again is allowed; a different rim once one is set throws.
			if (this.rim != null && this.rim != newRim) {
				throw new CustomException("Bad border polygon group rim (not unique).");
			} else {
				this.rim = newRim;
				this.rimIsOuterOutline = rimIsOuterOutline;
			}
		}

		public IEnumerable<Polygon> GetHoles ()
		{
			return holes.Keys;
		}

		public Polygon GetRim ()
		{
			return this.rim;
		}

		public bool IsMerged ()
		{
			return this.merged;
		}

		public bool IsRimOuterOutline ()
		{
			return this.rimIsOuterOutline;
		}

		private Dictionary<Polygon, bool> holes = new Dictionary<Polygon, bool>();

		private Dictionary<Face, bool> faces = new Dictionary<Face, bool>();

		private Polygon rim;

		private bool rimIsOuterOutline;

		private bool merged;
	}
}
