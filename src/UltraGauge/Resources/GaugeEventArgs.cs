using System;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// The label a scale is about to draw; the text a handler leaves is drawn.
	/// </summary>
	public class RenderLabelEventArgs : EventArgs
	{
		private readonly object value;
		private string text;

		public RenderLabelEventArgs(object value, string text)
		{
			this.value = value;
			this.text = text;
		}

		/// <summary>
		/// The value on the scale the label stands for.
		/// </summary>
		public object Value
		{
			get { return this.value; }
		}

		/// <summary>
		/// The text drawn for the label.
		/// </summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}
	}

	/// <summary>
	/// The item added to a gauge collection.
	/// </summary>
	public class GaugeCollectionItemAddedEventArgs : EventArgs
	{
	}
}
