/*
 * Groups one horizontal axis and up to two vertical axes into a set that a graph uses together.
 * Each subclass fixes the data type and scale of every axis for one kind of plot, and supplies a
 * display name and a comma-separated header. The constructor keeps the three axes in named fields.
 * It also builds two ordered lists: one of all non-null axes with the horizontal first, and one of
 * only the vertical axes. Equals, isAcceptable and the Data setter walk the first list. Null
 * arguments are left out of the lists but stay null in the fields, so readers of Horizontal,
 * Vertical1 or Vertical2 must check for null.
 */
using System;
using System.Collections.Generic;

namespace GraphLib
{
	/// <summary>
	/// 複数の軸を管理するクラス
	/// </summary>
	public class AxisSet {
		/// <summary>
		/// The non-null axes in the order horizontal, first vertical, second vertical. It is built
		/// once in the constructor and the Axes getter hands out the same list object, so a caller
		/// that changes it also changes what Equals, isAcceptable and Data use.
		/// </summary>
		protected List<Axis> axes;
		/// <summary>
		/// The non-null vertical axes, first before second. It holds a single axis for the
		/// subclasses that pass null as the second vertical axis.
		/// </summary>
		protected List<Axis> verticalAxes;
		
		/// <summary>
		/// 軸集合を取得する
		/// </summary>
		public List<Axis> Axes {
			get { return axes; }
		}
		/// <summary>
		/// 縦軸集合を取得する
		/// </summary>
		public List<Axis> VerticalAxes {
			get { return verticalAxes; }
		}
		
		protected Axis horizontal;
		/// <summary>
		/// 横軸を取得する
		/// </summary>
		public Axis Horizontal {
			get { return horizontal; }
		}
		
		protected Axis vertical1;
		/// <summary>
		/// 第１縦軸を取得する
		/// </summary>
		public Axis Vertical1 {
			get { return vertical1; }
		}
		
		protected Axis vertical2;
		/// <summary>
		/// 第２縦軸を取得する
		/// </summary>
		public Axis Vertical2 {
			get { return vertical2; }
		}

		public AxisSet(Axis horizontal, Axis vertical1, Axis vertical2) {
			this.horizontal = horizontal;
			this.vertical1 = vertical1;
			this.vertical2 = vertical2;
			axes = new List<Axis>();
			verticalAxes = new List<Axis>();
			if (horizontal != null) {
				axes.Add(horizontal);
			}
			if (vertical1 != null) {
				axes.Add(vertical1);
				verticalAxes.Add(vertical1);
			}
			if (vertical2 != null) {
				axes.Add(vertical2);
				verticalAxes.Add(vertical2);
			}
		}
		
		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public virtual string headerString {
			// The base value is empty. Each plot subclass below returns its own axis letters
			// joined by commas, one letter group per axis it passes to the constructor.
			get { return ""; }
		}
		
		/// <summary>
		/// グラフの名称を取得する
		/// </summary>
		/// <returns>グラフの名称</returns>
		public override string ToString() {
			// This returns the default type name. The plot subclasses replace it with a readable
			// diagram name.
			return base.ToString();
		}
		
		/// <summary>
		/// 等号比較を行う
		/// </summary>
		/// <param name="obj">比較対象オブジェクト</param>
		/// <returns>含まれる軸が全て等しいかどうか</returns>
		public override bool Equals(object obj) {
			// Equality compares the compacted axes lists position by position with Axis.Equals, so
			// both order and count matter. An object of another type, or a set with a different
			// number of non-null axes, is unequal.
			if (obj is AxisSet) {
				AxisSet set = (AxisSet)obj;
				if (axes.Count == set.axes.Count) {
					for (int i = 0; i < axes.Count; i++) {
						if (axes[i].Equals(set.axes[i]) == false) {
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// ハッシュコード
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode() {
			// This adds the three field hash codes and counts a null field as 0. Addition ignores
			// order, so sets that hold the same axes in different roles get the same hash.
			return (horizontal != null ? horizontal.GetHashCode() : 0) + 
				(vertical1 != null ? vertical1.GetHashCode() : 0) + (vertical2 != null ? vertical2.GetHashCode() : 0);
		}
		
		/// <summary>
		/// A measurement is accepted only if every non-null axis accepts it. A set with no axes
		/// accepts everything.
		/// </summary>
		public bool isAcceptable(MeasuredData measuredData) {
			foreach (Axis axis in this.axes) {
				if(!axis.isAcceptable(measuredData)) return false;
			}
			return true;
		}
		
		/// <summary>
		/// This is write-only. It hands the same array to every non-null axis, so all axes of the
		/// set work on one data set.
		/// </summary>
		public MeasuredData[] Data {
			set {
				foreach (Axis axis in axes) {
					axis.Data = value;
				}
			}
		}
	}

	
	/// <summary>
	/// 軸集合（ボード線図：周波数・ゲイン・位相）
	/// </summary>
	public class AxisSetFGP : AxisSet {
		/// <summary>
		/// A log-scaled frequency axis runs horizontally, with linear gain on the first vertical
		/// axis and linear phase on the second.
		/// </summary>
		public AxisSetFGP() : base(
			new Axis(new DataTypeFrequency(), new ScaleLog()),
			new Axis(new DataTypeGain(), new ScaleLinear()),
			new Axis(new DataTypePhase(), new ScaleLinear()) ) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Bode diagram (FGP)";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "F,G,P"; }
		}
	}

	
	/// <summary>
	/// 軸集合（ボード線図：周波数・ゲイン[dB]・位相）
	/// </summary>
	public class AxisSetFGdBP : AxisSet {
		/// <summary>
		/// This matches the FGP set except that gain uses a decibel scale.
		/// </summary>
		public AxisSetFGdBP() : base(
            new Axis(new DataTypeFrequency(), new ScaleLog()),
            new Axis(new DataTypeGain(), new ScaleDecibel()),
            new Axis(new DataTypePhase(), new ScaleLinear()) ) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Bode diagram (FGdBP)";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "F,GdB,P"; }
		}
	}

	
	/// <summary>
	/// 軸集合（ボード線図：周波数・実部・虚部）
	/// </summary>
	public class AxisSetFAB : AxisSet {
		public AxisSetFAB() : base(
            new Axis(new DataTypeFrequency(), new ScaleLog()),
            new Axis(new DataTypeGainRealPart(), new ScaleLinear()),
            new Axis(new DataTypeGainImaginaryPart(), new ScaleLinear()) ) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Bode diagram (FAB)";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "F,A,B"; }
		}
	}
	
	
	/// <summary>
	/// 軸集合（ニコルス線図）
	/// </summary>
	public class AxisSetPGdB : AxisSet {
		/// <summary>
		/// The Nichols set passes null for the second vertical axis, so it plots decibel gain
		/// against phase on one vertical axis only.
		/// </summary>
		public AxisSetPGdB() : base(
			new Axis(new DataTypePhase(), new ScaleLinear()),
			new Axis(new DataTypeGain(), new ScaleDecibel()),
			null) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Nichols Chart";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "P,Gdb"; }
		}
	}
	
	
	/// <summary>
	/// 軸集合（ナイキスト線図）
	/// </summary>
	public class AxisSetAB : AxisSet {
		/// <summary>
		/// The real part goes on the horizontal axis and the imaginary part on the single vertical
		/// axis, both linear.
		/// </summary>
		public AxisSetAB() : base(
			new Axis(new DataTypeGainRealPart(), new ScaleLinear()),
			new Axis(new DataTypeGainImaginaryPart(), new ScaleLinear()),
			null) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Nyquist diagram";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "A,B"; }
		}
	}
	
	
	/// <summary>
	/// 軸集合（コール・コールプロット）
	/// </summary>
	public class AxisSetAminusB : AxisSet {
		/// <summary>
		/// This matches the Nyquist set except that the vertical axis uses the negated imaginary
		/// part.
		/// </summary>
		public AxisSetAminusB() : base(
			new Axis(new DataTypeGainRealPart(), new ScaleLinear()),
			new Axis(new DataTypeGainImaginaryPartNegative(), new ScaleLinear()),
			null) {
		}
		
		/// <summary>
		/// その軸集合の名称を取得する
		/// </summary>
		/// <returns>軸集合の名称</returns>
		public override string ToString() {
			return "Cole-Cole plot";
		}

		/// <summary>
		/// グラフ1列目のヘッダ文字列を取得する
		/// </summary>
		public override string headerString {
			get { return "A,-B"; }
		}
	}
}
