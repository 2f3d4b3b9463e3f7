using System.Windows.Forms;

namespace GraphLib
{
    /// <summary>
    /// 設定画面の生成を依頼する。
    /// </summary>
    public interface SettingFormFactory
    {
        /// <summary>
        /// グラフ表示のための色や太さの情報を入力する画面を生成する。
        /// </summary>
        /// <param name="data">設定前の情報</param>
        /// <returns>設定画面</returns>
        GraphSettingFormInterface createGraphSettingForm(MeasuredData data);

        /// <summary>
        /// グラフ表示のための色や太さの情報を入力する画面を生成する。
        /// </summary>
        /// <param name="data">設定前のデータ</param>
        /// <param name="setting">設定前の色や太さの情報</param>
        /// <param name="axisSet">設定前の軸の情報</param>
        /// <returns>設定画面</returns>
        GraphSettingFormInterface createGraphSettingForm(MeasuredData[] data, GraphSetting setting, AxisSet axisSet);

        /// <summary>
        /// デバイスとの接続を設定する画面を生成する。
        /// </summary>
        /// <param name="deviceFactory">設定するデバイスファクトリー</param>
        /// <returns>設定画面</returns>
        Form createConnectionSettingForm(DeviceFactory deviceFactory);
    }
}
