using System.Collections.Generic;

namespace GraphLib
{
	/// <summary>
	/// Class for data operator.
	/// </summary>
	public class DataOperator
	{
		private DataType dataType;
		private Scale scale;
		
		/// <summary>
		/// Create DataOperator with specified data type and scale.
		/// </summary>
		/// <param name="dataType">Data type.</param>
		/// <param name="scale">Scale.</param>
		public DataOperator(DataType dataType, Scale scale)
		{
			this.dataType = dataType;
			this.scale = scale;
		}

		/// <summary>
		/// Gets value of specified data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>Value of specified data.</returns>
		public double getValue(Data data)
		{
			// The data type picks the raw value first, then the scale maps it.
			return scale.getValue(dataType.getValue(data));
		}

		/// <summary>
		/// Gets inner value of specified data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>Inner value of specified data.</returns>
		private double getInnerValue(Data data)
		{
			// isAcceptable treats a NaN from this path as data the current scale cannot show.
			return scale.getValue(scale.getInnerValue(dataType.getValue(data)));
		}

		/// <summary>
		/// Gets maximum value of specified collection.
		/// </summary>
		/// <param name="collection">Collection.</param>
		/// <returns>Maximum value of specified collection.</returns>
		public double getMax(System.Collections.IEnumerable collection)
		{
			// Starts at the lowest finite double, so an empty collection returns double.MinValue.
			// A NaN value never replaces the maximum because comparisons with NaN are false.
			double max = double.MinValue;
			// Each element is cast to Data, and any other element type throws
			// InvalidCastException.
			foreach (Data data in collection)
			{
				double val = getValue(data);
				if (val > max)
				{
					max = val;
				}
			}
			return max;
		}

		/// <summary>
		/// Gets minimum value of specified collection.
		/// </summary>
		/// <param name="collection">Collection.</param>
		/// <returns>Minimum value of specified collection.</returns>
		public double getMin(System.Collections.IEnumerable collection)
		{
			// An empty collection returns double.MaxValue.
			double min = double.MaxValue;
			foreach (Data data in collection)
			{
				double val = getValue(data);
				if (val < min)
				{
					min = val;
				}
			}
			return min;
		}

		/// <summary>
		/// Normalizes value of specified position to [0,1].
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>Normalized value of specified position.</returns>
		public double normalize(Data data)
		{
			return scale.normalize(getValue(data));
		}

		/// <summary>
		/// Gets whether all of the Data of specified MeasuredData can be displayed in the current setting.
		/// </summary>
		/// <param name="measuredData">Measured data.</param>
		/// <returns>true if all of the Data of specified MeasuredData can be displayed in the current setting.</returns>
		public bool isAcceptable(MeasuredData measuredData)
		{
			foreach (Data data in measuredData.Content)
			{
				double value = getInnerValue(data);
				if (double.IsNaN(value))
				{
					// A single NaN rejects the whole measured data.
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets minimum value of specified MeasuredData.
		/// </summary>
		/// <param name="measuredData">MeasuredData array.</param>
		/// <returns>Minimum value of specified MeasuredData.</returns>
		public double getMin(MeasuredData[] measuredData)
		{
			double min = double.MaxValue;
			foreach (MeasuredData measured in measuredData)
			{
				if (isAcceptable(measured))
				{
					double val = getMin(measured.Content);
					if (val < min)
					{
						min = val;
					}
				}
			}
			// If no set was accepted, or only empty ones were, the start value is left and is
			// reported as NaN.
			if (min == double.MaxValue)
			{
				min = double.NaN;
			}
			return min;
		}

		/// <summary>
		/// Gets maximum value of specified MeasuredData.
		/// </summary>
		/// <param name="measuredData">Measured data.</param>
		/// <returns>Maximum value of specified MeasuredData.</returns>
		public double getMax(MeasuredData[] measuredData)
		{
			double max = double.MinValue;
			foreach (MeasuredData measured in measuredData)
			{
				if (isAcceptable(measured))
				{
					double val = getMax(measured.Content);
					if (val > max)
					{
						max = val;
					}
				}
			}
			// The same rule applies: if nothing raised the start value, the result is NaN.
			if (max == double.MinValue)
			{
				max = double.NaN;
			}
			return max;
		}
	}
}
