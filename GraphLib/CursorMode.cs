namespace GraphLib
{
    #region ● 枠線カーソルモード列挙型の定義

    /// <summary>
    /// 枠線カーソルモード列挙型
    /// </summary>
    public enum CursorMode
    {
        /// <summary>
        /// カーソル表示無
        /// </summary>
        None = 0,
        /// <summary>
        /// 十字カーソル
        /// </summary>
        Hair = 1,
        /// <summary>
        /// データポイントへ吸着する
        /// </summary>
        Data = 2
    }
    #endregion

}
