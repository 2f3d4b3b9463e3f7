/*
 * Supplies the unit-specific forms the library asks for. These are graph setting forms, either for
 * one data set or for several with an existing setting and axes, and the connection form bound to
 * a DeviceFactory. Each call creates a new form.
 */
using System.Windows.Forms;
using GraphLib;

namespace Graph
{
	/// <summary>
	/// Unit5097用の設定画面を生成するファクトリー
	/// </summary>
	public class SettingFormFactory1 : SettingFormFactory
	{
		public GraphSettingFormInterface createGraphSettingForm(MeasuredData data)
		{
			return new GraphSettingForm1(data);
		}

		public GraphSettingFormInterface createGraphSettingForm(MeasuredData[] data, GraphSetting setting, AxisSet axisSet)
		{
			return new GraphSettingForm1(data, setting, axisSet);
		}

		public Form createConnectionSettingForm(DeviceFactory deviceFactory)
		{
			return new ConnectionSettingForm1(deviceFactory);
		}
	}
}
