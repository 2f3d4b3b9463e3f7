namespace GraphLib
{
    /// <summary>
    /// 装置へコマンドを送信する。
    /// </summary>
    public interface DeviceController
    {
        /// <summary>
        /// 文字列を装置へ送信する。
        /// </summary>
        /// <param name="str">文字列</param>
        void sendCommand(string str);

        /// <summary>
        /// １行分、装置から文字列を受信する。
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>応答の文字列</returns>
        string getResponse(string str);
    }
}
