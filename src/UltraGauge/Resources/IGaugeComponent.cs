/*
 * Contract for a control that hosts gauges. It supplies bounds, smoothing and text-rendering
 * settings, design-mode state and the effect, gauge and annotation collections, and accepts
 * Invalidate requests and label-render callbacks; every property is get-only.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Defines a component that hosts gauges.
	/// </summary>
	public interface IGaugeComponent
	{
		void Invalidate();

		ISite Site
		{
			get;
		}

		Rectangle Bounds
		{
			get;
		}

		string Version
		{
			get;
		}

		SmoothingMode SmoothingMode
		{
			get;
		}

		TextRenderingHint TextRenderingHint
		{
			get;
		}

		GaugeEffectCollection Effects
		{
			get;
		}

		GaugeCollection Gauges
		{
			get;
		}

		GaugeAnnotationCollection Annotations
		{
			get;
		}

		void OnRenderLabel(RenderLabelEventArgs e);

		bool DesignMode
		{
			get;
		}
	}
}
