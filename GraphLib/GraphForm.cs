/*
 * Shows a set of measured data as plots in a form, with a hair-line or data cursor and a status
 * bar that reads out the axis values under the cursor. Setting MeasuredData builds one DataPlot
 * per entry and makes the first one active. Each paint of the inner panel draws all plots through
 * DrawMeasuredDataCommand and stores the graph area it returns. The mouse handlers map panel
 * pixels to fractions of that stored area, so cursor placement and marker dragging depend on the
 * last paint. Arrow keys step the data cursor by an amount that grows while a key is held, and Tab
 * cycles the active plot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Graph form.
	/// </summary>
	public class GraphForm : Form
	{
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.Panel outerPanel;
		private DoubleBufferedPanel innerPanel;
		private System.Windows.Forms.ToolStripStatusLabel labelHorizon;
		private System.Windows.Forms.ToolStripStatusLabel labelVertical1;
		private System.Windows.Forms.ToolStripStatusLabel labelVertical2;

		/// <summary>
		/// The MeasuredData setter keeps this and dataPlots in step; dataPlots can be shorter when
		/// some entries cannot be plotted.
		/// </summary>
		private MeasuredData[] measuredData = null;
		private DataPlot[] dataPlots = null;
		private DataPlot activeData = null;
		private GraphSetting graphSetting;
		private AxisSet axisSet;
		/// <summary>
		/// Plot rectangle in inner-panel pixels as returned by the last draw; it is empty until the
		/// first paint.
		/// </summary>
		private RectangleF graphArea;
		private CursorMode cursorMode;
		private DataCursor dataCursor;
		private HairLineCursor hairLineCursor;
		private DataCursorDragger dataCursorDragger;
		/// <summary>
		/// Running total of auto-repeat counts for the held key, capped at 90 and reset on a fresh
		/// key press.
		/// </summary>
		private short repeat;
		private System.ComponentModel.Container components = null;

		
		/// <summary>
		/// Create new graph form.
		/// </summary>
		/// <param name="measuredData">MeasuredData to be displayed on this GraphForm.</param>
		/// <param name="graphSetting">Graph setting for this GraphForm.</param>
		/// <param name="axisSet">Axis setting for this GraphForm.</param>
		/// <param name="cursorMode">Cursor mode.</param>
		public GraphForm(MeasuredData[] measuredData, GraphSetting graphSetting, AxisSet axisSet, CursorMode cursorMode)
		{
			InitializeComponent();

			// These must be assigned before MeasuredData, because its setter writes to axisSet and
			// ActiveData reads graphSetting.TitleFont.
			this.graphSetting = graphSetting;
			this.axisSet = axisSet;
			this.MeasuredData = measuredData;

			innerPanel.Paint += new PaintEventHandler(panel_Paint);
			innerPanel.MouseClick += new MouseEventHandler(panel_MouseClick);
			innerPanel.MouseLeave += new EventHandler(panel_MouseLeave);
			innerPanel.MouseMove += new MouseEventHandler(panel_MouseMove);
			innerPanel.MouseDown += new MouseEventHandler(innerPanel_MouseDown);
			innerPanel.MouseUp += new MouseEventHandler(innerPanel_MouseUp);
			this.Invalidated += new InvalidateEventHandler(GraphForm_Invalidated);

			// Set size of the inner panel.
			innerPanel.Size = outerPanel.Size;
			
			// Cursor settings.
			hairLineCursor = new HairLineCursor();
			// hairLineCursor must exist before this call; NaN coordinates mark the cursor as
			// hidden.
			setCursorPos(new PointF(float.NaN, float.NaN));
			this.cursorMode = cursorMode;
			dataCursorDragger = new DataCursorDragger();
		}

		/// <summary>
		/// Preprocess key input.
		/// </summary>
		/// <param name="msg">The message.</param>
		/// <returns>true if the key is used to move DataCursor.</returns>
		public override bool PreProcessMessage(ref Message msg)
		{
			if (msg.Msg == 0x0100) // WM_KEYDOWN
			{
				// Bit 30 of lParam is the previous key state; zero means the key was up before, so
				// the step size starts over.
				if (((int)msg.LParam & (1 << 30)) == 0)
				{
					repeat = 0;
				}
				// The low 16 bits of lParam hold the repeat count carried by this message.
				repeat += (short)(int)msg.LParam;
				if (repeat > 90) repeat = 90;

				// Integer division gives a step of 1 for totals 0 to 29, 10 for 30 to 59, 100 for
				// 60 to 89 and 1000 at 90.
				int skip = (int)Math.Pow(10, repeat / 30);
				while (skip > dataCursor.Count / 10) skip /= 10;
				// The step is cut by tenths until it is at most a tenth of the point count; for
				// example 100 becomes 10 with 500 points, and with fewer than 10 points it drops
				// to 0 and is raised back to 1 here.
				if (skip == 0) skip = 1;

				switch ((Keys)(int)msg.WParam)
				{
					case Keys.Left:
						dataCursor.prev(skip);
						Invalidate(true);
						return true;
					case Keys.Right:
						dataCursor.next(skip);
						Invalidate(true);
						return true;
					// Up and Down are reported as handled so they do not reach the base
					// processing.
					case Keys.Up:
						return true;
					case Keys.Down:
						return true;
					case Keys.Tab:
						selectNextData();
						return true;
				}
			}
			return base.PreProcessMessage(ref msg);
		}

		/// <summary>
		/// Called for Invalidated event: repaints innerPanel too, which Mono does not reach through Invalidate(true).
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Invalidate event arguments.</param>
		private void GraphForm_Invalidated(object sender, InvalidateEventArgs e)
		{
			innerPanel.Invalidate();
		}

		/// <summary>
		/// Called for MouseDown event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Mouse event arguments.</param>
		private void innerPanel_MouseDown(object sender, MouseEventArgs e)
		{
			Focus();
			if (cursorMode == CursorMode.Data)
			{
				// Pixel positions of the two cursor markers are rebuilt from the cursor's
				// fractional coordinates and the last drawn graph area.
				double distLeft = Utility.distance(e.Location, new PointF(graphArea.X + graphArea.Width * dataCursor.X, graphArea.Y + graphArea.Height * dataCursor.Y1));
				double distRight = Utility.distance(e.Location, new PointF(graphArea.X + graphArea.Width * dataCursor.X, graphArea.Y + graphArea.Height * dataCursor.Y2));
				// A NaN distance to the second marker leaves only the first in play; if the first
				// is NaN too, min is NaN, the test below fails and no drag starts.
				double min = double.IsNaN(distRight) ? distLeft : Math.Min(distLeft, distRight);
				if (min < 10)
				{
					// Within 10 pixels the nearer marker is dragged; a tie picks marker 0, the one
					// on the first vertical axis.
					if (distLeft == min)
					{
						dataCursorDragger.dragStart(dataCursor, 0);
					}
					else
					{
						dataCursorDragger.dragStart(dataCursor, 1);
					}
				}
			}
		}

		/// <summary>
		/// Called for MouseMove event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Mouse event arguments.</param>
		private void panel_MouseMove(object sender, MouseEventArgs e)
		{
			// The hair-line takes fractions of the graph area, while the dragger takes raw pixels.
			setCursorPos(scalePoint(e.Location));
			dataCursorDragger.moveTo(e.Location);
		}

		/// <summary>
		/// Called for MouseUp event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Mouse event arguments.</param>
		private void innerPanel_MouseUp(object sender, MouseEventArgs e)
		{
			dataCursorDragger.dragEnd();
		}

		/// <summary>
		/// Called for MouseLeave event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void panel_MouseLeave(object sender, EventArgs e)
		{
			setCursorPos(new PointF(float.NaN, float.NaN));
		}

		/// <summary>
		/// Called for MouseClick event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Mouse event arguments.</param>
		private void panel_MouseClick(object sender, MouseEventArgs e)
		{
			// Nothing is chosen before plots exist or after a paint error has cleared them.
			if (dataPlots == null) return;
			// Search nearest DataPlot.
			float min = float.PositiveInfinity;
			DataPlot minDataPlot = null;
			foreach (DataPlot dataPlot in dataPlots)
			{
				PointF nearestPoint = dataPlot.getNearestPoint(e.Location);
				float distance = Utility.distance(nearestPoint, e.Location);
				// If no distance is below infinity, for instance when all are NaN, minDataPlot
				// stays null and null becomes the active data.
				if (distance < min)
				{
					minDataPlot = dataPlot;
					min = distance;
				}
			}
			if (activeData != minDataPlot)
			{
				ActiveData = minDataPlot;
				Invalidate(true);
			}
		}

		/// <summary>
		/// Called for Paint event of innerPanel.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Paint event arguments.</param>
		private void panel_Paint(object sender, PaintEventArgs e)
		{
			if (dataPlots != null)
			{
				try
				{
					Graphics g = e.Graphics;
					Cursor cursor = null;
					switch (cursorMode)
					{
						case CursorMode.None:
							cursor = null;
							break;
						case CursorMode.Hair:
							cursor = hairLineCursor;
							break;
						case CursorMode.Data:
							cursor = dataCursor;
							break;
					}
					// The returned area is kept for the mouse handlers that run before the next
					// paint.
					graphArea = draw(g, cursor, false);

					// Status bar handling.
					if (activeData != null && cursor != null && !float.IsNaN(cursor.X) && !float.IsNaN(cursor.Y1))
					{
						// Status items 0, 1 and 2 are labelHorizon, labelVertical1 and
						// labelVertical2 in that order; each shows the axis value at the cursor
						// followed by its unit.
						statusStrip.Items[0].Text = axisSet.Horizontal.formatValue(axisSet.Horizontal.getValueFromLocation(cursor.X))
							+ axisSet.Horizontal.getUnit(activeData.MeasuredData, graphSetting.IsUnitGain);
						statusStrip.Items[1].Text = axisSet.Vertical1.formatValue(axisSet.Vertical1.getValueFromLocation(cursor.Y1))
							+ axisSet.Vertical1.getUnit(activeData.MeasuredData, graphSetting.IsUnitGain);
						if (axisSet.Vertical2 != null)
						{
							statusStrip.Items[2].Text = axisSet.Vertical2.formatValue(axisSet.Vertical2.getValueFromLocation(cursor.Y2))
								+ axisSet.Vertical2.getUnit(activeData.MeasuredData, graphSetting.IsUnitGain);
						}
						else
						{
							statusStrip.Items[2].Text = "";
						}
					}
					else
					{
						statusStrip.Items[0].Text = "";
						statusStrip.Items[1].Text = "";
						statusStrip.Items[2].Text = "";
					}
				}
				catch (Exception x)
				{
					Utility.showErrorMessage(x.Message);
					// With the plots cleared, later paints draw nothing and the error is not shown
					// again on every repaint, until MeasuredData is set again.
					dataPlots = null;
				}
			}
		}
		
		/// <summary>
		/// Draws graph.
		/// </summary>
		/// <param name="g">Graphics to draw graph.</param>
		/// <param name="cursor">Cursor to draw with graph.</param>
		/// <param name="isPrint">Whether is for printing.</param>
		/// <returns>Area where the graph is drawn.</returns>
		public RectangleF draw(Graphics g, Cursor cursor, bool isPrint)
		{
			if (dataPlots != null)
			{
				// Graph size is kept in millimetres and converted to pixels for this Graphics; the
				// outer panel scrolls when the inner panel grows beyond it.
				Size size = new Size(Utility.millimeterToPixel(g, graphSetting.Width), Utility.millimeterToPixel(g, graphSetting.Height));
				if (!innerPanel.Size.Equals(size)) innerPanel.Size = size;

				Hashtable results = new DrawMeasuredDataCommand(g, dataPlots, activeData, graphSetting, axisSet, cursor, isPrint).execute();
				// The command returns its results in a hashtable; only the graph area is used
				// here.
				return (RectangleF)results["graphArea"];
			}
			else return new RectangleF();
		}

		/// <summary>
		/// Gets bitmap of graph.
		/// </summary>
		/// <returns>Bitmap of graph.</returns>
		public Bitmap getBitmap()
		{
			// The bitmap takes the inner panel's current size and is drawn without a cursor; the
			// caller owns it and must dispose it.
			Bitmap bitmap = new Bitmap(innerPanel.Width, innerPanel.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.FillRectangle(Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
				draw(g, null, false);
			}
			return bitmap;
		}

		/// <summary>
		/// Gets or sets MeasuredData.
		/// </summary>
		public MeasuredData[] MeasuredData
		{
			get
			{
				return measuredData;
			}
			set
			{
				measuredData = value;
				// The axis set gets the data before any plot is built, since each DataPlot is
				// constructed with it. The value must not be null, because its Length is read
				// below.
				axisSet.Data = measuredData;

				List<DataPlot> dataPlots = new List<DataPlot>();
				for (int i = 0; i < measuredData.Length; i++)
				{
					try
					{
						// An entry whose plot cannot be built is skipped; the count check below
						// reports the loss.
						dataPlots.Add(new DataPlot(measuredData[i], axisSet));
					}
					catch (Exception) { }
				}
				this.dataPlots = dataPlots.ToArray();
				if (this.dataPlots.Length == 0)
				{
					ActiveData = null;
					MessageBox.Show(this, "All of plots of data cannot be displayed in the current setting.", Application.ProductName);
				}
				else
				{
					ActiveData = this.dataPlots[0];
					if (this.dataPlots.Length != measuredData.Length)
					{
						MessageBox.Show(this, "Some of plots of data cannot be displayed in the current setting.", Application.ProductName);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets GraphSetting.
		/// </summary>
		public GraphSetting GraphSetting
		{
			get
			{
				return graphSetting;
			}
			set
			{
				// Only replaces the reference; nothing is redrawn or rebuilt here.
				graphSetting = value;
			}
		}

		/// <summary>
		/// Gets or sets AxisSet.
		/// </summary>
		public AxisSet AxisSet
		{
			get
			{
				return axisSet;
			}
			set
			{
				axisSet = value;
			}
		}

		/// <summary>
		/// Sets CursorMode.
		/// </summary>
		public CursorMode CursorMode
		{
			set
			{
				cursorMode = value;
			}
		}
		
		/// <summary>
		/// Gets or sets ActiveData.
		/// </summary>
		public DataPlot ActiveData
		{
			get
			{
				return activeData;
			}
			set
			{
				activeData = value;
				// A new DataCursor is made even for null, so no cursor state carries over from the
				// previous plot; the form title keeps the previous name when the value is null.
				dataCursor = new DataCursor(activeData, graphSetting.TitleFont);
				if (activeData != null)
				{
					Text = activeData.Name;
				}
			}
		}

		/// <summary>
		/// Disposes this GraphForm.
		/// </summary>
		/// <param name="disposing">true if the managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes componets.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphForm));
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.labelHorizon = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelVertical1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelVertical2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.outerPanel = new System.Windows.Forms.Panel();
			this.innerPanel = new DoubleBufferedPanel();
			this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.outerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
			this.toolStripContainer.ContentPanel.Controls.Add(this.outerPanel);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(672, 419);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			this.toolStripContainer.Size = new System.Drawing.Size(672, 466);
			this.toolStripContainer.TabIndex = 3;
			this.toolStripContainer.TabStop = false;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// statusStrip
			// 
			this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelHorizon,
            this.labelVertical1,
            this.labelVertical2});
			this.statusStrip.Location = new System.Drawing.Point(0, 0);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.statusStrip.Size = new System.Drawing.Size(672, 22);
			this.statusStrip.TabIndex = 6;
			this.statusStrip.Text = "statusStrip";
			// 
			// labelHorizon
			// 
			this.labelHorizon.BackColor = System.Drawing.Color.Transparent;
			this.labelHorizon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.labelHorizon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.labelHorizon.Name = "labelHorizon";
			this.labelHorizon.Size = new System.Drawing.Size(0, 17);
			// 
			// labelVertical1
			// 
			this.labelVertical1.BackColor = System.Drawing.Color.Transparent;
			this.labelVertical1.Name = "labelVertical1";
			this.labelVertical1.Size = new System.Drawing.Size(0, 17);
			// 
			// labelVertical2
			// 
			this.labelVertical2.BackColor = System.Drawing.Color.Transparent;
			this.labelVertical2.Name = "labelVertical2";
			this.labelVertical2.Size = new System.Drawing.Size(0, 17);
			// 
			// outerPanel
			// 
			this.outerPanel.AutoScroll = true;
			this.outerPanel.Controls.Add(this.innerPanel);
			this.outerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outerPanel.Location = new System.Drawing.Point(0, 0);
			this.outerPanel.Name = "outerPanel";
			this.outerPanel.Size = new System.Drawing.Size(672, 419);
			this.outerPanel.TabIndex = 0;
			// 
			// innerPanel
			// 
			this.innerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.innerPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.innerPanel.Location = new System.Drawing.Point(0, 0);
			this.innerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.innerPanel.Name = "innerPanel";
			this.innerPanel.Size = new System.Drawing.Size(54, 41);
			this.innerPanel.TabIndex = 5;
			// 
			// GraphForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(672, 466);
			this.Controls.Add(this.toolStripContainer);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "GraphForm";
			this.Text = "GraphForm";
			this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.outerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private PointF scalePoint(Point point)
		{
			// Maps a panel pixel to fractions of the graph area; with X 50 and width 400, pixel
			// 250 gives 0.5. Before the first paint the area is empty, the division yields NaN or
			// infinity, and the point counts as outside.
			return new PointF((point.X - graphArea.X) / graphArea.Width, (point.Y - graphArea.Y) / graphArea.Height);
		}

		private void setCursorPos(PointF point)
		{
			// NaN fails every comparison, so a NaN point also hides the cursor.
			if (0 <= point.X && point.X <= 1 && 0 <= point.Y && point.Y <= 1)
			{
				hairLineCursor.Position = point;
			}
			else
			{
				hairLineCursor.Position = new PointF(float.NaN, float.NaN);
			}
			// Repaints on every call, which means on every mouse move.
			Invalidate(true);
		}

		private void selectNextData()
		{
			if (dataPlots != null && dataPlots.Length > 0)
			{
				DataPlot selectedData = dataPlots[0];
				// The loop stops one short of the end, so when the active plot is last or not in
				// the array the first plot is chosen; with three plots the order is 0, 1, 2, 0.
				for (int i = 0; i < dataPlots.Length - 1; i++)
				{
					if( activeData == dataPlots[i] )
					{
						selectedData = dataPlots[i + 1];
					}
				}
				ActiveData = selectedData;
				Invalidate(true);
			}
		}

		/// <summary>
		/// Gets whether the graph is active.
		/// </summary>
		public bool IsActive
		{
			get
			{
				// Only valid for an MDI child; MdiParent must be set.
				return MdiParent.ActiveMdiChild == this;
			}
		}

		/// <summary>
		/// Marks the active MDI child in the text, as in "Name (Active)"; since it reads IsActive,
		/// it has the same MDI requirement.
		/// </summary>
		public override string ToString()
		{
			if (IsActive)
			{
				return Text + " (Active)";
			}
			else
			{
				return Text;
			}
		}
	}
}
