using System;

namespace OffsetPath
{
	public class ClassAg
	{
		public enum EnumA
		{
			a,
			b,
			c,
			d,
			e
		}

		private const double ScaleFactor = 1000.0;

		/// <summary>
		/// Takes a snapshot of the static mode when the instance is created; later calls to
		/// MethodA(mode) do not change it.
		/// </summary>
		public ClassAg.EnumA c = ClassAg.MethodA();

		private double tolerance = 0.0001;

		private int counter;

		private static ClassAg.EnumA currentMode;

		public static ClassAg.EnumA MethodA()
		{
			return ClassAg.currentMode;
		}

		public static void MethodA(ClassAg.EnumA mode)
		{
			ClassAg.currentMode = mode;
		}

		public void MethodA(double value)
		{
			// A zero value is ignored, so the tolerance stays as it was, and a negative value is
			// stored as its absolute value.
			if (value != 0.0)
			{
				this.tolerance = Math.Abs(value);
			}
		}

		public static double MethodA(ClassAb shape, bool roundToPowerOfTen)
		{
			PuntoDueD size = shape.d();
			double scale = Math.Abs(Math.Max(size.X, size.Y)) * ClassK.e;
			scale *= ScaleFactor;
			bool isZero = scale == 0.0;
			if (isZero)
			{
				scale = ScaleFactor;
			}
			bool keepExact = !roundToPowerOfTen;
			double result;
			if (keepExact)
			{
				result = scale;
			}
			else
			{
				// Gives the smallest power of ten that is at least scale: 2500 gives 10000, and
				// exactly 1000 stays 1000.
				double step = 0.0001;
				while (step >= scale)
				{
					step /= 10.0;
				}
				while (step < scale)
				{
					step *= 10.0;
				}
				result = step;
			}
			return result;
		}

		public double MethodB()
		{
			return this.tolerance;
		}

		public void MethodB(ClassAb shape, bool roundToPowerOfTen)
		{
			this.MethodA(ClassAg.MethodA(shape, roundToPowerOfTen));
		}

		public void MethodC()
		{
			this.counter = 0;
		}

		public void MethodD()
		{
			this.counter++;
		}

		public int MethodE()
		{
			return this.counter;
		}
	}
}
