using System;

namespace GraphLib
{
	/// <summary>
	/// Class for the quantity that an axis plots.
	/// </summary>
	public abstract class DataType
	{
		/// <summary>
		/// Gets the quantity of specified data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>The quantity.</returns>
		public abstract double getValue(Data data);

		/// <summary>
		/// Gets unit of the quantity.
		/// </summary>
		public virtual string Unit
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Gets whether this DataType is equal to specified object.
		/// </summary>
		/// <param name="obj">Object to be compared to this DataType.</param>
		/// <returns>true if the names are equal.</returns>
		public override bool Equals(object obj)
		{
			// Equality compares names only, so two instances of one subclass are equal, and so is
			// any object whose ToString gives the same name.
			return obj != null && ToString().Equals(obj.ToString());
		}

		/// <summary>
		/// Gets hash code of this DataType.
		/// </summary>
		/// <returns>32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Hashing the name keeps this consistent with Equals, so instances work as hash keys.
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Returns name of this DataType.
		/// </summary>
		/// <returns>name of this DataType.</returns>
		public abstract override string ToString();
	}

	/// <summary>
	/// Frequency [Hz].
	/// </summary>
	public class DataTypeFrequency : DataType
	{
		public override double getValue(Data data)
		{
			return data.Frequency;
		}

		public override string Unit
		{
			get
			{
				return "Hz";
			}
		}

		public override string ToString()
		{
			return "Frequency";
		}
	}

	/// <summary>
	/// Phase [deg].
	/// </summary>
	public class DataTypePhase : DataType
	{
		public override double getValue(Data data)
		{
			return data.Phase;
		}

		public override string Unit
		{
			get
			{
				return "deg";
			}
		}

		public override string ToString()
		{
			return "Phase";
		}
	}

	/// <summary>
	/// Gain; its unit depends on the analysis mode.
	/// </summary>
	public class DataTypeGain : DataType
	{
		public override double getValue(Data data)
		{
			return data.Gain;
		}

		/// <summary>
		/// Unit is not overridden, so Gain and its real and imaginary subclasses all report an
		/// empty unit.
		/// </summary>
		public override string ToString()
		{
			return "Gain";
		}
	}

	/// <summary>
	/// Real part of the gain: gain * cos(phase).
	/// </summary>
	public class DataTypeGainRealPart : DataTypeGain
	{
		public override double getValue(Data data)
		{
			// Phase is in degrees and must be converted first; gain 2 at phase 60 gives 2 *
			// cos(60°) = 1.0.
			return data.Gain * Math.Cos(Utility.toRadian(data.Phase));
		}

		public override string ToString()
		{
			return "Real part";
		}
	}

	/// <summary>
	/// Negative real part of the gain.
	/// </summary>
	public class DataTypeGainRealPartNegative : DataTypeGainRealPart
	{
		public override double getValue(Data data)
		{
			// Same magnitude with the sign flipped; the distinct name keeps it unequal to the
			// positive type.
			return -base.getValue(data);
		}

		public override string ToString()
		{
			return "-Real part";
		}
	}

	/// <summary>
	/// Imaginary part of the gain: gain * sin(phase).
	/// </summary>
	public class DataTypeGainImaginaryPart : DataTypeGain
	{
		public override double getValue(Data data)
		{
			return data.Gain * Math.Sin(Utility.toRadian(data.Phase));
		}

		public override string ToString()
		{
			return "Imaginary part";
		}
	}

	/// <summary>
	/// Negative imaginary part of the gain (Cole-Cole plot).
	/// </summary>
	public class DataTypeGainImaginaryPartNegative : DataTypeGainImaginaryPart
	{
		public override double getValue(Data data)
		{
			return -base.getValue(data);
		}

		public override string ToString()
		{
			return "-Imaginary part";
		}
	}
}
