using System;
using System.Collections;

namespace GraphLib
{
	/// <summary>
	/// Class for the scale of an axis: its range, and the ticks within it.
	/// </summary>
	public abstract class Scale : IEnumerable
	{
		/// <summary>
		/// Maximum of the range.
		/// </summary>
		protected double max;

		/// <summary>
		/// Minimum of the range.
		/// </summary>
		protected double min;

		/// <summary>
		/// Used by GetEnumerator only while UseAutoStep is false.
		/// </summary>
		private double step = 1;
		private bool useAutoStep = true;

		/// <summary>
		/// Creates a scale over its default range.
		/// </summary>
		protected Scale()
		{
			// These virtual calls reach the overrides before any subclass constructor runs, so
			// overrides must not read subclass fields.
			this.max = this.DefaultMax;
			this.min = this.DefaultMin;
		}

		/// <summary>
		/// Sets the range.
		/// </summary>
		/// <param name="max">Maximum.</param>
		/// <param name="min">Minimum.</param>
		public void setRange(double max, double min)
		{
			// Values are stored unchecked; isAcceptableRange is the check for them. normalize
			// divides by max - min, so equal bounds give infinity or NaN.
			this.max = max;
			this.min = min;
		}

		/// <summary>
		/// Gets whether the scale can draw specified range.
		/// </summary>
		/// <param name="max">Maximum.</param>
		/// <param name="min">Minimum.</param>
		/// <returns>true if both are finite and max is greater than min.</returns>
		public virtual bool isAcceptableRange(double max, double min)
		{
			return Utility.isAcceptableValue(max, min) && max > min;
		}

		/// <summary>
		/// Gets the maximum used when the data give none.
		/// </summary>
		public virtual double DefaultMax
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets the minimum used when the data give none.
		/// </summary>
		public virtual double DefaultMin
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Normalizes specified value: 0 at the minimum of the range, 1 at its maximum.
		/// </summary>
		/// <param name="value">Displayed value.</param>
		/// <returns>Normalized value.</returns>
		public virtual double normalize(double value)
		{
			// Values outside the range map below 0 or above 1. With min 0 and max 10, 2.5 gives
			// 0.25.
			return (value - this.min) / (this.max - this.min);
		}

		/// <summary>
		/// Gets the displayed value of specified normalized value.
		/// </summary>
		/// <param name="value">Normalized value.</param>
		/// <returns>Displayed value.</returns>
		public virtual double normalizeInverse(double value)
		{
			return this.min + value * (this.max - this.min);
		}

		/// <summary>
		/// Gets the displayed value of specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>Displayed value.</returns>
		public virtual double getValue(double value)
		{
			return value;
		}

		/// <summary>
		/// Gets specified value in the coordinate of this scale.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>The value, or NaN where this scale cannot show it.</returns>
		public virtual double getInnerValue(double value)
		{
			return value;
		}

		/// <summary>
		/// Gets or sets the step of ticks.
		/// </summary>
		public double Step
		{
			get
			{
				return this.step;
			}
			set
			{
				this.step = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the step is calculated from the range.
		/// </summary>
		public bool UseAutoStep
		{
			get
			{
				return this.useAutoStep;
			}
			set
			{
				this.useAutoStep = value;
			}
		}

		/// <summary>
		/// Calculates a round step (1, 2 or 5 times a power of ten) that cuts specified range into about 5 to 10 parts.
		/// </summary>
		/// <param name="max">Maximum.</param>
		/// <param name="min">Minimum.</param>
		/// <returns>The step, or NaN for a range that is not a number.</returns>
		public double calcDefaultStep(double max, double min)
		{
			double range = Math.Abs(max - min);
			// The negated test also rejects NaN and zero. An infinite range is refused because
			// Log10 would give an infinite decade.
			if (!(range > 0) || double.IsInfinity(range))
			{
				return double.NaN;
			}
			// range / decade lies in [10, 100), so some factor always gives at most 10 parts. For
			// range 37: decade 1; 37 and 18.5 parts are too many; factor 5 gives 7.4, so the step
			// is 5.
			double decade = Math.Pow(10, Math.Floor(Math.Log10(range / 10)));
			foreach (double factor in new double[] { 1, 2, 5 })
			{
				if (range / (factor * decade) <= 10)
				{
					return factor * decade;
				}
			}
			// Reached when range / decade is above 50, e.g. range 80 gives step 10.
			return 10 * decade;
		}

		/// <summary>
		/// Gets the unit that the scale puts before the unit of the data.
		/// </summary>
		public virtual string Unit
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Enumerates the tick values within the range: the multiples of the step.
		/// </summary>
		/// <returns>Enumerator of the tick values.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			// With UseAutoStep on, the Step property is ignored.
			double step = this.useAutoStep ? this.calcDefaultStep(this.max, this.min) : this.step;
			// Also catches a NaN auto step and a zero or negative manual step, either of which
			// would stop the loop from ending.
			if (!(step > 0))
			{
				yield break;
			}
			// The small tolerance keeps a min that is a multiple of step, but whose quotient lands
			// just above an integer, from skipping its own tick.
			double first = Math.Ceiling(this.min / step - 1e-9);
			// Each tick is index times step rather than a running sum, so rounding does not build
			// up. The tolerance keeps a tick at max.
			for (int i = 0; (first + i) * step <= this.max + step * 1e-9; i++)
			{
				yield return (first + i) * step;
			}
		}

		/// <summary>
		/// Gets whether specified object is a scale of the same kind.
		/// </summary>
		/// <param name="obj">Object to be compared to this Scale.</param>
		/// <returns>true if the kinds are equal.</returns>
		public override bool Equals(object obj)
		{
			// Only the runtime type counts: range and step are ignored, and ScaleDecibel never
			// equals ScaleLinear.
			return obj != null && obj.GetType() == GetType();
		}

		/// <summary>
		/// Gets hash code of this Scale.
		/// </summary>
		/// <returns>32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}

	/// <summary>
	/// Linear scale.
	/// </summary>
	public class ScaleLinear : Scale
	{
	}

	/// <summary>
	/// Linear scale of values in decibel: 20 log10 of the value.
	/// </summary>
	public class ScaleDecibel : ScaleLinear
	{
		public override double DefaultMax
		{
			get
			{
				return 0;
			}
		}

		public override double DefaultMin
		{
			get
			{
				return -100;
			}
		}

		public override double getValue(double value)
		{
			// 1 gives 0 dB and 0.1 gives -20 dB.
			return 20 * Math.Log10(value);
		}

		public override double getInnerValue(double value)
		{
			// Log10 has no real value at or below zero.
			return value > 0 ? value : double.NaN;
		}

		public override string Unit
		{
			get
			{
				return "dB";
			}
		}
	}

	/// <summary>
	/// Logarithmic scale: ticks at each decade.
	/// </summary>
	public class ScaleLog : Scale
	{
		public override bool isAcceptableRange(double max, double min)
		{
			return base.isAcceptableRange(max, min) && min > 0;
		}

		public override double DefaultMax
		{
			get
			{
				return 1e6;
			}
		}

		public override double DefaultMin
		{
			get
			{
				return 1;
			}
		}

		public override double normalize(double value)
		{
			// Log-linear. With min 1 and max 1e6, 1000 gives 3 / 6 = 0.5.
			return (Math.Log10(value) - Math.Log10(this.min)) / (Math.Log10(this.max) - Math.Log10(this.min));
		}

		public override double normalizeInverse(double value)
		{
			return Math.Pow(10, Math.Log10(this.min) + value * (Math.Log10(this.max) - Math.Log10(this.min)));
		}

		public override double getInnerValue(double value)
		{
			return value > 0 ? value : double.NaN;
		}

		public override IEnumerator GetEnumerator()
		{
			// Ticks are the integer powers of ten in the range, whatever Step says. 1 to 1e6 gives
			// seven ticks.
			for (double n = Math.Ceiling(Math.Log10(this.min) - 1e-9); n <= Math.Log10(this.max) + 1e-9; n++)
			{
				yield return Math.Pow(10, n);
			}
		}
	}
}
