/*
 * Gathers static helpers for the plotting code: pixel/millimetre conversion, CSV and SI-prefix
 * formatting, lenient parsing, WinForms font and colour pickers, clamping and geometry. The only
 * shared data is the prefix table read by formatValueWithPrefix.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace GraphLib
{
	/// <summary>
	/// Various utilities
	/// </summary>
	public abstract class Utility
	{
		/// <summary>
		/// Uses only horizontal resolution; at 96 dpi one pixel is 25.4 / 96 ≈ 0.265 mm.
		/// </summary>
		public static float pixelToMillimeter(Graphics g, float value)
		{
			return value * (25.4f / g.DpiX);
		}

		public static int millimeterToPixel(Graphics g, float value)
		{
			return (int)(value * (g.DpiX / 25.4f));
		}

		/// <summary>
		/// When printing, widths below 6 are raised to 6; on screen the width passes through.
		/// </summary>
		public static int getWidth(int width, bool isPrint)
		{
			return isPrint ? Math.Max(width, 6) : width;
		}

		/// <summary>
		/// Non-finite values become NaN, INF or -INF. Other values get 11 decimals and an exponent
		/// of at least two digits, e.g. 1234.5 gives 1.23450000000e03.
		/// </summary>
		public static string toStringForCSV(double value)
		{
			if (Double.IsNaN(value)) {
				return "NaN";
			} else if (Double.IsPositiveInfinity(value)) {
				return "INF";
			} else if (Double.IsNegativeInfinity(value)) {
				return "-INF";
			} else {
				return value.ToString("0.00000000000e00");
			}
		}


		#region Validation

		public static bool isAcceptableValue(params double[] values)
		{
			foreach (double v in values) {
				if (Double.IsNaN(v) || Double.IsInfinity(v)) return false;
			}
			return true;
		}


		/// <summary>
		/// Drops leading exponent zeros, but the lookahead keeps the last digit, so 1.5e+005
		/// becomes 1.5e+5 and 2e-000 becomes 2e-0.
		/// </summary>
		public static string NormalizeExponential(string s)
		{
			return Regex.Replace(Regex.Replace(s, "e\\+0+(?=\\d)", "e+"), "e\\-0+(?=\\d)", "e-");
		}

		/// <summary>
		/// Any failure, including null or empty text, returns 0, so a real zero and bad input look
		/// alike; parseInt behaves the same.
		/// </summary>
		public static double parseDouble(string text)
		{
			try {
				return Double.Parse(text);
			} catch (Exception) {
				return 0.0;
			}
		}

		public static int parseInt(string text)
		{
			try {
				return int.Parse(text);
			} catch(Exception) {
				return 0;
			}
		}


		#endregion

		#region dialogs

		/// <summary>
		/// Returns keys "font" and "color", holding the user's choice on OK and the passed-in
		/// values otherwise.
		/// </summary>
		public static Hashtable FontSelectDialog(Font font, Color color)
		{
			using(FontDialog fontDialog = new FontDialog()) {
				fontDialog.Font = font;
				fontDialog.Color = color;
				fontDialog.MaxSize = 24;
				fontDialog.MinSize = 0;
				fontDialog.FontMustExist = true;
				fontDialog.ShowColor = true;
				fontDialog.ShowEffects = true;
				fontDialog.ShowHelp = true;
				fontDialog.ShowApply = true;
				fontDialog.ScriptsOnly = true;

				Hashtable result = new Hashtable();
				if (fontDialog.ShowDialog() == DialogResult.OK) {
					result["font"] = fontDialog.Font;
					result["color"] = fontDialog.Color;
					return result;
				}
				result["font"] = font;
				result["color"] = color;
				return result;
			}
		}

		public static Color ColorSelectDialog(Color initColor)
		{
			using (ColorDialog colorDialog = new ColorDialog()) {
				colorDialog.Color = initColor;
				colorDialog.AllowFullOpen = true;
				colorDialog.FullOpen = true;
				colorDialog.AnyColor = true;
				colorDialog.ShowHelp = true;
				if (colorDialog.ShowDialog() == DialogResult.OK) return colorDialog.Color;
			}
			return initColor;
		}

		#endregion

		#region Numeric utility

		/// <summary>
		/// Takes max before min: limit(12000, 10000, -10000) gives 10000.
		/// </summary>
		public static double limit(double value, double max, double min)
		{
			if (value > max) return max;
			if (value < min) return min;
			return value;
		}


		public static float distance(PointF p1, PointF p2)
		{
			double x = p1.X - p2.X;
			double y = p1.Y - p2.Y;
			return (float)Math.Sqrt(x*x + y*y);
		}


		/// <summary>
		/// Projects p onto the infinite line through beg and end, with t unclamped. For beg (0,0),
		/// end (10,0) and p (3,5), t = 0.3 gives (3,0); coincident endpoints return beg.
		/// </summary>
		public static PointF LinePoint(PointF beg, PointF end, PointF p)
		{ 
			float ux = end.X - beg.X;
			float uy = end.Y - beg.Y;
			if (!beg.Equals(end)) {
				double ul = ux * ux + uy * uy;
				double ut = ux * (beg.X-p.X) + uy*(beg.Y-p.Y);
				double t = -ut/ul;

				float xx = (float)(beg.X + ux * t);
				float xy = (float)(beg.Y + uy * t);
				return new PointF(xx, xy);
			} else {
				return new PointF(beg.X, beg.Y);
			}
		}


		public static double toRadian(double angle)
		{
			return angle / 180 * Math.PI;
		}

		public static double toDegree(double radian)
		{
			return radian / Math.PI * 180;
		}


		/// <summary>
		/// Rounds toward negative infinity: -2.5 truncates to -2, which differs from the input, so
		/// -3 is returned; -2.0 stays -2.
		/// </summary>
		public static double truncate(double value)
		{
			if (value >= 0) {
				return Math.Truncate(value);
			} else {
				double result = Math.Truncate(value);
				if (value == result) {
					return result;
				} else {
					return result - 1;
				}
			}
		}


		#endregion

		#region Generics utility

		public static T[] concatArray<T>(T[] array, T item)
		{
			T[] result = new T[array.Length + 1];
			array.CopyTo(result, 0);
			result[result.Length - 1] = item;
			return result;
		}


		public static void swap<T>(ref T value1, ref T value2)
		{
			T tmp = value1;
			value1 = value2;
			value2 = tmp;
		}

		#endregion

		public static void showErrorMessage(string message)
		{
			MessageBox.Show(message, Application.ProductName);
		}


		/// <summary>
		/// The floored decade is clamped to [-15, 9], keeping the index 0..8 inside prefixes. For
		/// 4700, decade 3 gives index 6, prefix k and factor 4.7; for 0.0025, decade -3 gives
		/// prefix m and 2.5. Zero returns "0" because its logarithm is -infinity.
		/// </summary>
		public static string formatValueWithPrefix(string format, double value) {
			if (value != 0) {
				double decade = Utility.truncate(Math.Log10(Math.Abs(value)));
				if (decade < -15) decade = -15;
				if (decade > 9) decade = 9;
				int index = ((int)decade + 15) / 3;
				string prefix = prefixes[index];
				double factor = value * Math.Pow(10, -(index - 5) * 3);
				return string.Format("{0:" + format + "}{1}", factor, prefix);
			} else {
				return "0";
			}
		}
		private static readonly string[] prefixes = new string[]{"f", "p", "n", "u", "m", "", "k", "M", "G"};
	}
}
