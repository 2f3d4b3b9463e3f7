/*
 * Two graph cursors built on Cursor. HairLineCursor keeps a position as fractions of the plot
 * rectangle and draws crossing lines through it. DataCursor steps an index through a DataPlot's
 * points and marks that point on each of up to two series. Both report X, Y1 and Y2 as fractions
 * of the rectangle, so callers can read either kind the same way. DataCursor learns its rectangle
 * only in draw, so its X, Y1 and Y2 make sense only after a draw.
 */
using System.Drawing;

namespace GraphLib {
    /// <summary>
    /// Hair cursor class
    /// <para lang="ja">ヘアラインカーソルクラス</para>
    /// </summary>
    public class HairLineCursor : Cursor {
        /// <summary>
        /// Position as fractions of the plot rectangle, where 0 is left or top and 1 is right or
        /// bottom; NaN in either coordinate hides the cursor.
        /// </summary>
        private PointF point;

        public HairLineCursor() {
            this.point = new PointF(float.NaN, float.NaN);
        }

        public void draw(Graphics g, RectangleF rect) {
            if(!float.IsNaN(point.X) && !float.IsNaN(point.Y)) {
                // Maps the fraction into the rectangle: with rect.X 10, width 200 and X 0.25, the
                // vertical line lands at 10 + 200 * 0.25 = 60.
                PointF point = new PointF(rect.X + rect.Width * this.point.X, rect.Y + rect.Height * this.point.Y);

                using(Pen pen = new Pen(Color.Black, Utility.pixelToMillimeter(g, 1))) {
                    g.DrawLine(pen, point.X, rect.Top, point.X, rect.Bottom);
                    g.DrawLine(pen, rect.Left, point.Y, rect.Right, point.Y);
                }
            }
        }

        public PointF Position {
            get { return this.point; }
            set { this.point = value; }
        }

        public float X {
            get { return this.point.X; }
        }

        public float Y1 {
            get { return this.point.Y; }
        }

        /// <summary>
        /// There is only one horizontal line, so Y2 reports the same fraction as Y1.
        /// </summary>
        public float Y2 {
            get { return this.point.Y; }
        }
    }

    public class DataCursor : Cursor {
        private DataPlot dataPlot;
        private int index;
        /// <summary>
        /// Number of points, taken once at construction; data added later is not seen by next or
        /// prev.
        /// </summary>
        private int count;
        /// <summary>
        /// Plot rectangle saved by the last draw, which X, Y1 and Y2 use to turn pixels back into
        /// fractions.
        /// </summary>
        private RectangleF rect;

        private FontSetting fontSetting;

        public DataCursor(DataPlot dataPlot, FontSetting fontSetting) {
            this.dataPlot = dataPlot;
            this.fontSetting = fontSetting;

            if(dataPlot != null) {
                this.count = dataPlot.MeasuredData.Content.Count;
            } else {
                this.count = 0;
            }

            this.index = 0;
        }

        public void draw(Graphics g, RectangleF rect) {
            if(dataPlot != null) {
                this.rect = rect;

                // Series 0 and 1; a series whose TransformedPoints is null is skipped.
                for(int i = 0; i < 2; i++) {
                    PointF[] points = this.dataPlot.TransformedPoints(i);

                    if(points != null) {
                        PointF drawnPoint = points[index];
                        g.FillEllipse(Brushes.Black, drawnPoint.X - 3, drawnPoint.Y - 3, 6, 6);

                        // Only the first series gets the frequency label, drawn 10 units right of
                        // and below the dot.
                        if(i == 0) {
                            using(Brush brush = new SolidBrush(fontSetting.Color)) {
                                string text = Utility.formatValueWithPrefix("0.#####", this.dataPlot.MeasuredData.Content[index].Frequency) + "Hz";
                                g.DrawString(text, fontSetting.Font, brush, drawnPoint.X + 10, drawnPoint.Y + 10);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moving past the end restarts at 0 and drops the overshoot: with count 10, index 8 and
        /// delta 5, the index becomes 0, not 3.
        /// </summary>
        public void next(int delta) {
            this.index += delta;
            if(this.index >= this.count) {
                this.index = 0;
            }
        }

        /// <summary>
        /// Moving before the start jumps to the last index: with count 10, index 2 and delta 5, the
        /// index becomes 9.
        /// </summary>
        public void prev(int delta) {
            this.index -= delta;
            if(index < 0) {
                this.index = this.count - 1;
            }
        }

        public PointF getCurrentPoint(int series) {
            // The coordinates go through Point, so they are cut to whole numbers before they widen
            // back to PointF.
            return new Point((int)this.dataPlot.TransformedPoints(series)[this.index].X, (int)this.dataPlot.TransformedPoints(series)[this.index].Y);
        }

        /// <summary>
        /// Previews the index that next would reach, with the same wrap, and does not move the
        /// cursor.
        /// </summary>
        public PointF getNextPoint(int series, int delta) {
            int nextIndex = this.index + delta;
            if(nextIndex >= this.count) nextIndex = 0;
            return new Point((int)this.dataPlot.TransformedPoints(series)[nextIndex].X, (int)this.dataPlot.TransformedPoints(series)[nextIndex].Y);
        }

        public PointF getPrevPoint(int series, int delta) {
            int prevIndex = this.index - delta;
            if(prevIndex < 0) prevIndex = this.count - 1;
            return new Point((int)this.dataPlot.TransformedPoints(series)[prevIndex].X, (int)this.dataPlot.TransformedPoints(series)[prevIndex].Y);
        }

        public float X {
            // Reverses the mapping in draw: a point at x 60 in a rectangle starting at 10 with
            // width 200 gives 0.25. Before any draw the rectangle is empty, and the float division
            // yields NaN or infinity.
            get { return (this.dataPlot.TransformedPoints(0)[this.index].X - rect.X) / rect.Width; }
        }

        public float Y1 {
            get { return (this.dataPlot.TransformedPoints(0)[this.index].Y - rect.Y) / rect.Height; }
        }

        public float Y2 {
            // NaN when the axis set has no second vertical axis, so callers can tell that the
            // second series is absent.
            get { return this.dataPlot.AxisSet.Vertical2 != null ? (this.dataPlot.TransformedPoints(1)[this.index].Y - rect.Y) / rect.Height : float.NaN; }
        }

        public int Count {
            get { return this.count; }
        }
    }
}
