using System;
using System.Collections.Generic;

namespace GraphLib
{
	/// <summary>
	/// Class for contents of measured data.
	/// </summary>
	public class MeasuredDataContent : System.Collections.IEnumerable
	{
		private AnalysisMode analysis;
		/// <summary>
		/// Analysis mode of this MeasuredDataContent.
		/// </summary>
		public virtual AnalysisMode Analysis
		{
			get
			{
				return analysis;
			}
			set
			{
				analysis = value;
			}
		}

		/// <summary>
		/// Members of Data in this MeasuredDataContent.
		/// </summary>
		protected Data[] data;

		/// <summary>
		/// Gets count of data in this MeasuredDataContent.
		/// </summary>
		public int Count
		{
			get
			{
				return data.Length;
			}
		}

		/// <summary>
		/// Gets or sets specified Data in this MeasuredDataContent.
		/// </summary>
		public Data this[int index]
		{
			get
			{
				return data[index];
			}
			set
			{
				// Assigning here does not sort again, so the frequency order holds only if the new
				// item fits its position.
				data[index] = value;
			}
		}

		private bool isRawData;
		/// <summary>
		/// Gets whether this MeasuredDataContent is RawData.
		/// </summary>
		public bool IsRawData
		{
			get
			{
				return isRawData;
			}
		}

		/// <summary>
		/// Creates new MeasuredDataContent with specified Data[].
		/// </summary>
		/// <param name="isRawData">Whether the content is RawData.</param>
		/// <param name="data">Data[].</param>
		public MeasuredDataContent(bool isRawData, Data[] data)
		{
			this.isRawData = isRawData;
			this.data = data;
			// MeasuredDataContentRaw passes null here and fills data later from its Analysis
			// setter. Count, the indexer and enumeration need data to be non-null.
			if (data != null)
			{
				// Sorts the caller's array in place by frequency, because the array is stored, not
				// copied.
				Array.Sort(this.data);
			}
		}

		/// <summary>
		/// Gets IEnumerator of this MeasuredDataContent.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return data.GetEnumerator();
		}

		/// <summary>
		/// MeasuredDataContent that is RawData.
		/// </summary>
		public class RawData : IComparable<RawData>
		{
			private double frequency;
			private double ch1Voltage;
			private double ch1Phase;
			private double ch2Voltage;
			private double coherence;

			/// <summary>
			/// Frequency of RefCH.
			/// </summary>
			public double Frequency
			{
				get
				{
					return frequency;
				}
			}

			/// <summary>
			/// Voltage of CH1.
			/// </summary>
			public double Ch1Voltage
			{
				get
				{
					return ch1Voltage;
				}
			}

			/// <summary>
			/// Phase of CH1 in reference to RefCH.
			/// </summary>
			public double Ch1Phase
			{
				get
				{
					return ch1Phase;
				}
			}

			/// <summary>
			/// Voltage of CH2.
			/// </summary>
			public double Ch2Voltage
			{
				get
				{
					return ch2Voltage;
				}
			}

			/// <summary>
			/// Coherence between CH1 and CH2
			/// </summary>
			public double Coherence
			{
				get
				{
					return coherence;
				}
			}

			/// <summary>
			/// Creates new MeasuredDataRawData with specified frequency, ch1Voltage, ch1Phase, ch2Voltage and coherence.
			/// </summary>
			/// <param name="frequency">Frequency of RefCH.</param>
			/// <param name="ch1Voltage">Voltage of CH1.</param>
			/// <param name="ch1Phase">Phase of CH1 in reference to RefCH.</param>
			/// <param name="ch2Voltage">Voltage of CH2.</param>
			/// <param name="coherence">Coherence between CH1 and CH2.</param>
			public RawData(double frequency, double ch1Voltage, double ch1Phase, double ch2Voltage, double coherence)
			{
				this.frequency = frequency;
				this.ch1Voltage = ch1Voltage;
				this.ch1Phase = ch1Phase;
				this.ch2Voltage = ch2Voltage;
				this.coherence = coherence;
			}

			/// <summary>
			/// Compares this RawData instance with a specified RawData and indicates whether this instance precedes, follows, or appears in the same position in the sort order as the specified RawData.
			/// </summary>
			/// <param name="other">The RawData to compare.</param>
			/// <returns>A signed number indicating the relative values of this instance and value.</returns>
			public int CompareTo(RawData other)
			{
				// Orders by frequency alone. Points with equal frequency compare equal, and
				// Array.Sort does not keep their input order.
				return frequency.CompareTo(other.frequency);
			}
		}

		/// <summary>
		/// MeasuredDataContent that is OperatedData.
		/// </summary>
		public class OperatedData : Data, IComparable<Data>
		{
			private double frequency;
			private double gain;
			private double phase;
			
			/// <summary>
			/// Gets frequency of RefCH.
			/// </summary>
			public double Frequency
			{
				get
				{
					return frequency;
				}
			}

			/// <summary>
			/// Gets gain of data.
			/// </summary>
			public double Gain
			{
				get
				{
					return gain;
				}
			}

			/// <summary>
			/// Gets phase of CH1 in reference to RefCH.
			/// </summary>
			public double Phase
			{
				get
				{
					return phase;
				}
			}

			/// <summary>
			/// Creates new MeasuredDataOperatedData with specified frequency, gain and phase.
			/// </summary>
			/// <param name="frequency">Frequency of RefCH.</param>
			/// <param name="gain">Gain of data.</param>
			/// <param name="phase">Phase of CH1 in reference to RefCH.</param>
			public OperatedData(double frequency, double gain, double phase)
			{
				this.frequency = frequency;
				this.gain = gain;
				this.phase = phase;
			}

			/// <summary>
			/// Compares this OperatedData instance with a specified Data and indicates whether this instance precedes, follows, or appears in the same position in the sort order as the specified OperatedData.
			/// </summary>
			/// <param name="other">The OperatedData to compare.</param>
			/// <returns>A signed number indicating the relative values of this instance and value.</returns>
			public int CompareTo(Data other)
			{
				// Compares with the Frequency of any Data, so different Data types sort together.
				return frequency.CompareTo(other.Frequency);
			}
		}
	}

	/// <summary>
	/// MeasuredDataContent that is RawData.
	/// </summary>
	public class MeasuredDataContentRaw : MeasuredDataContent
	{
		/// <summary>
		/// Analysis mode of this MeasuredDataContent.
		/// </summary>
		public override AnalysisMode Analysis
		{
			// Only the setter is overridden; reading still uses the base getter.
			set
			{
				base.Analysis = value;
				// Each assignment rebuilds data from the unchanged rawData, so switching modes
				// loses nothing and earlier arrays are left as they were.
				data = new Data[rawData.Length];
				for (int i = 0; i < data.Length; i++)
				{
					// rawData is already sorted and operate keeps each frequency, so data comes
					// out sorted without another sort. A null mode throws NullReferenceException
					// here.
					data[i] = Analysis.operate(rawData[i]);
				}
			}
		}

		private RawData[] rawData;

		/// <summary>
		/// Creates new MeasuredDataContentRaw with specified RawData[].
		/// </summary>
		/// <param name="rawData">RawData[].</param>
		public MeasuredDataContentRaw(RawData[] rawData) : base(true, null)
		{
			this.rawData = rawData;
			// This must sort before Analysis is set, because the setter copies this order. It
			// reorders the caller's array.
			Array.Sort(this.rawData);
			// Set through the property so that the setter builds data. The default mode is
			// Ch1/Ch2.
			Analysis = new AnalysisCh1ByCh2();
		}
	}

	/// <summary>
	/// MeasuredDataContent that is OperatedData.
	/// </summary>
	public class MeasuredDataContentOperated : MeasuredDataContent
	{
		/// <summary>
		/// Creates new MeasuredDataContentOperated with specified OperatedData[].
		/// </summary>
		/// <param name="data">OperatedData[].</param>
		public MeasuredDataContentOperated(OperatedData[] data) : base(false, data)
		{
		}
	}
}
