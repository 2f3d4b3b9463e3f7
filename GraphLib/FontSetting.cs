/*
 * Holds the font and colour used for graph text, such as the DataCursor frequency label; either
 * one can be replaced after construction.
 */
using System.Drawing;

namespace GraphLib {
    /// <summary>
    /// Font setting class
    /// <para lang="ja">グラフ用フォント設定クラス</para>
    /// </summary>
    public class FontSetting {
        private Font font;
        private Color color;

        public FontSetting(Font font, Color color) {
            this.font = font;
            this.color = color;
        }

        public Font Font {
            get { return this.font; }
            set { this.font = value; }
        }

        public Color Color {
            get { return this.color; }
            set { this.color = value; }
        }
    }
}
