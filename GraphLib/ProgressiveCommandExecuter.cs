namespace GraphLib
{
    /// <summary>
    /// バックグラウンドで動かすコマンドを登録するためのインターフェイス。
    /// </summary>
    public interface ProgressiveCommandExecuter
    {
        /// <summary>
        /// コマンドをバックグラウンドスレッドに登録して処理させるメソッド。
        /// </summary>
        /// <typeparam name="T">コマンドの戻り値の型</typeparam>
        /// <param name="command">登録するコマンド</param>
        /// <returns>コマンドを実行した結果</returns>
        T executeProgressiveCommand<T>(ProgressiveCommand<T> command);
    }
}
