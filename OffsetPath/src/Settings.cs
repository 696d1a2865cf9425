/*
 * Holds options for one run: a mode copied from a static default, a tolerance that always stays
 * nonzero, and a counter. ToleranceFor derives a tolerance from the size of a box, and
 * PolygonalShape.BooleanOperation turns GetTolerance into a count of decimal places.
 */
using System;

namespace OffsetPath
{
	public class Settings
	{
		public enum Mode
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
		/// SetDefaultMode(mode) do not change it.
		/// </summary>
		public Settings.Mode mode = Settings.GetDefaultMode();

		private double tolerance = 0.0001;

		private int counter;

		private static Settings.Mode defaultMode;

		public static Settings.Mode GetDefaultMode()
		{
			return Settings.defaultMode;
		}

		public static void SetDefaultMode(Settings.Mode mode)
		{
			Settings.defaultMode = mode;
		}

		public void SetTolerance(double value)
		{
			// Zero is ignored and the previous value is kept; a negative value is stored as its
			// magnitude.
			if (value != 0.0)
			{
				this.tolerance = Math.Abs(value);
			}
		}

		/// <summary>
		/// Scale is the larger side of the box times Constants.epsilon times 1000, or 1000 when
		/// that product is zero. Rounding picks the smallest power of ten on the 0.0001 ladder that
		/// is not below the scale: for a scale of 0.003 it steps 0.0001, 0.001, 0.01.
		/// </summary>
		public static double ToleranceFor(Box box, bool roundToPowerOfTen)
		{
			PuntoDueD size = box.GetSize();
			double scale = Math.Abs(Math.Max(size.X, size.Y)) * Constants.epsilon;
			scale *= ScaleFactor;
			if (scale == 0.0)
			{
				scale = ScaleFactor;
			}
			double result;
			if (!roundToPowerOfTen)
			{
				result = scale;
			}
			else
			{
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

		public double GetTolerance()
		{
			return this.tolerance;
		}

		public void SetToleranceFor(Box box, bool roundToPowerOfTen)
		{
			this.SetTolerance(Settings.ToleranceFor(box, roundToPowerOfTen));
		}

		public void ResetCounter()
		{
			this.counter = 0;
		}

		public void IncrementCounter()
		{
			this.counter++;
		}

		public int GetCounter()
		{
			return this.counter;
		}
	}
}
