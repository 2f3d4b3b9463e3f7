using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Panel that paints double-buffered.
	/// </summary>
	public class DoubleBufferedPanel : Panel
	{
		/// <summary>
		/// Creates new DoubleBufferedPanel.
		/// </summary>
		public DoubleBufferedPanel()
		{
			// AllPaintingInWmPaint and UserPaint must accompany OptimizedDoubleBuffer for
			// buffering to stop flicker.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}
	}
}
