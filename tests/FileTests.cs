/*
 * Reads .dat files written by Fixtures.WriteDat through the program's own data factory and checks
 * the values shown, then checks refusals: a file not in the format, an OK button with no graph to
 * choose, and data a log axis cannot show. One test draws a graph into a bitmap and counts its
 * coloured pixels to see both plots.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class FileTests
	{
		[Fact]
		public void RawDataAreShownThroughCh1ByCh2AndOperatedDataAsTheyAre()
		{
			string path = Fixtures.WriteDat(true, new double[][] {
				new double[] { 100, 4, -30, 2 }, new double[] { 10, 1, -10, 4 } }, "LOWPASS");
			MeasuredData raw = Fixtures.Open(path);
			// Opening with FileShare.None throws if the reader left its handle open.
			File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
			Assert.True(raw.Content.IsRawData);
			Assert.Equal(2, raw.Content.Count);
			Assert.Equal(10, raw.Content[0].Frequency);
			// Gain is CH1 voltage over CH2 voltage: 1 / 4 for the 10 Hz point and 4 / 2 for the
			// 100 Hz one.
			Assert.Equal(0.25, raw.Content[0].Gain, 6);
			Assert.Equal(-10, raw.Content[0].Phase, 6);
			Assert.Equal(2, raw.Content[1].Gain, 6);
			Assert.Equal("raw.dat", Path.GetFileName(raw.Filename));
			Assert.Equal("LOWPASS", raw.Parameter.DataTitle);
			// The header's date and time fields come back formatted this way.
			Assert.Equal("2026.12.10 9:05", raw.Parameter.getDataTime());

			// 64 characters fill the whole comment field, leaving no terminating zero byte.
			string full = new string('C', 64);
			MeasuredData operated = Fixtures.Open(Fixtures.WriteDat(false, new double[][] {
				new double[] { 10, 3, 45 }, new double[] { 20, 2, 90 } }, full));
			Assert.Equal(full, operated.Parameter.DataTitle);
			Assert.False(operated.Content.IsRawData);
			Assert.Equal(2, operated.Content[1].Gain, 6);
			Assert.Equal(90, operated.Content[1].Phase, 6);
		}

		[Fact]
		public void AFileNotInTheFormatIsRefused()
		{
			string path = Path.Combine(Fixtures.TempFolder(), "text.dat");
			File.WriteAllText(path, "not a measurement");
			Assert.ThrowsAny<Exception>(() => Fixtures.Open(path));
			// A failed read must release the file as well.
			File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
		}

		[Fact]
		public void TargetSelectOffersOkOnlyForASelectedGraph()
		{
			using (TargetSelectForm select = new TargetSelectForm(new Form[0]))
			{
				Assert.Null(select.Target);
				Assert.False(Fixtures.Find<Button>(select, "okButton").Enabled);
			}
		}

		[Fact]
		public void TheGraphPlotsItsData()
		{
			GraphForm graph = Fixtures.Graph(Fixtures.Open(Fixtures.WriteDat(false, new double[][] {
				new double[] { 10, 1, 0 }, new double[] { 100, 0.5, -45 }, new double[] { 1000, 0.1, -80 } })));
			graph.getBitmap().Dispose(); // the first drawing sizes the panel, as the first paint does
			using (Bitmap bitmap = graph.getBitmap())
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				RectangleF area = graph.draw(g, null, false);
				int red = 0, blue = 0;
				// The 3-pixel inset keeps the frame and axis lines out of the count; red pixels
				// come from the gain plot and blue ones from the phase plot.
				for (int x = (int)area.Left + 3; x < area.Right - 3; x++)
				{
					for (int y = (int)area.Top + 3; y < area.Bottom - 3; y++)
					{
						Color c = bitmap.GetPixel(x, y);
						if (c.R > 200 && c.G < 80 && c.B < 80) red++;
						if (c.B > 200 && c.R < 80 && c.G < 80) blue++;
					}
				}
				Assert.True(red > 50, "gain plot");
				Assert.True(blue > 50, "phase plot");
			}
			graph.Dispose();

			// an axis set may leave out its first vertical axis
			AxisSet axes = graph.AxisSet;
			// Drawing must not throw when the first vertical axis is null.
			graph = new GraphForm(graph.MeasuredData, graph.GraphSetting, new AxisSet(axes.Horizontal, null, axes.Vertical2), CursorMode.None);
			graph.getBitmap().Dispose();
			graph.Dispose();
		}

		[Fact]
		public void DataALogAxisCannotShowAreLeftOut()
		{
			// Gain -1 cannot sit on a log scale, whose values must be above zero.
			MeasuredData negative = Fixtures.Open(Fixtures.WriteDat(false, new double[][] {
				new double[] { 10, -1, 0 }, new double[] { 20, 1, 0 } }));
			AxisSet axes = new AxisSetFGdBP();
			Assert.False(axes.isAcceptable(negative));
			// DataPlot refuses the same data with DataPlotException.
			Assert.Throws<DataPlotException>(() => new DataPlot(negative, axes));
		}
	}
}
