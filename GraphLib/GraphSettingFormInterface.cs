using System;
using System.Windows.Forms;

namespace GraphLib
{
    /// <summary>
    /// グラフ補助設定画面のインターフェイス
    /// </summary>
    public interface GraphSettingFormInterface : IDisposable
    {
        /// <summary>
        /// グラフを表示させるために必要な軸の値
        /// </summary>
        AxisSet AxisSet
        {
            get;
        }

        /// <summary>
        /// 画面表示させるために必要なデータ
        /// </summary>
        MeasuredData[] Data
        {
            // These are read after ShowDialog returns OK. Data replaces the graph's whole array,
            // so it must also hold the data already shown.
            get;
        }

        /// <summary>
        /// グラフ表示させるための色や太さの情報
        /// </summary>
        GraphSetting GraphSetting
        {
            get;
        }

        /// <summary>
        /// モーダルダイアログとして表示する
        /// </summary>
        /// <returns>ユーザー操作の結果</returns>
        DialogResult ShowDialog();

    }
}
