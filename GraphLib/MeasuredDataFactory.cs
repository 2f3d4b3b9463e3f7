namespace GraphLib
{
    /// <summary>
    /// File and device sources both produce the same MeasuredData type.
    /// </summary>
    public interface MeasuredDataFactory
    {
        /// <summary>
        /// バックグラウンドコマンドの実行を引き受けるオブジェクト。
        /// </summary>
        ProgressiveCommandExecuter Executer
        {
            // Write-only through this interface, so callers cannot read back which executer was
            // assigned.
            set;
        }

        /// <summary>
        /// ファイルからデータを取得する。
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <returns>データ</returns>
        MeasuredData fromFile(string filename);

        /// <summary>
        /// データを装置から取得する。
        /// </summary>
        /// <param name="device">装置</param>
        /// <param name="dataNo">データ番号</param>
        /// <returns>データ</returns>
        MeasuredData fromDevice(DeviceInterface device, int dataNo);
    }

}
