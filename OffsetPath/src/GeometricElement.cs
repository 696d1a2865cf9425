namespace OffsetPath
{
	/// <summary>
	/// Base for geometric elements. Each subclass supplies these operations, and SnapToGrid receives the
	/// shared Settings settings object that holds the tolerance and mode.
	/// </summary>
	public abstract class GeometricElement
	{
		public abstract double DistanceTo(PuntoDueD point);

		public abstract void GetBounds(Box box);

		public abstract void ProjectOntoLine(Line line, Interval range);

		public abstract void ProjectOntoAxis(Vector axis, Interval range);

		public abstract void SnapToGrid(Settings grid);

		public abstract void Scale(double factor, PuntoDueD origin);

		public abstract void Translate(Vector offset);

		public abstract void Mirror(Line axis);

		public abstract void ReflectThrough(PuntoDueD centre);

		public abstract void Rotate(double angle, PuntoDueD origin);
	}
}
