using System;

namespace GraphLib
{
	/// <summary>
	/// 測定データに付随するパラメータ
	/// </summary>
	public class MeasuredDataParameter
	{

		// Data Type
		private short dataType;
		// Data number
		private short dataNum;
		// Data state
		private short dataState;
		// Year
		private short year;
		// Month
		private short month;
		// Day
		private short day;
		// Hour
		private short hour;
		// Minute
		private short minute;
		// Data title
		private string dataTitle;
		// Oscillator amplitude[V]
		private double oscAmplitude;
		// Oscillator DC Bias[V]
		private double oscDcBias;
		// Oscillator wave
		private short oscWave;
		// Sweep max frequency[Hz]
		private double sweepMaxFrequency;
		// Sweep min frequency[Hz]
		private double sweepMinFrequency;
		// Sweep type
		private short sweepType;
		// Sweep resolution
		private SweepResolution sweep;
		// Integration time
		private IntegralType integration;
		// Delay time
		private DelayType delay;
		// Harmonic wave order
		private short harmonicOrder;
		// Measurement mode
		private short measurementMode;
		// Auto Integration
		private int autoIntegral;
		// Low speed high density Sweep
		private int lowSpeedHighDensitySweep;
		// Amplitude Compensation
		private int amplitudeCompression;

		/// <summary>
		/// Data Type
		/// </summary>
		public short DataType
		{
			// Every value is fixed by the constructor, and the class has getters only.
			get { return this.dataType; }
		}
		/// <summary>
		/// Data number
		/// </summary>
		public short DataNum
		{
			get { return this.dataNum; }
		}
		/// <summary>
		/// Data state
		/// </summary>
		public short DataState
		{
			get { return this.dataState; }
		}
		/// <summary>
		/// Year
		/// </summary>
		public short Year
		{
			get { return this.year; }
		}
		/// <summary>
		/// Month
		/// </summary>
		public short Month
		{
			get { return this.month; }
		}
		/// <summary>
		/// Day
		/// </summary>
		public short Day
		{
			get { return this.day; }
		}
		/// <summary>
		/// Hour
		/// </summary>
		public short Hour
		{
			get { return this.hour; }
		}
		/// <summary>
		/// Minute
		/// </summary>
		public short Minute
		{
			get { return this.minute; }
		}
		/// <summary>
		/// Data title
		/// </summary>
		public string DataTitle
		{
			get { return this.dataTitle; }
		}
		/// <summary>
		/// Oscillator amplitude[V]
		/// </summary>
		public double OscAmplitude
		{
			get { return this.oscAmplitude; }
		}
		/// <summary>
		/// Oscillator DC Bias[V]
		/// </summary>
		public double OscDcBias
		{
			get { return this.oscDcBias; }
		}
		/// <summary>
		/// Oscillator wave
		/// </summary>
		public short OscWave
		{
			get { return this.oscWave; }
		}
		/// <summary>
		/// Sweep max frequency[Hz]
		/// </summary>
		public double SweepMaxFrequency
		{
			get { return this.sweepMaxFrequency; }
		}
		/// <summary>
		/// Sweep min frequency[Hz]
		/// </summary>
		public double SweepMinFrequency
		{
			get { return this.sweepMinFrequency; }
		}
		/// <summary>
		/// Sweep type
		/// </summary>
		public short SweepType
		{
			// The step unit comes from the type passed to SweepResolutionSteps, and nothing checks
			// it against this value.
			get { return this.sweepType; }
		}
		/// <summary>
		/// Sweep resolution
		/// </summary>
		public SweepResolution Sweep
		{
			get { return this.sweep; }
		}
		/// <summary>
		/// Integration time
		/// </summary>
		public IntegralType Integration
		{
			get { return this.integration; }
		}
		/// <summary>
		/// Delay time
		/// </summary>
		public DelayType Delay
		{
			get { return this.delay; }
		}
		/// <summary>
		/// Harmonic wave order
		/// </summary>
		public short HarmonicOrder
		{
			get { return this.harmonicOrder; }
		}
		/// <summary>
		/// Measurement mode
		/// </summary>
		public short MeasurementMode
		{
			get { return this.measurementMode; }
		}
		/// <summary>
		/// Auto Integration
		/// </summary>
		public int AutoIntegration
		{
			// Backed by autoIntegral, which is also the constructor parameter's name.
			get { return this.autoIntegral; }
		}
		/// <summary>
		/// Low speed high density Sweep
		/// </summary>
		public int SlowSweep
		{
			// Backed by lowSpeedHighDensitySweep, the name the constructor parameter uses.
			get { return this.lowSpeedHighDensitySweep; }
		}
		/// <summary>
		/// Amplitude Compensation
		/// </summary>
		public int AmplitudeCompression
		{
			get { return this.amplitudeCompression; }
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MeasuredDataParameter(
			short dataType,
			short dataNum,
			short dataState,
			short year,
			short month,
			short day,
			short hour,
			short minute,
			string dataTitle,
			double oscAmplitude,
			double oscDcBias,
			short oscWave,
			double sweepMinFrequency,
			double sweepMaxFrequency,
			short sweepType,
			SweepResolution sweepResolution,
			IntegralType integralType,
			DelayType delayType,
			short harmonicOrder,
			short measurementMode,
			int autoIntegral,
			int lowSpeedHighDensitySweep,
			int amplitudeCompression)
		{
			// Values are stored as given, with no range or null checks.
			this.dataType = dataType;
			this.dataNum = dataNum;
			this.dataState = dataState;
			this.year = year;
			this.month = month;
			this.day = day;
			this.hour = hour;
			this.minute = minute;
			this.dataTitle = dataTitle;
			this.oscAmplitude = oscAmplitude;
			this.oscDcBias = oscDcBias;
			this.oscWave = oscWave;
			// The constructor takes the minimum frequency before the maximum, the opposite of the
			// field order, so callers must follow the parameter order.
			this.sweepMaxFrequency = sweepMaxFrequency;
			this.sweepMinFrequency = sweepMinFrequency;
			this.sweepType = sweepType;
			this.sweep = sweepResolution;
			this.integration = integralType;
			this.delay = delayType;
			this.harmonicOrder = harmonicOrder;
			this.autoIntegral = autoIntegral;
			this.amplitudeCompression = amplitudeCompression;
			this.measurementMode = measurementMode;
			this.lowSpeedHighDensitySweep = lowSpeedHighDensitySweep;
		}

		/// <summary>
		/// 日付を取得
		/// </summary>
		/// <returns>日付</returns>
		public string getDataTime()
		{
			// Only the minute is padded, so hour 9 and minute 5 give "9:05". Year, month and day
			// are joined with dots and are not padded.
			return string.Format("{0}.{1}.{2} {3}:{4:00}", this.Year, this.Month, this.Day, this.Hour, this.Minute);
		}

		/// <summary>
		/// スウィープ分解能抽象クラス
		/// </summary>
		public abstract class SweepResolution
		{
			/// <summary>
			/// 文字表現
			/// </summary>
			/// <returns>文字表現</returns>
			public abstract override string ToString();
		}
		/// <summary>
		/// スウィープ分解能（ステップ数）
		/// </summary>
		public class SweepResolutionSteps : SweepResolution
		{
			/// <summary>
			/// The unit text is picked once from the sweep type in the constructor.
			/// </summary>
			private string unit;
			private short sweepResolution;
			/// <summary>
			/// ステップ数
			/// </summary>
			public short SweepResolution
			{
				get { return this.sweepResolution; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="sweepResolution">ステップ数</param>
			/// <param name="sweepType">種類</param>
			public SweepResolutionSteps(short sweepResolution, int sweepType)
			{
				this.sweepResolution = sweepResolution;
				this.unit = "";
				// Types 0, 1 and 2 set the unit. Any other type leaves it empty, so ToString shows
				// the bare number.
				switch (sweepType)
				{
					case 0:
						this.unit = "Log steps/sweep";
						break;
					case 1:
						this.unit = "Log steps/decade";
						break;
					case 2:
						this.unit = "Lin steps/sweep";
						break;
				}
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// No space goes before the unit: 100 with type 1 gives "100Log steps/decade".
				return this.sweepResolution.ToString() + unit;
			}
		}
		/// <summary>
		/// スウィープ分解能（帯域幅）
		/// </summary>
		public class SweepResolutionHertz : SweepResolution
		{
			/// <summary>
			/// Resolution as a bandwidth in hertz.
			/// </summary>
			private double sweepResolution;
			/// <summary>
			/// 帯域幅
			/// </summary>
			public double SweepResolution
			{
				get { return this.sweepResolution; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="sweepResolution">帯域幅</param>
			public SweepResolutionHertz(double sweepResolution)
			{
				this.sweepResolution = sweepResolution;
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// double.ToString follows the current culture, so 0.5 gives "0.5Hz" or "0,5Hz".
				return this.sweepResolution.ToString() + "Hz";
			}
		}

		/// <summary>
		/// インテグレーション時間抽象クラス
		/// </summary>
		public abstract class IntegralType
		{
			/// <summary>
			/// 文字表現
			/// </summary>
			/// <returns>文字表現</returns>
			public abstract override string ToString();
		}
		/// <summary>
		/// インテグレーション時間（周期数）
		/// </summary>
		public class IntegralTypeCycle : IntegralType
		{
			private short integralCycle;
			/// <summary>
			/// 周期数
			/// </summary>
			public short IntegralCycle
			{
				get { return this.integralCycle; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="integralCycle">周期数</param>
			public IntegralTypeCycle(short integralCycle)
			{
				this.integralCycle = integralCycle;
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// 10 gives "10cycle", and the unit is never made plural.
				return this.integralCycle.ToString() + "cycle";
			}
		}
		/// <summary>
		/// インテグレーション時間（秒）
		/// </summary>
		public class IntegralTypeSecond : IntegralType
		{
			private double integralTime;
			/// <summary>
			/// 時間（sec）
			/// </summary>
			public double IntegralTime
			{
				get { return this.integralTime; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="integralTime">時間</param>
			public IntegralTypeSecond(double integralTime)
			{
				this.integralTime = integralTime;
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// This depends on the culture like the hertz form; 0.1 gives "0.1sec" or "0,1sec".
				return this.integralTime.ToString() + "sec";
			}
		}

		/// <summary>
		/// ディレイタイム抽象クラス
		/// </summary>
		public abstract class DelayType
		{
			/// <summary>
			/// 文字表現
			/// </summary>
			/// <returns>文字表現</returns>
			public abstract override string ToString();
		}
		/// <summary>
		/// ディレイタイム（周期数）
		/// </summary>
		public class DelayTypeCycle : DelayType
		{
			private short delayCycle;
			/// <summary>
			/// 周期数
			/// </summary>
			public short DelayCycle
			{
				get { return this.delayCycle; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="delayCycle">周期数</param>
			public DelayTypeCycle(short delayCycle)
			{
				this.delayCycle = delayCycle;
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// 3 gives "3cycle", the same form as the integration cycles.
				return this.delayCycle.ToString() + "cycle";
			}
		}
		/// <summary>
		/// ディレイタイム（時間）
		/// </summary>
		public class DelayTypeSecond : DelayType
		{
			private double delayTime;
			/// <summary>
			/// 時間
			/// </summary>
			public double DelayTime
			{
				get { return this.delayTime; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="delayTime">時間</param>
			public DelayTypeSecond(double delayTime)
			{
				this.delayTime = delayTime;
			}
			/// <summary>
			/// 文字表現を取得
			/// </summary>
			/// <returns>文字表現</returns>
			public override string ToString()
			{
				// 0.5 gives "0.5sec", using the current culture's decimal separator.
				return this.delayTime.ToString() + "sec";
			}
		}
	}
}
