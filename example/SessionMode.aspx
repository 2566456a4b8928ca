<%@ Page Language="C#" %>
<%@ Register TagPrefix="igGauge" Namespace="Infragistics.WebUI.UltraWebGauge" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<%@ Register TagPrefix="igGaugeProp" Namespace="Infragistics.UltraGauge.Resources" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<!DOCTYPE html>
<html>
<head><title>Gauge kept in the session</title></head>
<body>
<form id="form1" runat="server">
	<igGauge:UltraGauge ID="SessionGauge" runat="server" BitMapSize="300, 300" BackColor="White">
		<DeploymentScenario Mode="Session" />
		<Gauges>
			<igGaugeProp:RadialGauge>
				<Scales>
					<igGaugeProp:RadialGaugeScale>
						<Axis Minimum="0" Maximum="100" />
						<Markers>
							<igGaugeProp:RadialGaugeMarker Value="70" />
						</Markers>
					</igGaugeProp:RadialGaugeScale>
				</Scales>
			</igGaugeProp:RadialGauge>
		</Gauges>
	</igGauge:UltraGauge>
</form>
</body>
</html>
