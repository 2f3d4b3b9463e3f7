/*
 * Checks saving a graph window's active data to a stream, and driving the remote form against a
 * device opened from the started fixture table, where each button acts on the list row selected
 * just before it.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class SaveAndRemoteTests
	{
		[Fact]
		public void SaveWritesTheActiveDataAsDisplayed()
		{
			MeasuredData data = Fixtures.Open(Fixtures.WriteDat(false,
				new double[][] { new double[] { 10, 1, -30 }, new double[] { 100, 10, -60 } }));
			GraphForm graph = Fixtures.Graph(data);
			MemoryStream stream = new MemoryStream();
			graph.ActiveData.writeToStream(stream);
			string[] lines = Encoding.UTF8.GetString(stream.ToArray()).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			// The 100 Hz row's gain of 10 is written as 20, which matches 20·log10(10), so the
			// saved values follow what the graph shows rather than the raw file.
			Assert.Equal("1.00000000000e02,2.00000000000e01,-6.00000000000e01", lines[2]);
			Assert.Equal(4, lines.Length);
			graph.Dispose();
		}

		[Fact]
		public void RemoteFormShowsStatusAndLoadsAndDeletesFiles()
		{
			string store = Fixtures.WriteStore(4);
			Hashtable table = Fixtures.Start();
			DeviceFactory factory = (DeviceFactory)table["deviceFactory"];
			RemoteForm1 form = new RemoteForm1(new FRA5097(factory.open()), new Executer());
			form.Show();
			// Pumping the message queue lets the form's show-time work fill the controls before
			// they are read.
			Application.DoEvents();
			ListView files = Fixtures.Find<ListView>(form, "fileList");
			Assert.Equal("10 - 100000 Hz", Fixtures.Find<TextBox>(form, "sweepRangeText").Text);
			Assert.Equal(3, files.Items.Count);

			files.Items[1].Selected = true;
			Fixtures.Find<NumericUpDown>(form, "dataMemory").Value = 3;
			Fixtures.Find<Button>(form, "loadButton").PerformClick();
			files.Items[2].Selected = true;
			Fixtures.Find<Button>(form, "deleteButton").PerformClick();
			Assert.Equal(2, files.Items.Count);
			Assert.False(File.Exists(Path.Combine(store, "permanent", "P0")));

			Fixtures.Find<TextBox>(form, "commandText").Text = "?data current";
			Fixtures.Find<Button>(form, "sendButton").PerformClick();
			// The device reports memory 3 as current, which is the value set in dataMemory before
			// the load.
			Assert.Equal("3", Fixtures.Find<TextBox>(form, "responseText").Text);
			form.Close();
			form.Dispose();

			MeasuredDataFactory dataFactory = (MeasuredDataFactory)table["dataFactory"];
			dataFactory.Executer = new Executer();
			Assert.Equal("F1", dataFactory.fromDevice(factory.open(), 0).Parameter.DataTitle);
		}
	}
}
