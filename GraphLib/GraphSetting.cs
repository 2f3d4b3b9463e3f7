/*
 * Holds the settings a graph is drawn with: title, colour, size, five fonts, a unit flag and a
 * nested set of show flags. The constructor fixes every value and the outer properties are
 * read-only. The ShowSetting object is handed out by reference and its flags stay writable, so
 * changes made through getShowSetting reach every holder of this GraphSetting. GraphForm converts
 * Width and Height from millimetres to pixels, uses TitleFont for the data cursor and passes
 * IsUnitGain when it builds unit text.
 */
using System.Drawing;

namespace GraphLib
{
	public class GraphSetting
	{
		private string title;
		private Color color;
		private int width;
		private int height;
		private FontSetting fileNameFont;
		private FontSetting dataTitleFont;
		private FontSetting dateFont;
		private FontSetting titleFont;
		private FontSetting otherFont;
		private ShowSetting showSetting;
		private bool isUnitGain;

		/// <summary>
		/// Arguments are stored as given, without checks; the showSetting reference is kept, so the
		/// caller and this object share the same flags.
		/// </summary>
		public GraphSetting(string title, Color color, int width, int height, FontSetting fileNameFont, FontSetting dataTitleFont, FontSetting dateFont, FontSetting titleFont, FontSetting otherFont, ShowSetting showSetting, bool isUnitGain)
		{
			this.title = title;
			this.color = color;
			this.width = width;
			this.height = height;
			this.fileNameFont = fileNameFont;
			this.dataTitleFont = dataTitleFont;
			this.dateFont = dateFont;
			this.titleFont = titleFont;
			this.otherFont = otherFont;
			this.showSetting = showSetting;
			this.isUnitGain = isUnitGain;
		}

		/// <summary>
		/// Title, Color and the fonts are only read back; nothing in this class changes them after
		/// construction.
		/// </summary>
		public string Title
		{
			get
			{
				return title;
			}
		}

		public Color Color
		{
			get
			{
				return color;
			}
		}

		/// <summary>
		/// Width and Height are in millimetres; GraphForm converts them with the Graphics being
		/// drawn on.
		/// </summary>
		public int Width
		{
			get
			{
				return width;
			}
		}

		public int Height
		{
			get
			{
				return height;
			}
		}

		public FontSetting FileNameFont
		{
			get
			{
				return fileNameFont;
			}
		}

		public FontSetting DataTitleFont
		{
			get
			{
				return dataTitleFont;
			}
		}

		public FontSetting DateFont
		{
			get
			{
				return dateFont;
			}
		}

		/// <summary>
		/// The font that GraphForm hands to each new DataCursor.
		/// </summary>
		public FontSetting TitleFont
		{
			get
			{
				return titleFont;
			}
		}

		public FontSetting OtherFont
		{
			get
			{
				return otherFont;
			}
		}
		/// <summary>
		/// Passed with the data to each axis's getUnit when the status bar text is built.
		/// </summary>
		public bool IsUnitGain
		{
			get
			{
				return isUnitGain;
			}
		}

		/// <summary>
		/// Returns the stored object itself, not a copy, so setting its flags changes this
		/// GraphSetting.
		/// </summary>
		public ShowSetting getShowSetting()
		{
			return showSetting;
		}

		/// <summary>
		/// A new ShowSetting has every flag true; each property is a plain read-write switch with
		/// no side effects.
		/// </summary>
		public class ShowSetting
		{
			private bool fileName = true;
			public bool FileName
			{
				get
				{
					return fileName;
				}
				set
				{
					fileName = value;
				}
			}

			private bool dataTitle = true;
			public bool DataTitle
			{
				get
				{
					return dataTitle;
				}
				set
				{
					dataTitle = value;
				}
			}

			private bool date = true;
			public bool Date
			{
				get
				{
					return date;
				}
				set
				{
					date = value;
				}
			}

			private bool productName = true;
			public bool ProductName
			{
				get
				{
					return productName;
				}
				set
				{
					productName = value;
				}
			}

			private bool oscAmplitude = true;
			public bool OscAmplitude
			{
				get
				{
					return oscAmplitude;
				}
				set
				{
					oscAmplitude = value;
				}
			}

			private bool oscDcBias = true;
			public bool OscDcBias
			{
				get
				{
					return oscDcBias;
				}
				set
				{
					oscDcBias = value;
				}
			}

			private bool oscWave = true;
			public bool OscWave
			{
				get
				{
					return oscWave;
				}
				set
				{
					oscWave = value;
				}
			}

			private bool sweepMaxFrequency = true;
			public bool SweepMaxFrequency
			{
				get
				{
					return sweepMaxFrequency;
				}
				set
				{
					sweepMaxFrequency = value;
				}
			}

			private bool sweepMinFrequency = true;
			public bool SweepMinFrequency
			{
				get
				{
					return sweepMinFrequency;
				}
				set
				{
					sweepMinFrequency = value;
				}
			}

			private bool sweepResolution = true;
			public bool SweepResolution
			{
				get
				{
					return sweepResolution;
				}
				set
				{
					sweepResolution = value;
				}
			}

			private bool integrationPeriod = true;
			public bool IntegrationPeriod
			{
				get
				{
					return integrationPeriod;
				}
				set
				{
					integrationPeriod = value;
				}
			}

			private bool delayTime = true;
			public bool DelayTime
			{
				get
				{
					return delayTime;
				}
				set
				{
					delayTime = value;
				}
			}
			
			private bool harmonicOrder = true;
			public bool HarmonicOrder
			{
				get
				{
					return harmonicOrder;
				}
				set
				{
					harmonicOrder = value;
				}
			}

			private bool measureMode = true;
			public bool MeasureMode
			{
				get
				{
					return measureMode;
				}
				set
				{
					measureMode = value;
				}
			}

			private bool autoIntegration = true;
			public bool AutoIntegration
			{
				get
				{
					return autoIntegration;
				}
				set
				{
					autoIntegration = value;
				}
			}

			private bool amplitudeCompression = true;
			public bool AmplitudeCompression
			{
				get
				{
					return amplitudeCompression;
				}
				set
				{
					amplitudeCompression = value;
				}
			}

			/// <summary>
			/// Like the other flags, SlowSweep defaults to true and does nothing else when set.
			/// </summary>
			private bool slowSweep = true;
			public bool SlowSweep
			{
				get
				{
					return slowSweep;
				}
				set
				{
					slowSweep = value;
				}
			}
		}
	}
}
