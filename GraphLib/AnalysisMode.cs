using System;

namespace GraphLib
{
	/// <summary>
	/// Class for analysis mode.
	/// </summary>
	public abstract class AnalysisMode
	{
		/// <summary>
		/// Gets value of R of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of R.</param>
		/// <returns>Value of R of Data.</returns>
		public abstract double getR(MeasuredDataContent.RawData data);

		/// <summary>
		/// Gets value of Theta of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of theta.</param>
		/// <returns>Value of Theta of Data.</returns>
		public abstract double getTheta(MeasuredDataContent.RawData data);
		
		/// <summary>
		/// Gets value of F of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of F.</param>
		/// <returns>Value of F of Data.</returns>
		public double getF(MeasuredDataContent.RawData data)
		{
			return data.Frequency;
		}

		/// <summary>
		/// Operates RawData to data analysed.
		/// </summary>
		/// <param name="data">Data to be operated.</param>
		/// <returns>Operated Data.</returns>
		public MeasuredDataContent.OperatedData operate(MeasuredDataContent.RawData data)
		{
			// R becomes the gain and Theta becomes the phase of the result. The frequency always
			// comes from getF, so every mode keeps the raw frequency and the order by frequency.
			return new MeasuredDataContent.OperatedData(getF(data), getR(data), getTheta(data));
		}

		/// <summary>
		/// Gets whether this AnalysisMode is equal to specified object.
		/// </summary>
		/// <param name="obj">Object to be compared to this AnalysisMode.</param>
		/// <returns>true if this AnalysisMode is equal to the specified object.</returns>
		public override bool Equals(object obj)
		{
			if (obj != null)
			{
				// Modes are equal when their names match. Two instances of the same mode class
				// compare equal, and so does any object whose ToString gives the same text.
				return ToString().Equals(obj.ToString());
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Gets hash code of this AnalysisMode.
		/// </summary>
		/// <returns>32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Hashes the same name that Equals compares, so equal modes always get equal hash
			// codes.
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Returns name of this AnalysisMode.
		/// </summary>
		/// <returns>name of this AnlysisMode.</returns>
		public abstract override string ToString();
	}

	/// <summary>
	/// Class for CH1 analysis mode.
	/// </summary>
	class AnalysisCh1 : AnalysisMode
	{
		/// <summary>
		/// Gets value of R of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of R.</param>
		/// <returns>Value of R of Data.</returns>
		public override double getR(MeasuredDataContent.RawData data)
		{
			return data.Ch1Voltage;
		}

		/// <summary>
		/// Gets value of Theta of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of theta.</param>
		/// <returns>Value of Theta of Data.</returns>
		public override double getTheta(MeasuredDataContent.RawData data)
		{
			return data.Ch1Phase;
		}

		/// <summary>
		/// Returns name of this AnalysisMode.
		/// </summary>
		/// <returns>name of this AnlysisMode.</returns>
		public override string ToString()
		{
			// Equals and GetHashCode use this name, so two modes returning the same text would
			// compare equal.
			return "Ch1";
		}
	}

	/// <summary>
	/// Class for CH2 analysis mode.
	/// </summary>
	class AnalysisCh2 : AnalysisMode
	{
		/// <summary>
		/// Gets value of R of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of R.</param>
		/// <returns>Value of R of Data.</returns>
		public override double getR(MeasuredDataContent.RawData data)
		{
			return data.Ch2Voltage;
		}

		/// <summary>
		/// Gets value of Theta of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of theta.</param>
		/// <returns>Value of Theta of Data.</returns>
		public override double getTheta(MeasuredDataContent.RawData data)
		{
			return -data.Ch1Phase;
		}

		/// <summary>
		/// Returns name of this AnalysisMode.
		/// </summary>
		/// <returns>name of this AnlysisMode.</returns>
		public override string ToString()
		{
			return "Ch2";
		}
	}

	/// <summary>
	/// Class for ratio of CH1 to CH2 analysis mode.
	/// </summary>
	class AnalysisCh1ByCh2 : AnalysisMode
	{
		/// <summary>
		/// Gets value of R of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of R.</param>
		/// <returns>Value of R of Data.</returns>
		public override double getR(MeasuredDataContent.RawData data)
		{
			// Double division never throws. A zero Ch2Voltage gives an infinite or NaN gain. For
			// example, 0.5 / 0.25 gives 2.
			return data.Ch1Voltage / data.Ch2Voltage;
		}

		/// <summary>
		/// Gets value of Theta of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of theta.</param>
		/// <returns>Value of Theta of Data.</returns>
		public override double getTheta(MeasuredDataContent.RawData data)
		{
			return data.Ch1Phase;
		}

		/// <summary>
		/// Returns name of this AnalysisMode.
		/// </summary>
		/// <returns>name of this AnlysisMode.</returns>
		public override string ToString()
		{
			return "Ch1/Ch2";
		}
	}

	/// <summary>
	/// Class for ratio of CH2 to CH1 analysis mode.
	/// </summary>
	class AnalysisCh2ByCh1: AnalysisMode
	{
		/// <summary>
		/// Gets value of R of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of R.</param>
		/// <returns>Value of R of Data.</returns>
		public override double getR(MeasuredDataContent.RawData data)
		{
			// A zero Ch1Voltage gives an infinite or NaN gain instead of an exception.
			return data.Ch2Voltage / data.Ch1Voltage;
		}

		/// <summary>
		/// Gets value of Theta of RawData by analysis mode.
		/// </summary>
		/// <param name="data">Data to be gotten value of theta.</param>
		/// <returns>Value of Theta of Data.</returns>
		public override double getTheta(MeasuredDataContent.RawData data)
		{
			// The reciprocal ratio has the opposite phase. If Ch1/Ch2 has phase 30, Ch2/Ch1 has
			// phase -30.
			return -data.Ch1Phase;
		}

		/// <summary>
		/// Returns name of this AnalysisMode.
		/// </summary>
		/// <returns>name of this AnlysisMode.</returns>
		public override string ToString()
		{
			return "Ch2/Ch1";
		}
	}
}
