using System.Collections.Generic;
using System.Windows.Forms;

namespace OffsetPath
{
	/// <summary>
	/// Groups border polygons and items that share at most one rim polygon; dictionaries act as
	/// sets, so adding a duplicate is a no-op.
	/// </summary>
	public class ClassZ
	{

		public IEnumerable<ClassF> MethodA ()
		{
			return items.Keys;
		}

		public void MethodA (ClassF item)
		{
			items [item] = true;
		}

		public void MethodA (ClassN polygon)
		{
			polygons [polygon] = true;
		}

		/// <summary>
		/// Absorbs another group: adopts its rim only if this group has none, and fails if both
		/// have one. Each absorbed item is re-pointed to this group, and the other group is flagged
		/// merged but not emptied.
		/// </summary>
		public void MethodA (ClassZ other)
		{
			bool flag = this.rim == null;
			if (flag) {
				this.rim = other.rim;
				this.rimFlag = other.rimFlag;
			} else {
				bool flag2 = other.rim != null;
				if (flag2) {
					throw new CustomException("Border polygon group can not be merged.");
				}
			}
			foreach (ClassN classN in other.MethodB()) {
				this.MethodA(classN);
			}
			foreach (ClassF classF in other.MethodA()) {
				this.MethodA(classF);
				classF.MethodA(this);
			}
			other.merged = true;
		}

		public void MethodA (ClassN newRim, bool newRimFlag)
		{
			// Setting the same rim again is allowed; a different rim once one is set throws.
			bool flag = this.rim != null && this.rim != newRim;
			if (flag) {
				throw new CustomException("Bad border polygon group rim (not unique).");
			} else {
				this.rim = newRim;
				this.rimFlag = newRimFlag;
			}
		}

		public IEnumerable<ClassN> MethodB ()
		{
			return polygons.Keys;
		}

		public ClassN MethodC ()
		{
			return this.rim;
		}

		public bool MethodD ()
		{
			return this.merged;
		}

		public bool Method ()
		{
			return this.rimFlag;
		}

		private Dictionary<ClassN, bool> polygons = new Dictionary<ClassN, bool>();

		private Dictionary<ClassF, bool> items = new Dictionary<ClassF, bool>();

		private ClassN rim;

		private bool rimFlag;

		private bool merged;
	}
}
