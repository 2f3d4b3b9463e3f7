/*
 * Exercises the device path end to end: a store written by Fixtures.WriteStore is found through
 * FRA5097_STANDIN, opened by the DeviceFactory from the start table and read into MeasuredData.
 * The other tests check opening over GPIB, a controller over a device whose every transfer fails,
 * and the connection dialog saving device.ini. Tests change the environment variable and the
 * current directory, which is why Fixtures turns off parallel runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class DeviceTests
	{
		[Fact]
		public void CurrentMemoryIsReadInBlocksThroughTheDeviceFactory()
		{
			string store = Fixtures.WriteStore(180);
			// The comma in the new name also separates the fields of the condition reply and of
			// the load command; in ordinal order "F,0" still sorts before "F1", so it is the
			// measurement put in memory 1.
			File.Move(Path.Combine(store, "mass", "F0"), Path.Combine(store, "mass", "F,0"));
			Hashtable table = Fixtures.Start();
			MeasuredDataFactory factory = (MeasuredDataFactory)table["dataFactory"];
			// Executer runs each progressive command at once, with no status bar around it.
			factory.Executer = new Executer();

			MeasuredData data = factory.fromDevice(((DeviceFactory)table["deviceFactory"]).open(), 0);

			Assert.Equal(180, data.Content.Count);
			Assert.Equal(10, data.Content[0].Frequency);
			// Row 179 holds CH1 theta -17.9, CH1 r 0.5 * 180 = 90 and CH2 r 0.5; its gain of 180
			// is 90 / 0.5.
			Assert.Equal(179 * 0.1, -data.Content[179].Phase, 9);
			Assert.Equal(180, data.Content[179].Gain, 9);
			Assert.Equal("F,0", data.Parameter.DataTitle);
			// 10 + 179, the highest frequency in the store.
			Assert.Equal(189, data.Parameter.SweepMaxFrequency);
			Assert.Equal("", data.Filename);
		}

		[Fact]
		public void GpibReachesTheSameInstrumentAndAMissingOneIsRefused()
		{
			Fixtures.WriteStore(3);
			DeviceFactory factory = (DeviceFactory)Fixtures.Start()["deviceFactory"];
			// USB off with address 5 gives a GPIBDevice, which reaches the same instrument store.
			factory.Setting = new DeviceSetting("", 5, false);
			using (DeviceInterface device = factory.open())
			{
				Assert.IsType<GPIBDevice>(device);
				Assert.Equal("3", device.ReadString("?data read size 1\n").Trim());
				// a query the instrument does not answer times out
				Assert.ThrowsAny<Exception>(() => device.ReadString("?unknown\n"));
				Assert.ThrowsAny<Exception>(() => device.ReadBinary("?unknown\n"));
			}
			// Without the variable no instrument can be found, so opening must throw.
			Environment.SetEnvironmentVariable("FRA5097_STANDIN", null);
			Assert.ThrowsAny<Exception>(() => factory.open());
		}

		[Fact]
		public void AControllerWhoseFirstCommandFailsLeavesTheInstrumentUnlocked()
		{
			FRA5097 fra5097 = new FRA5097(new UnpluggedDevice());
			// The second call must fail the same way, not on a lock the first failed call left
			// behind.
			Assert.Throws<IOException>(() => fra5097.getController());
			Assert.Throws<IOException>(() => fra5097.getController());
		}

		/// <summary>
		/// An instrument whose cable has been pulled: every transfer fails.
		/// </summary>
		class UnpluggedDevice : DeviceInterface
		{
			public string ReadString(string str) { throw new IOException(); }
			public MemoryStream ReadBinary(string str) { throw new IOException(); }
			public void SendString(string str) { throw new IOException(); }
			public void Close() { }
			public void Clear() { }
			public void Dispose() { }
		}

		[Fact]
		public void ConnectionDialogOkSavesTheSettingToDeviceIni()
		{
			DeviceFactory factory = (DeviceFactory)Fixtures.Start()["deviceFactory"];
			// The dialog writes device.ini into the current directory, here a fresh empty folder.
			Environment.CurrentDirectory = Fixtures.TempFolder();
			using (Form dialog = new SettingFormFactory1().createConnectionSettingForm(factory))
			{
				dialog.Show();
				Fixtures.Find<RadioButton>(dialog, "gpibButton").Checked = true;
				Fixtures.Find<NumericUpDown>(dialog, "gpibAddress").Value = 5;
				Fixtures.Find<Button>(dialog, "okButton").PerformClick();
			}
			DeviceSetting saved = DeviceSetting.fromFile("device.ini");
			Assert.False(saved.useUSB);
			Assert.Equal(5, saved.gpibAddress);
			Assert.Equal(5, factory.Setting.gpibAddress);
		}
	}
}
