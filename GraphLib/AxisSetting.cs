using System.Drawing;

namespace GraphLib
{
	/// <summary>
	/// 座標軸の設定
	/// </summary>
	public struct AxisSetting
	{
		/// <summary>
		/// デフォルトの表示を使用するかどうか
		/// </summary>
		public bool useDefaultCaption;

		/// <summary>
		/// 目盛り線の太さ
		/// </summary>
		public int plotWidth;

		/// <summary>
		/// 目盛り線の色
		/// </summary>
		public Color plotColor;

		/// <summary>
		/// グリッドの太さ
		/// </summary>
		public int gridWidth;

		/// <summary>
		/// グリッドの色
		/// </summary>
		public Color gridColor;

		/// <summary>
		/// グリッドを表示するかどうか
		/// </summary>
		public bool gridVisible;

		/// <summary>
		/// 座標軸の上限をデータの上限から取るかどうか
		/// </summary>
		public bool useDataMaxForRange;

		/// <summary>
		/// 座標軸の下限をデータの上下限から取るかどうか
		/// </summary>
		public bool useDataMinForRange;

		/// <summary>
		/// 座標軸上限値先データから取る場合のマージン。データ最大値／1＋marginHighを上限とする
		/// </summary>
		public float marginHigh;

		/// <summary>
		/// 座標軸下限値をデータから取る場合のマージン。データ最小値からmarginLow／(1＋marginLow)を下限とする
		/// </summary>
		public float marginLow;

		/// <summary>
		/// 見出しのフォント設定
		/// </summary>
		public FontSetting captionFont;

		/// <summary>
		/// 目盛りのフォント設定
		/// </summary>
		public FontSetting scaleFont;

		/// <summary>
		/// データの表示フォーマット。"e"},"e2"},"e2"}f2"では指数表示になりません。
		/// </summary>
		public string format;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="useDefaultCaption">デフォルトの表示を使用するかどうか</param>
		/// <param name="plotWidth">目盛り線の太さ</param>
		/// <param name="plotColor">目盛り線の色</param>
		/// <param name="gridWidth">グリッドの太さ</param>
		/// <param name="gridColor">グリッドの色</param>
		/// <param name="gridVisible">グリッドを表示するかどうか</param>
		/// <param name="useDataMaxForRange">座標軸の上限をデータの上限から取るかどうか</param>
		/// <param name="useDataMinForRange">座標軸の下限をデータの下限から取るかどうか</param>
		/// <param name="marginHigh"> 座標軸上限値先データから取る場合のマージン。データ最大値／1＋marginHighを上限とする</param>
		/// <param name="marginLow">座標軸下限値をデータから取る場合のマージン。データ最小値からmarginLow／(1＋marginLow)を下限とする</param>
		/// <param name="captionFont">見出しのフォント設定</param>
		/// <param name="scaleFont">目盛りのフォント設定</param>
		/// <param name="format">データの表示フォーマット</param>
		public AxisSetting(bool useDefaultCaption,
			int plotWidth, Color plotColor,
			int gridWidth, Color gridColor, bool gridVisible,
			bool useDataMaxForRange,bool useDataMinForRange,
			float marginHigh,float marginLow,
			FontSetting captionFont,FontSetting scaleFont,string format)
		{
			// A struct constructor must assign every field before it returns, so each of the
			// thirteen fields has a line here, and any new field needs one too. Order does not
			// matter, since no assignment reads another field.
			this.useDefaultCaption = useDefaultCaption;
			this.plotWidth = plotWidth;
			this.plotColor = plotColor;
			this.gridWidth = gridWidth;
			this.gridColor = gridColor;
			this.gridVisible = gridVisible;
			this.captionFont = captionFont;
			this.scaleFont = scaleFont;
			// Both margins are stored as given, with no range check, so zero or negative values
			// pass through unchanged.
			this.marginLow = marginLow;
			this.marginHigh = marginHigh;
			this.useDataMaxForRange = useDataMaxForRange;
			this.useDataMinForRange = useDataMinForRange;
			// A null or empty format is kept as is; nothing here substitutes a default.
			this.format = format;
		}
	}
}
