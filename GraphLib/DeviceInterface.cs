using System;
using System.IO;

namespace GraphLib
{
    /// <summary>
    /// 装置を操作するインターフェイス。
    /// </summary>
    public interface DeviceInterface : IDisposable
    {
        /// <summary>
        /// メッセージを送信した後、装置側から文字列を受け取る。
        /// </summary>
        /// <param name="str">送信するメッセージ</param>
        /// <returns>受け取った文字列</returns>
        string ReadString(string str);

        /// <summary>
        /// メッセージを送信した後、装置側からバイナリデータを受け取る。
        /// </summary>
        /// <param name="str">送信するメッセージ</param>
        /// <returns>受け取ったデータ</returns>
        MemoryStream ReadBinary(string str);

        /// <summary>
        /// 装置に対しメッセージを送信する。
        /// </summary>
        /// <param name="str">送信するメッセージ</param> 
        void SendString(string str);

        /// <summary>
        /// この装置との通信を切り離す。
        /// </summary>
        void Close();

        /// <summary>
        /// 装置を初期化する。
        /// </summary>
        void Clear();
    }
}
