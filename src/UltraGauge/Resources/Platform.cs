using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Maps the gauge's settings onto the drawing platform.
	/// </summary>
	internal static class Platform
	{
		public static ImageFormat GetImageFormat(GaugeImageType imageType)
		{
			switch (imageType)
			{
				case GaugeImageType.Jpg:
					return ImageFormat.Jpeg;
				case GaugeImageType.Bmp:
					return ImageFormat.Bmp;
				case GaugeImageType.Gif:
					return ImageFormat.Gif;
				default:
					return ImageFormat.Png;
			}
		}
	}

	/// <summary>
	/// Angle and placement arithmetic.
	/// </summary>
	internal static class Geometry
	{
		public static double RadianToDegree(double radians)
		{
			return radians * 180 / Math.PI;
		}

		/// <summary>
		/// Brings an angle in degrees into the range from 0 up to 360.
		/// </summary>
		public static double SimplifyAngle(double degrees)
		{
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		/// <summary>
		/// The point at a distance from a centre in a direction given in degrees clockwise from the right.
		/// </summary>
		public static PointF Polar(PointF centre, float radius, double degrees)
		{
			double radians = degrees * Math.PI / 180;
			return new PointF(centre.X + radius * (float)Math.Cos(radians), centre.Y + radius * (float)Math.Sin(radians));
		}

		/// <summary>
		/// Places bounds in an image: Left and Top place them, a Width or Height of 0 or less
		/// takes the whole image's, and Percent scales all four by the image size.
		/// </summary>
		public static Rectangle Place(Rectangle bounds, Measure measure, Size imageSize)
		{
			int left = bounds.Left, top = bounds.Top, width = bounds.Width, height = bounds.Height;
			if (measure == Measure.Percent)
			{
				left = left * imageSize.Width / 100;
				top = top * imageSize.Height / 100;
				width = width * imageSize.Width / 100;
				height = height * imageSize.Height / 100;
			}
			if (width <= 0)
				width = imageSize.Width;
			if (height <= 0)
				height = imageSize.Height;
			return new Rectangle(left, top, width, height);
		}
	}

	/// <summary>
	/// Text drawing defaults.
	/// </summary>
	internal static class Text
	{
		public static readonly Font FONT_DEFAULT = new Font(FontFamily.GenericSansSerif, 8.25f);
	}
}
