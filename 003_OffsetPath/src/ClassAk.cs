namespace OffsetPath
{
	/// <summary>
	/// Base for geometric elements. Each subclass supplies these operations, and n receives the
	/// shared ClassAg settings object that holds the tolerance and mode.
	/// </summary>
	public abstract class ClassAk
	{
		public abstract double MethodC(PuntoDueD point);

		public abstract void f(ClassAb shape);

		public abstract void k(ForseLineaClassA line, ClassAj target);

		public abstract void l(ClassAtPuntoIncrementale point, ClassAj target);

		public abstract void n(ClassAg settings);

		public abstract void o(double value, PuntoDueD point);

		public abstract void p(ClassAtPuntoIncrementale point);

		public abstract void q(ForseLineaClassA line);

		public abstract void r(PuntoDueD point);

		public abstract void GetStartPoint(double value, PuntoDueD point);
	}
}
