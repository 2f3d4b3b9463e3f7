/*
 * Builds MeasuredData in one of two ways. From a file, it unpacks the header, parameter and
 * content entries of the table returned by a read command. From an instrument, it runs an FRA5097
 * command through the injected executer. Executer must be set before fromDevice is called.
 */
using System.Collections;
using GraphLib;

namespace Graph
{
	/// <summary>
	/// Unit5097の測定データをファイルまたは装置から生成するファクトリー
	/// </summary>
	public class MeasuredDataFactory1 : MeasuredDataFactory
	{
		/// <summary>
		/// Null until the write-only Executer property is set, and fromDevice dereferences it.
		/// </summary>
		private ProgressiveCommandExecuter executer;

		/// <summary>
		/// バックグラウンドコマンドの実行を引き受けるオブジェクト
		/// </summary>
		public ProgressiveCommandExecuter Executer
		{
			set { this.executer = value; }
		}

		/// <summary>
		/// ファイルからデータを取得する
		/// </summary>
		/// <param name="filename">ファイル名</param>
		/// <returns>データ</returns>
		public MeasuredData fromFile(string filename)
		{
			// A missing key makes the Hashtable return null, and that null reaches the
			// MeasuredData constructor unchanged.
			Hashtable table = new ReadDataFromFileCommand1(filename).execute();
			MeasuredData data = new MeasuredData((MeasuredDataHeader)table["header"],
				(MeasuredDataParameter)table["parameter"], (MeasuredDataContent)table["content"]);
			data.Filename = filename;
			return data;
		}

		/// <summary>
		/// データを装置から取得し、装置を閉じる
		/// </summary>
		/// <param name="device">装置</param>
		/// <param name="dataNo">データ番号（1～6以外は現在のデータ）</param>
		/// <returns>データ</returns>
		public MeasuredData fromDevice(DeviceInterface device, int dataNo)
		{
			// The using block disposes the FRA5097 wrapper whether the command returns or throws.
			using (FRA5097 fra5097 = new FRA5097(device))
			{
				return this.executer.executeProgressiveCommand(new FRA5097.GetMeasuredDataCommand(fra5097, dataNo));
			}
		}
	}
}
