/*
 * Exercises the scale and data-type layer: which data each scale accepts, mapping to and from the
 * 0–1 range, the tick values a scale enumerates, and equality of axis templates. Ranges are given
 * upper bound first.
 */
using System.Collections.Generic;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class ScaleTests
	{
		private static List<double> ticks(Scale scale)
		{
			List<double> result = new List<double>();
			foreach (double value in scale) result.Add(value);
			return result;
		}

		/// <summary>
		/// Builds points at 10, 20, 30 Hz and so on with the given gains and a 90 degree phase, so
		/// operated(1, 0, 2) puts the zero gain at 20 Hz.
		/// </summary>
		private static MeasuredData operated(params double[] gains)
		{
			MeasuredDataContent.OperatedData[] data = new MeasuredDataContent.OperatedData[gains.Length];
			for (int i = 0; i < gains.Length; i++) data[i] = new MeasuredDataContent.OperatedData(10 * (i + 1), gains[i], 90);
			return new MeasuredData(new MeasuredDataContentOperated(data), null);
		}

		[Fact]
		public void LogAndDecibelRejectValuesAtOrBelowZero()
		{
			// A single zero gain makes the log and decibel operators reject the whole set, while
			// linear still takes it.
			MeasuredData data = operated(1, 0, 2);
			Assert.False(new DataOperator(new DataTypeGain(), new ScaleLog()).isAcceptable(data));
			Assert.False(new DataOperator(new DataTypeGain(), new ScaleDecibel()).isAcceptable(data));
			Assert.True(new DataOperator(new DataTypeGain(), new ScaleLinear()).isAcceptable(data));
			// The log scale refuses a range reaching down to zero, and linear refuses one of zero
			// width.
			Assert.False(new ScaleLog().isAcceptableRange(10, 0));
			Assert.False(new ScaleLinear().isAcceptableRange(1, 1));
			Assert.True(new ScaleLinear().isAcceptableRange(1, -1));
		}

		[Fact]
		public void DecibelShowsTwentyLog10AndItsUnit()
		{
			DataOperator o = new DataOperator(new DataTypeGain(), new ScaleDecibel());
			// Gain 0.1 gives 20·log10(0.1) = −20 dB.
			Assert.Equal(-20, o.getValue(new MeasuredDataContent.OperatedData(1, 0.1, 0)), 9);
			Assert.Equal("dB", Axis.getUnit(true, null, new DataTypeGain(), new ScaleDecibel()));
			Assert.Equal("Ω", Axis.getUnit(false, null, new DataTypeGainRealPart(), new ScaleLinear()));
			Assert.Equal("deg", Axis.getUnit(false, null, new DataTypePhase(), new ScaleLinear()));
		}

		[Fact]
		public void RealAndImaginaryPartsFollowGainAndPhase()
		{
			Data point = new MeasuredDataContent.OperatedData(1, 2, 90);
			// Phase is in degrees: gain 2 at 90° gives real 2·cos 90° = 0 and imaginary 2·sin 90°
			// = 2.
			Assert.Equal(0, new DataTypeGainRealPart().getValue(point), 9);
			Assert.Equal(2, new DataTypeGainImaginaryPart().getValue(point), 9);
			Assert.Equal(-2, new DataTypeGainImaginaryPartNegative().getValue(point), 9);
		}

		[Fact]
		public void NormalizeAndItsInverseMeet()
		{
			Scale log = new ScaleLog();
			log.setRange(1000, 10);
			// log10(100) is 2, halfway between 1 and 3; linearly, (2.5 + 5) / 10 = 0.75.
			Assert.Equal(0.5, log.normalize(100), 9);
			Assert.Equal(100, log.normalizeInverse(0.5), 6);
			Scale linear = new ScaleLinear();
			linear.setRange(5, -5);
			Assert.Equal(0.75, linear.normalize(2.5), 9);
			Assert.Equal(2.5, linear.normalizeInverse(0.75), 9);
		}

		[Fact]
		public void TicksAreStepMultiplesOrDecadesWithinTheRange()
		{
			Scale linear = new ScaleLinear();
			linear.setRange(1.1, -0.25);
			linear.UseAutoStep = false;
			linear.Step = 0.5;
			// Only multiples of 0.5 inside −0.25..1.1 appear, so −0.5 and 1.5 are left out; the
			// log scale yields the whole decades inside 5..20000.
			Assert.Equal(new double[] { 0, 0.5, 1 }, ticks(linear));
			Scale log = new ScaleLog();
			log.setRange(20000, 5);
			Assert.Equal(new double[] { 10, 100, 1000, 10000 }, ticks(log));
		}

		[Fact]
		public void AutomaticStepIsOneTwoOrFiveTimesAPowerOfTen()
		{
			Scale scale = new ScaleLinear();
			Assert.Equal(5, scale.calcDefaultStep(40, 0), 9);
			Assert.Equal(0.2, scale.calcDefaultStep(1.3, 0), 9);
			Assert.Equal(1, scale.calcDefaultStep(3, -3), 9);
			Assert.True(double.IsNaN(scale.calcDefaultStep(double.NaN, 0)));
			scale.setRange(40, 0);
			// With the automatic step of 5 over 0..40, the ticks are 0, 5, ..., 40, nine in all.
			Assert.Equal(9, ticks(scale).Count);
		}

		[Fact]
		public void ExponentsLoseTheirLeadingZerosButKeepTheirLastDigit()
		{
			Assert.Equal("1.5e+0", Utility.NormalizeExponential("1.5e+00"));
			Assert.Equal("2e-7", Utility.NormalizeExponential("2e-007"));
		}

		[Fact]
		public void TemplatesAreFoundAgainByTheirAxes()
		{
			// Equality compares the three axes, so a template matches a plain AxisSet built from
			// the same types and scales.
			Assert.Equal(new AxisSetFGdBP(), new AxisSet(new Axis(new DataTypeFrequency(), new ScaleLog()),
				new Axis(new DataTypeGain(), new ScaleDecibel()), new Axis(new DataTypePhase(), new ScaleLinear())));
			Assert.NotEqual<AxisSet>(new AxisSetFGdBP(), new AxisSetFGP());
			Assert.NotEqual<DataType>(new DataTypeGain(), new DataTypeGainRealPart());
			Assert.True(new DataTypeFrequency().Equals("Frequency"));
		}
	}
}
