<%@ Page Language="C#" %>
<%@ Register TagPrefix="igGauge" Namespace="Infragistics.WebUI.UltraWebGauge" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<%@ Register TagPrefix="igGaugeProp" Namespace="Infragistics.UltraGauge.Resources" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<script runat="server">
	// Each postback of the button raises the needle by 10, back to 0 past the maximum.
	void Raise_Click(object sender, EventArgs e)
	{
		RadialGaugeMarker needle = ((RadialGauge)Gauge1.Gauges[0]).Scales[0].Markers[0];
		double value = Convert.ToDouble(needle.Value, System.Globalization.CultureInfo.InvariantCulture) + 10;
		needle.Value = value > 100 ? 0 : value;
	}

	// A click on the dial moves the needle to the click and shows where it hit on the digital
	// gauge; a refresh with no click, such as the timer's, shows the server's time.
	void Gauge1_AsyncRefresh(object sender, RefreshEventArgs e)
	{
		HitTest hit = e.HitTest;
		RadialGauge dial = (RadialGauge)Gauge1.Gauges[0];
		DigitalGauge display = (DigitalGauge)Gauge1.Gauges[2];
		if (!hit.IsInside(dial))
		{
			display.Text = DateTime.Now.ToString("HH:mm:ss");
			return;
		}
		RadialGaugeScale scale = dial.Scales[0];
		double angle = hit.GetAngle(dial);
		// The scale sweeps clockwise from its start angle, as the dial is drawn.
		double share = ((angle - scale.StartAngle) % 360 + 360) % 360 / (scale.EndAngle - scale.StartAngle);
		if (share <= 1)
			scale.Markers[0].Value = Math.Round(scale.Axis.Minimum + share * (scale.Axis.Maximum - scale.Axis.Minimum));
		display.Text = hit.X + "," + hit.Y + " " + Math.Round(angle);
	}
</script>
<!DOCTYPE html>
<html>
<head>
	<title>Gauge</title>
	<script type="text/javascript">
		function gaugeClicked(oGauge, oEvent, x, y)
		{
			document.getElementById("clicked").innerHTML = "Clicked at " + x + ", " + y;
		}
	</script>
</head>
<body>
<form id="form1" runat="server">
	<igGauge:UltraGauge ID="Gauge1" runat="server" Width="400px" Height="300px" BitMapSize="400, 300"
		BackColor="White" ImageAltFormatString="{0} gauge ({1})" RefreshInterval="5000"
		OnAsyncRefresh="Gauge1_AsyncRefresh">
		<Gauges>
			<igGaugeProp:RadialGauge Bounds="0, 0, 50, 100" BoundsMeasure="Percent">
				<Scales>
					<igGaugeProp:RadialGaugeScale StartAngle="135" EndAngle="405">
						<Axis Minimum="0" Maximum="100" TickmarkInterval="10" />
						<Markers>
							<igGaugeProp:RadialGaugeMarker Value="30" />
						</Markers>
					</igGaugeProp:RadialGaugeScale>
				</Scales>
			</igGaugeProp:RadialGauge>
			<igGaugeProp:LinearGauge Bounds="50, 10, 50, 30" BoundsMeasure="Percent">
				<Scales>
					<igGaugeProp:LinearGaugeScale>
						<Axis Minimum="0" Maximum="100" TickmarkInterval="20" />
						<Markers>
							<igGaugeProp:LinearGaugeMarker Value="65" />
						</Markers>
					</igGaugeProp:LinearGaugeScale>
				</Scales>
			</igGaugeProp:LinearGauge>
			<igGaugeProp:DigitalGauge Text="12:00:00" Bounds="50, 50, 50, 20" BoundsMeasure="Percent" />
		</Gauges>
		<Annotations>
			<igGaugeProp:BoxAnnotation Text="Engine" Bounds="55, 80, 40, 12" BoundsMeasure="Percent" />
		</Annotations>
		<Effects>
			<igGaugeProp:ShadowGaugeEffect />
		</Effects>
		<ClientSideEvents Click="gaugeClicked" />
	</igGauge:UltraGauge>
	<p><asp:Button ID="Raise" runat="server" Text="Raise the needle by 10" OnClick="Raise_Click" /></p>
	<p id="clicked"></p>
	<p id="needle">Needle at <%= ((RadialGauge)Gauge1.Gauges[0]).Scales[0].Markers[0].Value %></p>
</form>
</body>
</html>
