/*
 * Represents one chart axis, tied to a data type and a scale, which turns measured data into
 * normalized plot positions and back. DataOperator does the data work and Scale does the range
 * work. Assigning Data recomputes the axis range from the data or the settings and pushes it into
 * the scale, so Data should be set before anything reads the scale's range. Length must be set to
 * a nonzero value before getValueFromLocation is called, because the margins are divided by it.
 */
using System;
namespace GraphLib
{
	public class Axis
	{
		public enum AxisType
		{
			Vertical1,
			Vertical2,
			Horizon
		}

		private AxisType axisType;
		private DataType dataType;
		protected MeasuredData[] measuredData;
		private string caption;
		private Scale scale;
		private double maxRange;
		private double minRange;
		private float length;
		private AxisSetting setting;
		private DataOperator dataOperator;
		/// <summary>
		/// Builds a horizontal axis with no data, an empty caption and default settings; the ranges
		/// and length stay zero until Data and Length are assigned.
		/// </summary>
		public Axis(DataType dataType, Scale scale)
		{
			this.dataOperator = new DataOperator(dataType, scale);
			this.axisType = AxisType.Horizon;
			this.dataType = dataType;
			this.measuredData = null;
			this.caption = "";
			this.scale = scale;
			this.setting = default(AxisSetting);
		}
		public Axis(AxisType axisType, DataType dataType, MeasuredData[] measuredData, string caption, Scale scale, double maxRange, double minRange, AxisSetting setting)
		{
			this.axisType = axisType;
			this.dataType = dataType;
			this.measuredData = measuredData;
			this.caption = caption;
			this.scale = scale;
			this.setting = setting;
			this.maxRange = maxRange;
			this.minRange = minRange;
			this.dataOperator = new DataOperator(dataType, scale);
		}
		/// <summary>
		/// Axes count as equal when their data type and scale are equal; axis type, caption, data,
		/// ranges and settings are ignored. GetHashCode sums the same two hashes so that it agrees
		/// with this.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Axis) || obj == null)
			{
				return false;
			}
			return this.dataType.Equals(((Axis)obj).dataType) && this.scale.Equals(((Axis)obj).scale);
		}
		public override int GetHashCode()
		{
			return this.dataType.GetHashCode() + this.scale.GetHashCode();
		}
		public double scaleData(Data data)
		{
			return this.dataOperator.normalize(data);
		}
		public double getDisplayedValue(Data data)
		{
			return this.dataOperator.getValue(data);
		}
		public string formatValue(double value)
		{
			return Utility.formatValueWithPrefix(this.setting.format, value);
		}
		/// <summary>
		/// Uses the data operator's minimum over the current data; when that is NaN, the scale's
		/// DefaultMin is used instead.
		/// </summary>
		public double getDefaultMinRange()
		{
			double min = this.dataOperator.getMin(this.measuredData);
			if (double.IsNaN(min))
			{
				min = this.scale.DefaultMin;
			}
			return min;
		}
		public double getDefaultMaxRange()
		{
			double max = this.dataOperator.getMax(this.measuredData);
			if (double.IsNaN(max))
			{
				max = this.scale.DefaultMax;
			}
			return max;
		}
		public bool isAcceptable(MeasuredData measuredData)
		{
			return this.dataOperator.isAcceptable(measuredData);
		}
		/// <summary>
		/// The location is a fraction of the axis length, with margins converted to the same
		/// fraction. Example: length 200, marginLow 20, marginHigh 10 gives 0.1 and 0.05; location
		/// 0.5 becomes (0.5-0.1)/0.85 ≈ 0.4706. A vertical axis then uses 1 - 0.4706 = 0.5294
		/// before the scale maps it back to a value.
		/// </summary>
		public double getValueFromLocation(float location)
		{
			float marginLow = this.setting.marginLow / this.length;
			float marginHigh = this.setting.marginHigh / this.length;
			double normalized = (location - marginLow) / (1f - marginLow - marginHigh);
			normalized = ((this.axisType == AxisType.Horizon) ? normalized : (1.0 - normalized));
			return this.scale.normalizeInverse(normalized);
		}
		/// <summary>
		/// Appends the unit chosen from the data's analysis mode to the scale's Unit; isUnitGain
		/// selects the gain table or the impedance table below.
		/// </summary>
		public string getUnit(MeasuredData measuredData, bool isUnitGain)
		{
			return this.scale.Unit + (isUnitGain ? Axis.getUnitGain(measuredData.Content.Analysis, this.dataType) : Axis.getUnitImpedance(measuredData.Content.Analysis, this.dataType));
		}
		public AxisType Type
		{
			get
			{
				return this.axisType;
			}
		}
		public DataType DataType
		{
			get
			{
				return this.dataType;
			}
		}
		public MeasuredData[] Data
		{
			get
			{
				return this.measuredData;
			}
			// Order matters here. First the data-derived max and min replace the ranges when the
			// settings ask for them, then a max at or below the min is swapped (max 5 and min 10
			// become 10 and 5). Finally the scale takes the pair if it accepts it, and otherwise
			// both ranges fall back to the scale defaults.
			set
			{
				this.measuredData = value;
				if (this.setting.useDataMaxForRange)
				{
					this.maxRange = this.getDefaultMaxRange();
				}
				if (this.setting.useDataMinForRange)
				{
					this.minRange = this.getDefaultMinRange();
				}
				if (this.maxRange <= this.minRange)
				{
					Utility.swap<double>(ref this.maxRange, ref this.minRange);
				}
				if (this.scale.isAcceptableRange(this.maxRange, this.minRange))
				{
					this.scale.setRange(this.maxRange, this.minRange);
					return;
				}
				this.maxRange = this.scale.DefaultMax;
				this.minRange = this.scale.DefaultMin;
				this.scale.setRange(this.maxRange, this.minRange);
			}
		}
		public string Caption
		{
			get
			{
				// With the default caption on, the stored caption is ignored and the data type's
				// ToString is shown.
				if (this.setting.useDefaultCaption)
				{
					return this.dataType.ToString();
				}
				return this.caption;
			}
		}
		public bool UseDefaultCaption
		{
			get
			{
				return this.setting.useDefaultCaption;
			}
		}
		public int PlotWidth
		{
			get
			{
				return this.setting.plotWidth;
			}
		}
		public System.Drawing.Color PlotColor
		{
			get
			{
				return this.setting.plotColor;
			}
		}
		public int GridWidth
		{
			get
			{
				return this.setting.gridWidth;
			}
		}
		public System.Drawing.Color GridColor
		{
			get
			{
				return this.setting.gridColor;
			}
		}
		public double MaxRange
		{
			get
			{
				return this.maxRange;
			}
		}
		public bool UseDataMaxForRange
		{
			get
			{
				return this.setting.useDataMaxForRange;
			}
		}
		public double MinRange
		{
			get
			{
				return this.minRange;
			}
		}
		public bool UseDataMinForRange
		{
			get
			{
				return this.setting.useDataMinForRange;
			}
		}
		public float Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}
		public float MarginHigh
		{
			get
			{
				return this.setting.marginHigh;
			}
		}
		public float MarginLow
		{
			get
			{
				return this.setting.marginLow;
			}
		}
		public FontSetting CaptionFont
		{
			get
			{
				return this.setting.captionFont;
			}
		}
		public Scale Scale
		{
			get
			{
				return this.scale;
			}
		}
		public FontSetting ScaleFont
		{
			get
			{
				return this.setting.scaleFont;
			}
		}
		public string ScaleFormat
		{
			get
			{
				return this.setting.format;
			}
		}
		public bool GridVisible
		{
			get
			{
				return this.setting.gridVisible;
			}
		}
		/// <summary>
		/// Same result as the instance getUnit, with the analysis mode and scale passed in directly
		/// instead of read from measured data.
		/// </summary>
		public static string getUnit(bool isUnitGain, AnalysisMode analysis, DataType dataType, Scale scale)
		{
			return scale.Unit + (isUnitGain ? Axis.getUnitGain(analysis, dataType) : Axis.getUnitImpedance(analysis, dataType));
		}
		/// <summary>
		/// Only gain data types depend on the analysis name: "Ch1" and "Ch2" give "V", while
		/// "Ch1/Ch2", "Ch2/Ch1", a null mode or any other name give an empty unit. Other data types
		/// use their own Unit.
		/// </summary>
		private static string getUnitGain(AnalysisMode analysisMode, DataType dataType)
		{
			string result = "";
			if (dataType is DataTypeGain)
			{
				if (analysisMode == null)
				{
					result = "";
				}
				else
				{
					string analysisName;
					if ((analysisName = analysisMode.ToString()) != null)
					{
						if (analysisName == "Ch1")
						{
							result = "V";
							return result;
						}
						if (analysisName == "Ch2")
						{
							result = "V";
							return result;
						}
						if (analysisName == "Ch1/Ch2")
						{
							result = "";
							return result;
						}
						if (!(analysisName == "Ch2/Ch1"))
						{
							return result;
						}
						result = "";
					}
				}
			}
			else
			{
				result = dataType.Unit;
			}
			return result;
		}

		/// <summary>
		/// For gain data types: a null mode gives "Ω", "Ch1" gives "V", "Ch2" gives "A", "Ch1/Ch2"
		/// gives "Ω", "Ch2/Ch1" gives "S", and any other name gives an empty unit. Other data types
		/// use their own Unit.
		/// </summary>
		private static string getUnitImpedance(AnalysisMode analysisMode, DataType dataType)
		{
			string result = "";
			if (dataType is DataTypeGain)
			{
				if (analysisMode == null)
				{
					result = "Ω";
				}
				else
				{
					string analysisName;
					if ((analysisName = analysisMode.ToString()) != null)
					{
						if (analysisName == "Ch1")
						{
							result = "V";
							return result;
						}
						if (analysisName == "Ch2")
						{
							result = "A";
							return result;
						}
						if (analysisName == "Ch1/Ch2")
						{
							result = "Ω";
							return result;
						}
						if (!(analysisName == "Ch2/Ch1"))
						{
							return result;
						}
						result = "S";
					}
				}
			}
			else
			{
				result = dataType.Unit;
			}
			return result;
		}
	}
}
