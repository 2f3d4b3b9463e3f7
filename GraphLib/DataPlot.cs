/*
 * Turns measured data into polylines for up to two vertical axes and writes the data out as CSV.
 * The constructor computes normalized points once through makePoints. draw maps them to pixels in
 * the transformed arrays, and getNearestPoint searches those arrays, so hit-testing reflects the
 * last draw and sees (0,0) points before any drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace GraphLib
{
	/// <summary>
	/// Class DataPlot converts MeasuredData to points to draw
	/// </summary>
	public class DataPlot
	{
		private MeasuredData measuredData;
		private PointF[][] points;
		private PointF[][] transformed;
		private AxisSet axisSet;
		private string name;
		private int count;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="measuredData">MeasuredData object</param>
		/// <param name="axisSet">scale</param>
		public DataPlot(MeasuredData measuredData, AxisSet axisSet)
		{
			this.measuredData = measuredData;
			this.axisSet = axisSet;
			this.count = measuredData.Content.Count;

			points = new PointF[2][];
			transformed = new PointF[2][];

			// Throws DataPlotException when the axis set rejects the data or the data is empty, so
			// a constructed plot starts with at least one point.
			if (!(axisSet.isAcceptable(measuredData) && measuredData.Content.Count != 0)) { throw new DataPlotException(); }
			for (int i=0; i<axisSet.VerticalAxes.Count; i++) {
				points[i] = makePoints(axisSet.VerticalAxes[i]);
				if (points[i] != null) {
					transformed[i] = new PointF[count];
				}
			}

			// A plot from a file is named by the file name without its directory; an empty
			// Filename gives the label "(device)".
			if (measuredData.Filename != "") {
				FileInfo info = new FileInfo(measuredData.Filename);
				this.name = info.Name;
			} else {
				this.name = "(device)";
			}
		}

		public void draw(Graphics g, Pen pen, int index, RectangleF rect)
		{
			if (points[index] != null) {
				Matrix mtx = new Matrix();
				Axis vertical = (index == 0 ? axisSet.Vertical1 : axisSet.Vertical2);

				// mm is millimetres per pixel, so dividing the margins by it gives pixels; w and h
				// are the area left inside both margins.
				float mm = Utility.pixelToMillimeter(g, 1.0f);
				float dx = rect.X + axisSet.Horizontal.MarginLow / mm;
				float dy = rect.Y + vertical.MarginHigh / mm;
				float w = rect.Width - (axisSet.Horizontal.MarginLow + axisSet.Horizontal.MarginHigh) / mm;
				float h = rect.Height - (vertical.MarginLow + vertical.MarginHigh) / mm;

				// Scale is prepended after Translate, so points are scaled first, then shifted: x
				// = 0.5 with w = 200 and dx = 30 lands at 130.
				mtx.Translate(dx, dy);
				mtx.Scale(w, h);

				// Copying first keeps the normalized points intact, so repeated draws never
				// compound the transform.
				points[index].CopyTo(transformed[index], 0);
				mtx.TransformPoints(transformed[index]);
				mtx.Dispose();

				// A single sample cannot form a line, so it is drawn as a dot one pen width
				// across, centred on the point.
				if (transformed[index].Length > 1) {
					g.DrawLines(pen, transformed[index]);
				} else {
					g.FillEllipse(pen.Brush, transformed[index][0].X - pen.Width / 2, transformed[index][0].Y - pen.Width / 2, pen.Width, pen.Width);
				}
			}
		}


		/// <summary>
		/// With both curves present the closer candidate wins and a tie goes to curve 1; with
		/// neither present the result is (NaN, NaN).
		/// </summary>
		public PointF getNearestPoint(PointF point)
		{
			if (points[0] != null && points[1] != null) {
				PointF p0 = getNearestPoint(point, 0);
				PointF p1 = getNearestPoint(point, 1);
				float d0 = Utility.distance(p0, point);
				float d1 = Utility.distance(p1, point);
				return d0 < d1 ? p0 : p1;
			} else if (points[0] == null && points[1] == null) {
				return new PointF(float.NaN, float.NaN);
			} else if (points[0] != null) {
				return getNearestPoint(point, 0);
			} else {
				return getNearestPoint(point, 1);
			}
		}


		public PointF getNearestPoint(PointF point, int index)
		{
			float distance = Single.MaxValue;
			PointF result = new PointF(float.NaN, float.NaN);
			foreach (PointF p in transformed[index]) {
				float d = Utility.distance(p, point);
				if (d < distance) {
					result = p;
					distance = d;
				}
			}
			return result;
		}


		public MeasuredData MeasuredData { get { return measuredData; } }
		public PointF[] TransformedPoints(int index) { return transformed[index]; }
		public string Name { get { return name; } }


		/// <summary>
		/// save the measured data to the stream
		/// </summary>
		/// <param name="stream">destination stream</param>
		public void writeToStream(Stream stream)
		{
			writeToStream(stream, axisSet);
		}


		/// <summary>
		/// Null reuses the plot's own axes and writes no header; other axes get their header line
		/// first. A frequency column leads each row unless an axis already shows Frequency. Closing
		/// the writer also closes the stream.
		/// </summary>
		public void writeToStream(Stream stream, AxisSet axes)
		{
			StreamWriter wr = new StreamWriter(stream);
			if (axes == null) {
				axes = axisSet;
			} else {
				wr.WriteLine(axes.headerString);
			}
			List<string> strings = new List<string>(3);
			bool useFreq = false;
			foreach (Axis axis in axes.Axes) {
				if (axis.DataType.Equals("Frequency")) {
					useFreq = true;
					break;
				}
			}
			foreach(Data data in measuredData.Content) {
				strings.Clear();
				if (!useFreq) strings.Add(Utility.toStringForCSV(data.Frequency));
				foreach(Axis axis in axes.Axes) {
					strings.Add(Utility.toStringForCSV(axis.getDisplayedValue(data)));
				}

				wr.WriteLine(string.Join(",", strings.ToArray()));
			}
			wr.Close();
		}


		public AxisSet AxisSet { get { return axisSet; } }
		public int Count { get { return count; } }


		/// <summary>
		/// convert MeasuredData to array of points
		/// </summary>
		public PointF[] makePoints(Axis axisVertical)
		{
			if (axisVertical == null) return null;

			PointF[] result = new PointF[measuredData.Content.Count];
			for (int k=0; k<result.Length; k++) {
				Data data = (Data)measuredData.Content[k];
				// Values are clamped to ±10000 so infinities stay bounded; y is 1 minus the scaled
				// value because screen y grows downward.
				float x = (float)Utility.limit(axisSet.Horizontal.scaleData(data), 10000.0, -10000.0);
				float y = (float)Utility.limit(1 - axisVertical.scaleData(data), 10000.0, -10000.0);
				result[k] = new PointF(x, y);
			}
			return result;
		}
	}

	public class DataPlotException : Exception
	{
		public DataPlotException() : base("Some of plots of data cannot be displayed in the current setting.") {}
	}
}
