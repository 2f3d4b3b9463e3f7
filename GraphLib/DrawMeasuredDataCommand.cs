/*
 * Draws a whole measurement graph onto one Graphics: header texts, axis captions, scales with
 * grid, the plotted series, the cursor and a frame. execute sets the order. It starts from a
 * rectangle sized in millimetres from the graph settings. drawInfo then draws the texts and
 * shrinks the rectangle by what they took. The axis captions are drawn into the remaining area.
 * calcSpace shrinks it further to leave room for the captions and scale labels, and drawGraphArea
 * draws into what is left. Texts, scales and plots appear only when there is active data, but the
 * background and frame are always drawn. The final plot rectangle is returned in a Hashtable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphLib
{
	/// <summary>
	/// 測定データを描画するコマンドのクラス
	/// </summary>
    public class DrawMeasuredDataCommand : Command
    {
        private Graphics graphics;          // 描画先	
        private DataPlot[] dataPlots;       // DataPlotの配列
        private DataPlot activeData;        // アクティブなDataPlot
        private GraphSetting graphSetting;  // グラフに関する設定
        private AxisSet axisSet;            // 軸情報
        private Cursor cursor;              // カーソル
        private bool isPrint;               // 印刷中かどうか

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="graphics">描画先グラフィック</param>
		/// <param name="dataPlots">DataPlotの配列</param>
		/// <param name="activeData">アクティブなDataPlot</param>
		/// <param name="graphSetting">グラフエリアに関する設定</param>
		/// <param name="axisSet">軸情報</param>
		/// <param name="cursor">カーソル情報</param>
		/// <param name="isPrint">印刷中かどうか</param>
        public DrawMeasuredDataCommand(Graphics graphics, DataPlot[] dataPlots, DataPlot activeData, GraphSetting graphSetting, 
			AxisSet axisSet, Cursor cursor, bool isPrint)
        {
            this.graphics = graphics;
            this.graphSetting = graphSetting;
            this.axisSet = axisSet;
            this.dataPlots = dataPlots;
            this.activeData = activeData;
            this.cursor = cursor;
            this.isPrint = isPrint;
        }

        /// <summary>
        /// グラフ上部に表示されるタイトルと、データファイルの発生年月日、ファイル名を描画する
		/// 描画した分だけ領域を狭める
        /// </summary>
        /// <param name="g">グラフィック設定</param>
        /// <param name="rect">描画する領域を表すRectangle</param>
        /// <param name="data">測定データ</param>
        private void drawInfo(GraphSetting g, ref RectangleF rect, MeasuredData data)
        {
			// The starting rectangle is kept so that the title band can later be worked out as the
			// height used above the shrunk rectangle.
			RectangleF origRect = rect;
            GraphSetting.ShowSetting showSetting = g.getShowSetting();
        	StringFormat format = new StringFormat();
			// The date is drawn right-aligned and the file name left-aligned, both at the top of
			// the same rectangle, so they share one line.
			if (showSetting.Date) {
	        	using (Brush brush = new SolidBrush(g.DateFont.Color)) {
					string dateString = string.Format("Time when data generated: {0}", data.Parameter.getDataTime());
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Near;
					graphics.DrawString(dateString, g.DateFont.Font, brush, rect, format);
	        	}
			}
			if (showSetting.FileName) {
	        	using (Brush brush = new SolidBrush(g.FileNameFont.Color)) {
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Near;
					graphics.DrawString(activeData.Name, g.FileNameFont.Font, brush, rect, format);
	        	}
			}
        	if (showSetting.Date || showSetting.FileName) {
        		float h1 = 0f, h2 = 0f;
        		if (showSetting.Date) {
			        string dateString = string.Format("Time when data generated: {0}", data.Parameter.getDataTime());
					h1 = graphics.MeasureString(dateString, g.DateFont.Font).Height;
        		}
        		if (showSetting.FileName) {
					h2 = graphics.MeasureString(activeData.Name, g.FileNameFont.Font).Height;
        		}
        		// The shared line takes the taller of the two texts. For example, a 14-pixel date
        		// and a 12-pixel name move the rectangle down by 14.
        		float h = Math.Max(h1, h2);
		        rect.Y += h;
		        rect.Height -= h;
        	}

        	// The data title goes on its own line below the date and name line, and the rectangle
        	// shrinks by its measured height.
        	if (showSetting.DataTitle) {
        		using (Brush brush = new SolidBrush(g.DataTitleFont.Color)) {
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Near;
					string titleString = string.Format("Title of data: {0}", data.Parameter.DataTitle);
					graphics.DrawString(titleString, g.DataTitleFont.Font, brush, rect, format);
					SizeF size = graphics.MeasureString(titleString, g.DataTitleFont.Font);
					rect.Y += size.Height;
					rect.Height -= size.Height;
        		}
        	}
        	
        	using (Brush brush = new SolidBrush(g.TitleFont.Color)) {
		        // タイトルの方が高い場合はrectを縮める
				float titleHeight = graphics.MeasureString(g.Title, g.TitleFont.Font).Height;
				// If the title is taller than all the header lines above, the band grows to the
				// title height measured from the original top. Otherwise the title is centred over
				// the band those lines already use. For example, 26 pixels of header lines and a
				// 20-pixel title leave the band at 26.
				if (titleHeight > origRect.Height - rect.Height) {
					rect.Y = origRect.Y + titleHeight;
					rect.Height = origRect.Height - titleHeight;
				}
				
				// 空白が無くてもタイトルが拡大されないように
				RectangleF titleRect = new RectangleF(origRect.X, origRect.Y, origRect.Width, origRect.Height - rect.Height);
				// The band has zero height only when nothing above was shown and the title
				// measures no height. The title is then top-aligned instead of centred.
				if (titleRect.Height != 0) {
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					graphics.DrawString(g.Title, g.TitleFont.Font, brush, titleRect, format);
				} else {
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Near;
					graphics.DrawString(g.Title, g.TitleFont.Font, brush, titleRect, format);
				}
       		}
			// The measurement settings are joined into one string, each enabled item followed by
			// two spaces. The string is drawn aligned to the bottom of the remaining rectangle.
			if (g.OtherFont != null) {
	        	using (Brush brush = new SolidBrush(g.OtherFont.Color)) {
					string measureSetting = "";
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Far;

					if(showSetting.OscAmplitude) {
						measureSetting += string.Format("OSC amplitude = {0}Vpeak  ", data.Parameter.OscAmplitude);
					}

					if (showSetting.OscDcBias) {
						measureSetting += string.Format("OSC DC bias = {0}V  ", data.Parameter.OscDcBias);
					}
					
					if (showSetting.OscWave) {
						string[] name = new string[] { "SIN", "SQR", "TRI" };
						// The waveform value is cast and used as an index into three names.
						measureSetting += string.Format("OSC waveform: {0}  ", name[(int)data.Parameter.OscWave]);
					}
				
					if (showSetting.SweepMinFrequency) {
						measureSetting += string.Format("Sweep minimum frequency = {0}Hz  ", data.Parameter.SweepMinFrequency);
					}

					if (showSetting.SweepMaxFrequency) {
						measureSetting += string.Format("Sweep maximum frequency = {0}Hz  ", data.Parameter.SweepMaxFrequency);
					}
				
					if (showSetting.SweepResolution) {
						measureSetting += string.Format("Sweep resolution = {0}  ", data.Parameter.Sweep);
					}

					if (showSetting.IntegrationPeriod) {
						measureSetting += string.Format("Integration period = {0}  ", data.Parameter.Integration);
					}
				
					if (showSetting.DelayTime) {
						measureSetting += string.Format("Delay time = {0}  ", data.Parameter.Delay);
					}
				
					if (showSetting.HarmonicOrder) {
						measureSetting += string.Format("Order of harmonic analysis = {0}  ", data.Parameter.HarmonicOrder);
					}
				
					if (showSetting.MeasureMode) {
						string modeName = "";
						// Modes 0, 1 and 2 have names. Any other value leaves the name empty.
						switch (data.Parameter.MeasurementMode) {
							case 0:
								modeName = "CH1&Ch2";
								break;
							case 1:
								modeName = "Ch1&OSC";
								break;
							case 2:
								modeName = "OSC&CH2";
								break;
						}
						measureSetting += string.Format("Measure mode: {0}  ", modeName);
					}
				
					if (showSetting.AutoIntegration) {
						measureSetting += string.Format("Auto integration: {0}  ", (data.Parameter.AutoIntegration!=0) ? "ON" : "OFF");
					}

					if (showSetting.AmplitudeCompression) {
						measureSetting += string.Format("Amplitude compression: {0}  ", (data.Parameter.AmplitudeCompression!=0) ? "ON" : "OFF");
					}

					if (showSetting.SlowSweep) {
						measureSetting += string.Format("Slow sweep: {0}  ", (data.Parameter.SlowSweep!=0) ? "ON" : "OFF");
					}
					
					graphics.DrawString(measureSetting, g.OtherFont.Font, brush, rect, format);

        			// 領域を狭める
					SizeF size = graphics.MeasureString(measureSetting, g.OtherFont.Font, (int)rect.Width, format);
					rect.Height -= size.Height;
        			
					if (showSetting.ProductName) {
						string headerInfos = string.Format(
							"product name: {0}  version: {1}", data.Header.ProductName, data.Header.FormatVersion);
						graphics.DrawString(headerInfos, g.OtherFont.Font, brush, rect, format);
						size = graphics.MeasureString(headerInfos, g.OtherFont.Font);
						rect.Height -= size.Height;
					}
	        	}
			}
			// This one StringFormat is reused for every text in this method and is released only
			// here.
			format.Dispose();
        }


        /// <summary>
        /// 軸のタイトルを描画する
        /// </summary>
        /// <param name="axis">軸情報</param>
        /// <param name="rect">描画する領域を表すRectangle</param>
        private void drawAxisCaption(Axis axis, RectangleF rect)
        {
			// execute calls this only when there is active data, because the unit lookup below
			// reads it.
			if (axis == null) return;
        	using (Brush brush = new SolidBrush(axis.CaptionFont.Color)) {
				// Axis毎のタイトルとフォントと色等を表示
				StringFormat format = new StringFormat();
				// All captions use the same rectangle. The first vertical caption goes top-left,
				// the second top-right, and the horizontal caption bottom-centre.
				switch (axis.Type) {
					case Axis.AxisType.Vertical1:
						format.Alignment = StringAlignment.Near;
						format.LineAlignment = StringAlignment.Near;
						break;
					case Axis.AxisType.Vertical2:
						format.Alignment = StringAlignment.Far;
						format.LineAlignment = StringAlignment.Near;
						break;
					case Axis.AxisType.Horizon:
						format.Alignment = StringAlignment.Center;
						format.LineAlignment = StringAlignment.Far;
						break;
				}

				// 軸のCaptionを描画
				string caption = axis.Caption;
				
				// 表示したいタイトルの補正
				string unit = axis.getUnit(activeData.MeasuredData, graphSetting.IsUnitGain);
				// When the axis reports a unit, it is appended in brackets. For example, caption X
				// with unit u becomes "X [u]".
				if (unit != "") {
					caption = string.Format("{0} [{1}]", caption, unit);
				}
				
				graphics.DrawString(caption, axis.CaptionFont.Font, brush, rect, format);
				format.Dispose();
			}
        }

        /// <summary>
        /// 指定軸の目盛を描画する
        /// </summary>
        /// <param name="axis">軸情報</param>
        /// <param name="rect">描画する領域を表すRectangle</param>
        private void drawScale(Axis axis, RectangleF rect)
        {
            // org is the pixel where normalized value 0 sits, and length is the usable axis length
            // after both margins.
            PointF org = new PointF(rect.X, rect.Y);
            PointF dir = new PointF(0, 0);   // X座標方向が１なら横軸、Y座標方向が１なら縦軸
            float marginHigh = Utility.millimeterToPixel(graphics, axis.MarginHigh);
            float marginLow = Utility.millimeterToPixel(graphics, axis.MarginLow);
            // The length starts as minus both margins, and the rectangle's height or width is
            // added in the switch below.
            float length = -(marginHigh + marginLow);

            switch (axis.Type) 
            {
                case Axis.AxisType.Vertical1:
                    // Side effect: the axis length is stored in millimetres from the full
                    // rectangle side, without the margins taken off.
                    axis.Length = Utility.pixelToMillimeter(graphics, rect.Height);
                    dir.Y = -1;
            
                    length += rect.Height;
                    // The origin ends at the bottom minus the low margin, and dir.Y of -1 makes
                    // larger values go up. For example, Y=10, height 200 and margins of 5 give
                    // length 190 and origin Y 205.
                    org.Y += marginHigh + length;
                    break;
                case Axis.AxisType.Vertical2:
                    axis.Length = Utility.pixelToMillimeter(graphics, rect.Height);
                    dir.Y = -1;

                    length += rect.Height;
                    org.X = rect.Right;
                    org.Y += marginHigh + length;
                    break;
                case Axis.AxisType.Horizon:
                    axis.Length = Utility.pixelToMillimeter(graphics, rect.Width);
                    dir.X = 1;

                    length += rect.Width;
                    // The horizontal origin is the bottom-left corner moved right by the low
                    // margin, and values grow to the right.
                    org.Y = rect.Bottom;
                    org.X += marginLow;
                    break;
            }
            
            Pen pen = new Pen(Color.Black, Utility.getWidth(1, isPrint));   // スケールの線
            Pen gridPen = new Pen(axis.GridColor, Utility.getWidth(axis.GridWidth, isPrint));   // グリッド線
            Font numberFont = axis.ScaleFont.Font;                  // 数値のフォント
            using (Brush brush = new SolidBrush(axis.ScaleFont.Color)) {	// 数値の色

            Scale scale = axis.Scale;
            RectangleF scaleRect = rect;
            // The test rectangle is one pixel larger because RectangleF.Contains excludes the
            // right and bottom edges. Without it, a tick exactly on the far edge would be dropped.
            scaleRect.Width += 1;
            scaleRect.Height += 1;
            foreach (double value in scale) {
                PointF point;

                // The offset along the axis is the scale's normalized value times the usable
                // length.
                float offset = (float)scale.normalize(value) * length;
                point = new PointF(org.X + dir.X * offset, org.Y + dir.Y * offset);
                // Scale values that land outside the plot rectangle get no grid line, tick or
                // label.
                if (scaleRect.Contains(point)) {
                    // グリッドを描画
                    if (axis.GridVisible) {
                        if (axis.Type == Axis.AxisType.Horizon) {
                            graphics.DrawLine(gridPen, point.X, rect.Top, point.X, rect.Bottom);
                        } else {
                            graphics.DrawLine(gridPen, rect.Left, point.Y, rect.Right, point.Y);
                        }
                    }

                    // 線を描画
                    float markSize = Utility.millimeterToPixel(graphics, 2);
                    // Ticks point into the plot area: right from the left axis, left from the
                    // right axis, and up from the bottom axis.
                    switch (axis.Type) 
                    {
                        case Axis.AxisType.Vertical1:
                            graphics.DrawLine(pen, point.X, point.Y, point.X + markSize, point.Y);
                            break;
                        case Axis.AxisType.Vertical2:
                            graphics.DrawLine(pen, point.X, point.Y, point.X - markSize, point.Y);
                            break;
                        case Axis.AxisType.Horizon:
                            graphics.DrawLine(pen, point.X, point.Y, point.X, point.Y - markSize);
                            break;
                    }

                    // 文字を描画
                    string str = axis.formatValue(value);
                    SizeF size = graphics.MeasureString(str, numberFont);

                    // MeasureStringで取得した文字列の矩形には、若干の余白が入っている。縦方向の余白を取得し減算する。
                    size.Height -= size.Height * (numberFont.FontFamily.GetCellDescent(FontStyle.Regular) / numberFont.FontFamily.GetEmHeight(FontStyle.Regular));

                    // Labels sit outside the plot: left of the first vertical axis, right of the
                    // second, and centred below the horizontal axis.
                    switch (axis.Type) 
                    {
                        case Axis.AxisType.Vertical1:
                            graphics.DrawString(str, numberFont, brush, point.X - size.Width - 1, point.Y - size.Height/2);
                            break;
                        case Axis.AxisType.Vertical2:
                            graphics.DrawString(str, numberFont, brush, point.X + 1, point.Y - size.Height/2);
                            break;
                        case Axis.AxisType.Horizon:
                            graphics.DrawString(str, numberFont, brush, point.X - size.Width/2, point.Y + 1);
                            break;
                    }
                }
            }
            }
            // These pens are not in using blocks, so they are released by hand here after the
            // loop.
            pen.Dispose();
            gridPen.Dispose();
        }


        /// <summary>
        /// 軸ラベルと目盛文字の分を除いたグラフ描画領域を計算する
        /// </summary>
        /// <param name="rect">描画領域を表すRectangle</param>
        private void calcSpace(ref RectangleF rect)
        {
            // Horizon軸ラベル
            SizeF captionMetrics = graphics.MeasureString(axisSet.Horizontal.Caption, axisSet.Horizontal.CaptionFont.Font);
            // Room is kept at the bottom for the horizontal caption and for one line of scale
            // digits, measured with "0".
            rect.Height -= captionMetrics.Height;

            // Horizon軸の目盛文字
            SizeF sampleString = graphics.MeasureString("0", axisSet.Horizontal.ScaleFont.Font);
            rect.Height -= sampleString.Height;
            
            // Vertical1,2軸
            float verticalSpace = calcHorizontalSpace(axisSet.Vertical1);
            verticalSpace += Utility.millimeterToPixel(graphics, 2);
            rect.X += verticalSpace;
            rect.Width -= verticalSpace;

            // The right margin is worked out the same way from the second vertical axis, and only
            // the width shrinks.
            verticalSpace = calcHorizontalSpace(axisSet.Vertical2);
            verticalSpace += Utility.millimeterToPixel(graphics, 2);
            rect.Width -= verticalSpace;

            // Vertical1,2軸ラベルの高い方の分だけ縮める
            float height1 = 0;
            if (axisSet.Vertical1 != null) {
                height1 = graphics.MeasureString(axisSet.Vertical1.Caption, axisSet.Vertical1.CaptionFont.Font).Height ;
            }
            float height2 = 0;
            if (axisSet.Vertical2 != null) {
                height2 = graphics.MeasureString(axisSet.Vertical2.Caption, axisSet.Vertical2.CaptionFont.Font).Height ;
            }
            // The top margin is the taller of the two vertical captions.
            float height = Math.Max(height1, height2);
            rect.Y += height;
            rect.Height -= height;
        }


        /// <summary>
        /// 指定軸の目盛りを描画するのに必要な水平方向の幅を計算する
        /// </summary>
        /// <param name="verticalAxis">縦軸情報</param>
        /// <returns>目盛文字の最大幅</returns>
        private float calcHorizontalSpace(Axis verticalAxis)
        {
            // This returns the widest formatted scale label in pixels, or 0 for a null axis.
            float width = 0;
            if (verticalAxis != null) {
                foreach (double value in verticalAxis.Scale) {
                    string str = verticalAxis.formatValue(value);
                    SizeF size = graphics.MeasureString(str, verticalAxis.ScaleFont.Font);
                    if (size.Width > width) width = size.Width;
                }
            }
            return width;
        }


        /// <summary>
        /// 座標軸とグラフを描画する
        /// </summary>
        /// <param name="rect">描画する領域を表すRectangle</param>
        public void drawGraphArea(RectangleF rect)
        {
            // The background is filled over the whole rectangle even when there is no active data.
            Brush brush = new SolidBrush(graphSetting.Color);
        	using (brush) {
            	graphics.FillRectangle(brush, rect);
			}
			
			// グラフ領域描画開始
			if (activeData != null)
			{
				// X軸
				if (axisSet.Horizontal != null) {
					drawScale(axisSet.Horizontal, rect);
				}
			
				// Y1軸
				if (axisSet.Vertical1 != null) {
					drawScale(axisSet.Vertical1, rect);
        		
                    // MeasuredData内の各プロットを描画
                    graphics.SetClip(rect);	// プロットされるデータを制限する
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    foreach (DataPlot dataPlot in dataPlots) {
						using (Pen pen = new Pen(axisSet.Vertical1.PlotColor, Utility.getWidth(
							axisSet.Vertical1.PlotWidth, isPrint))) {
        					// Series index 0 is drawn with the first vertical axis pen, and index
        					// 1 with the second axis pen below. A new pen is made for each plot.
        					dataPlot.draw(graphics, pen, 0, rect);
						}
                    }
                    graphics.SmoothingMode = SmoothingMode.None;
					graphics.PixelOffsetMode = PixelOffsetMode.None;
					graphics.ResetClip();
				}

				// Y2軸
				if (axisSet.Vertical2 != null) {
					drawScale(axisSet.Vertical2, rect);

                    graphics.SetClip(rect);
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    foreach (DataPlot dataPlot in dataPlots) {
						using (Pen pen = new Pen(axisSet.Vertical2.PlotColor, Utility.getWidth(axisSet.Vertical2.PlotWidth, isPrint))) {
        					dataPlot.draw(graphics, pen, 1, rect);
						}
                    }
                    graphics.SmoothingMode = SmoothingMode.None;
					graphics.PixelOffsetMode = PixelOffsetMode.None;
					graphics.ResetClip();
				}

				// カーソル
				if (cursor != null) {
					// The cursor is drawn after both series, so it appears on top of them.
					cursor.draw(graphics, rect);
				}
			}

			// グラフ領域外枠描画
			using (Pen pen = new Pen(Color.Black, Utility.getWidth(2, isPrint))) {
				// The frame is drawn last, over the plot edges.
				graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
        }

		/// <summary>
		/// コマンド情報から描画を行う
		/// </summary>
		/// <returns>グラフ描画領域を格納したHashtable</returns>
        public Hashtable execute()
        {
            // The full drawing area is set in millimetres and turned into pixels for the target
            // Graphics.
            RectangleF rect = new RectangleF(0, 0, Utility.millimeterToPixel(graphics, graphSetting.Width),
                Utility.millimeterToPixel(graphics, graphSetting.Height));

            // 測定器のデータがある時だけ表示
            if (activeData != null)
            {
                //
                // タイトルとファイル生成日とファイル名を描画
                //
                drawInfo(graphSetting, ref rect, activeData.MeasuredData);
                
				//
				// 各軸のタイトルを描画
				//
				drawAxisCaption(axisSet.Horizontal, rect);
				drawAxisCaption(axisSet.Vertical1, rect);
                drawAxisCaption(axisSet.Vertical2, rect);
            }

			//
            // グラフ描画領域の計算
            //
            calcSpace(ref rect);
			// グラフ描画領域を保存しておく
			RectangleF backupRect = rect;

			//
			// グラフ描画
			//
			drawGraphArea(rect);

            // 各描画領域をつくって返す
            Hashtable observerData = new Hashtable();
            observerData["graphArea"] = backupRect;
            
            return observerData;
        }
    }
}
