/*
 * Moves a data cursor along one series toward a pointer position while a drag is active. dragStart
 * must come first: it records the cursor, the series and the step size. moveTo does nothing before
 * dragStart or after dragEnd, because the cursor field is null then.
 */
using System;
using System.Drawing;

namespace GraphLib
{
    #region カーソルのドラッグ

    /// <summary>
    /// データカーソルのドラッグクラス
    /// </summary>
    class DataCursorDragger
    {
        private DataCursor dataCursor;	// ドラッグしているデータカーソル
        private int series;				// ドラッグしているデータカーソルの系列
        private int delta;				// キー移動の際の移動点数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataCursorDragger()
        {
            this.dataCursor = null;
        }

        /// <summary>
        /// 移動をスタートする
        /// </summary>
		/// <param name="dataCursor">移動するデータカーソル</param>
		/// <param name="series">移動するデータカーソルの系列</param>
		public void dragStart(DataCursor dataCursor, int series)
        {
            this.dataCursor = dataCursor;
            this.series = series;
			// The step is one fiftieth of the cursor's point count, with a minimum of 1. For
			// example, 1000 points give steps of 20, and 30 points give 30 / 50 = 0, which is
			// raised to 1.
			this.delta = Math.Max(1, dataCursor.Count / 50);
        }

        /// <summary>
        /// 物理座標を指定地点へ移動する
        /// </summary>
		/// <param name="location">移動する地点</param>
		public void moveTo(PointF location)
        {
			if (dataCursor != null) {
				// いずれの地点が一番近いか調べる
				float currentDistance = Utility.distance(location, dataCursor.getCurrentPoint(series));
				float succDistance = Utility.distance(location, dataCursor.getNextPoint(series, this.delta));
				float prevDistance = Utility.distance(location, dataCursor.getPrevPoint(series, this.delta));
				
				// This is a hill climb. The cursor steps by delta toward whichever neighbour is
				// closer to the pointer than the current point. The loop stops as soon as the
				// current point is nearest. A tie with the current point stops the loop, and a tie
				// between the two neighbours favours the previous one.
				do {
					float nearest = Math.Min(currentDistance, Math.Min(succDistance, prevDistance));
					if (nearest == currentDistance) {
						// 現位置	
						break;
					} else if (nearest == prevDistance) {
						// 1つ前
						dataCursor.prev(delta);
						// After a step back, the old current point becomes the next neighbour. So
						// each step measures only one new distance.
						succDistance = currentDistance;
						currentDistance = prevDistance;
						prevDistance = Utility.distance(location, dataCursor.getPrevPoint(series, this.delta));
					} else {
						// 1つ後
						dataCursor.next(delta);
						prevDistance = currentDistance;
						currentDistance = succDistance;
						succDistance = Utility.distance(location, dataCursor.getNextPoint(series, this.delta));
					} 
				} while (true);
			}
        }
        
        /// <summary>
        /// 移動を終了する
        /// </summary>
        public void dragEnd()
        {
            this.dataCursor = null;
        }
    }
    #endregion
}
