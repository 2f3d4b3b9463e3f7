using System.Drawing;

namespace GraphLib
{
    /// <summary>
    /// Coordinates are read-only here; callers pass the graph's Graphics and plotting rectangle to
    /// draw on every call.
    /// </summary>
    public interface Cursor
    {
        /// <summary>
        /// カーソルを表示させるメソッド
        ///  X:X軸
        ///  Y1:実線で表示させるY軸
        ///  Y2:破線で表示させるY軸
        /// </summary>
        /// <param name="g">グラフのGraphics</param>
        /// <param name="rect">グラフを表示しているRectangleF</param>
        void draw(Graphics g, RectangleF rect);

        /// <summary>
        /// X軸の値
        /// </summary>
        float X
        {
            get;
        }

        /// <summary>
        /// 実線で表示させるY軸の値
        /// </summary>
        float Y1
        {
            get;
        }

        /// <summary>
        /// 破線で表示させるY軸の値
        /// </summary>
        float Y2
        {
            get;
        }
    }
}
