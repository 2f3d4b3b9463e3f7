using System.Windows.Forms;

namespace GraphLib
{
    /// <summary>
    /// 進捗状況
    /// </summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
