/*
 * Drives graph windows as a user would: mouse events are raised by calling Control's protected
 * handlers through reflection, key presses by handing a WM_KEYDOWN message to PreProcessMessage,
 * and modal windows are closed by Fixtures.Dismissing. Each test builds its window from the
 * Display Setting dialog's defaults, over decades() or over data that cannot be plotted, and
 * checks what the status bar, the dialogs or the format example show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class GraphWindowTests
	{
		/// <summary>
		/// Ten points one decade apart, 10^0 to 10^9 Hz, gain 1 and phase falling one degree a
		/// decade.
		/// </summary>
		private static MeasuredData decades()
		{
			double[][] points = new double[10][];
			for (int i = 0; i < points.Length; i++) points[i] = new double[] { System.Math.Pow(10, i), 1, -i };
			return Fixtures.Open(Fixtures.WriteDat(false, points));
		}

		private static void mouse(Control panel, string handler, PointF location)
		{
			// The handlers are protected, so reflection is the way in; the event carries the left
			// button, one click and the point's coordinates cut to whole pixels.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)location.X, (int)location.Y, 0) });
		}

		[Fact]
		public void DraggingTheDataCursorTakesItToTheNearestPointAndTheStatusBarShowsIt()
		{
			GraphForm graph = Fixtures.Graph(decades());
			graph.CursorMode = CursorMode.Data;
			graph.Show();
			Application.DoEvents();
			Control panel = Fixtures.Find<Control>(graph, "innerPanel");
			// Screen positions of the first data set's points, used as mouse targets.
			PointF[] points = graph.ActiveData.TransformedPoints(0);

			mouse(panel, "OnMouseDown", points[0]);
			// 3 px past point 4 is still nearest point 4, at 10^4 Hz, which the status bar shows
			// as "10kHz".
			mouse(panel, "OnMouseMove", new PointF(points[4].X + 3, points[4].Y));
			mouse(panel, "OnMouseUp", points[4]);
			panel.Refresh();

			Assert.Equal("10kHz", Fixtures.Find<StatusStrip>(graph, "statusStrip").Items[0].Text);
			graph.Close();
			graph.Dispose();
		}

		private static bool key(GraphForm graph, Keys key)
		{
			Message message = Message.Create(graph.Handle, 0x0100, (IntPtr)key, IntPtr.Zero); // WM_KEYDOWN
			// True means the form took the key.
			return graph.PreProcessMessage(ref message);
		}

		[Fact]
		public void KeysAndClicksLeaveAGraphWithoutPlotsAlone()
		{
			// no data can be plotted on a log scale of gain: the graph has no active data
			GraphForm graph = null;
			// Creating the graph shows a modal message about the data, which Dismissing closes.
			Fixtures.Dismissing(() => graph = Fixtures.Graph(Fixtures.Open(Fixtures.WriteDat(false,
				new double[][] { new double[] { 10, -1, 0 } }))));
			graph.Show();
			Assert.Null(graph.ActiveData);
			// With no active data the key is still taken and nothing throws.
			Assert.True(key(graph, Keys.Right));
			graph.Dispose();

			// a format that cannot be drawn: the graph drops its plots when its drawing fails
			using (GraphSettingForm1 setting = new GraphSettingForm1(new MeasuredData[] { decades() }))
			{
				Fixtures.Find<TextBox>(setting, "formatText").Text = "X";
				graph = new GraphForm(setting.Data, setting.GraphSetting, setting.AxisSet, CursorMode.None);
			}
			graph.Show();
			Control panel = Fixtures.Find<Control>(graph, "innerPanel");
			// The refresh must bring up at least one message as the drawing fails.
			Assert.NotEmpty(Fixtures.Dismissing(panel.Refresh));
			mouse(panel, "OnMouseClick", new PointF(10, 10));
			Assert.True(key(graph, Keys.Tab));
			graph.Dispose();
		}

		[Fact]
		public void GraphShowOpensTheSettingsOfTheActiveGraphAndReleasesThem()
		{
			Fixtures.Start();
			using (ParentForm1 form = new ParentForm1())
			{
				form.Show();
				GraphForm graph = Fixtures.Graph(decades());
				graph.MdiParent = form;
				graph.Show();
				Application.DoEvents();
				// The first item of the third top-level menu.
				List<Form> dialogs = Fixtures.Dismissing(form.Menu.MenuItems[2].MenuItems[0].PerformClick);
				Assert.IsType<GraphSettingForm1>(Assert.Single(dialogs));
				// Closing a form shown with ShowDialog does not dispose it, so this shows that the
				// menu's handler disposes the dialog.
				Assert.True(dialogs[0].IsDisposed);
				form.Close();
			}
		}

		[Fact]
		public void TheFormatExampleSaysWhenTheFormatCannotBeUsed()
		{
			using (GraphSettingForm1 setting = new GraphSettingForm1(new MeasuredData[] { decades() }))
			{
				TextBox format = Fixtures.Find<TextBox>(setting, "formatText");
				Label example = Fixtures.Find<Label>(setting, "formatExampleLabel");
				format.Text = "X";
				Assert.DoesNotContain("123", example.Text);
				format.Text = "0.0";
				// The one-decimal format shows the example value rounded to 123.5.
				Assert.Equal("123.5", example.Text);
			}
		}
	}
}
