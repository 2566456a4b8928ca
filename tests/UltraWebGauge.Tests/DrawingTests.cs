/*
 * Draws gauges into 400 by 200 images and checks pixels, file signatures, RenderLabel calls and
 * tickmark counts. Needle finds the needle by sampling one pixel halfway out along an angle. Png
 * returns the saved bytes so that two drawings can be compared whole.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.UltraWebGauge;
using Xunit;

namespace UltraWebGauge.Tests
{
	public class DrawingTests
	{
		static readonly Size size = new Size(400, 200);

		static Bitmap Draw(UltraGauge control)
		{
			return (Bitmap)control.GetImage(GaugeImageType.Png, size);
		}

		static byte[] Png(UltraGauge control)
		{
			var stream = new MemoryStream();
			control.SaveTo(stream, GaugeImageType.Png, size);
			return stream.ToArray();
		}

		// The radial gauge's dial is centred at (100, 100) with a radius of 96; red marks the needle.
		static bool Needle(Bitmap image, double degrees)
		{
			double radians = degrees * Math.PI / 180;
			// Samples 48 pixels out, half the radius, at an angle measured clockwise from the
			// right, because image y grows downward.
			Color c = image.GetPixel((int)(100 + 48 * Math.Cos(radians)), (int)(100 + 48 * Math.Sin(radians)));
			return c.R > 2 * c.G;
		}

		[Fact]
		public void SaveToFileDrawsNeedleBarAndShadowWhereTheyLie()
		{
			var control = Gauges.Build();
			control.Annotations.Add(new BoxAnnotation { Text = "Speed", Bounds = new Rectangle(5, 5, 60, 20) });
			control.Effects.Add(new ShadowGaugeEffect());
			string file = Path.GetTempFileName();
			try
			{
				control.SaveTo(file, GaugeImageType.Png, size);
				// The file is read into memory first because a Bitmap opened from a file keeps the
				// file locked, and the later SaveTo and Delete would then fail.
				using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
				{
					// 25 lies a quarter along from 135 to 405 degrees, 75 three quarters.
					Assert.True(Needle(image, 202.5));
					Assert.False(Needle(image, 337.5));
					// The bar fills the track (x 220 to 380) up to three quarters.
					Assert.Equal(Color.SteelBlue.ToArgb(), image.GetPixel(330, 40).ToArgb());
					// Three quarters of the 160 pixel track ends at x 340, so x 330 is filled and
					// x 350 is not.
					Assert.Equal(Color.WhiteSmoke.ToArgb(), image.GetPixel(350, 40).ToArgb());
					// The shadow shows see-through just past the dial's lower right edge.
					Assert.InRange(image.GetPixel(170, 170).A, 1, 254);
				}
				Gauges.Needle(control).Value = 75;
				control.SaveTo(file, GaugeImageType.Png, size);
				using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
				{
					Assert.False(Needle(image, 202.5));
					Assert.True(Needle(image, 337.5));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Theory]
		[InlineData(GaugeImageType.Png, 0x89)]
		[InlineData(GaugeImageType.Jpg, 0xFF)]
		[InlineData(GaugeImageType.Bmp, 'B')]
		[InlineData(GaugeImageType.Gif, 'G')]
		public void SaveToStreamAndGetImageGiveTheAskedTypeAndSize(GaugeImageType type, int firstByte)
		{
			var control = Gauges.Build();
			var stream = new MemoryStream();
			control.SaveTo(stream, type, new Size(120, 80));
			// The first byte is the format's signature: 0x89 for PNG, 0xFF for JPEG, B for BMP and
			// G for GIF.
			Assert.Equal(firstByte, stream.ToArray()[0]);
			// SaveTo leaves the stream at its end, so it is rewound before the image is read back.
			stream.Position = 0;
			using (var image = Image.FromStream(stream))
			{
				Assert.Equal(new Size(120, 80), image.Size);
			}
			using (var image = control.GetImage(type, new Size(90, 60)))
			{
				Assert.Equal(new Size(90, 60), image.Size);
			}
		}

		[Fact]
		public void RenderLabelIsRaisedOncePerLabelAndItsTextIsDrawn()
		{
			var control = Gauges.Build();
			byte[] plain = Png(control);
			var values = new List<object>();
			control.RenderLabel += (sender, e) => { values.Add(e.Value); e.Text += "%"; };
			// The percent sign the handler adds changes the image bytes, which shows that the
			// label text comes from the event.
			Assert.NotEqual(plain, Png(control));
			// Eleven labels, 0 to 100, on the radial scale and again on the linear one.
			Assert.Equal(22, values.Count);
			Assert.Equal(10d, values[1]);
			Assert.Equal(100d, values[21]);
		}

		[Theory]
		[InlineData(1, 0.1, 11)]
		[InlineData(100, 30, 4)]
		[InlineData(100, 0, 0)]
		public void TickmarksRunFromMinimumToMaximumAtTheInterval(double maximum, double interval, int labels)
		{
			var control = new UltraGauge();
			var gauge = new LinearGauge();
			var scale = new LinearGaugeScale();
			scale.Axis.Maximum = maximum;
			scale.Axis.TickmarkInterval = interval;
			gauge.Scales.Add(scale);
			control.Gauges.Add(gauge);
			var values = new List<object>();
			control.RenderLabel += (sender, e) => values.Add(e.Value);
			Draw(control).Dispose();
			// 0 to 1 by 0.1 gives eleven labels; 0 to 100 by 30 gives 0, 30, 60 and 90 and leaves
			// out 100; an interval of 0 gives none.
			Assert.Equal(labels, values.Count);
		}

		[Fact]
		public void MarkupTextValuesMapWithTheInvariantCulture()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				var control = Gauges.Build();
				Gauges.Needle(control).Value = "62.5";
				Gauges.Bar(control).Value = "37.5";
				// Under de-DE the comma is the decimal separator, so the strings only match the
				// drawing of 62.5 and 37.5 when they are read with the invariant culture.
				Assert.Equal(Png(Gauges.Build(62.5, 37.5)), Png(control));
			}
			finally
			{
				// The culture is restored so that later tests run under the original one.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void PercentBoundsTakeThatShareOfTheImage()
		{
			var control = new UltraGauge();
			// 25 and 50 percent of 400 by 200 put the corner at (100, 100), and 50 percent of each
			// side makes the gauge 200 by 100.
			control.Gauges.Add(new DigitalGauge { Bounds = new Rectangle(25, 50, 50, 50), BoundsMeasure = Measure.Percent });
			using (var image = Draw(control))
			{
				// The display covers x 100 to 299 and y 100 to 199 (the fill may take one pixel more).
				Assert.Equal(255, image.GetPixel(100, 100).A);
				Assert.Equal(255, image.GetPixel(299, 199).A);
				Assert.Equal(0, image.GetPixel(99, 150).A);
				// The check uses 302 and not 300 to leave room for the one extra pixel the fill
				// may take.
				Assert.Equal(0, image.GetPixel(302, 150).A);
				Assert.Equal(0, image.GetPixel(200, 98).A);
			}
		}
	}
}
