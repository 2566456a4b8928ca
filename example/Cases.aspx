<%@ Page Language="C#" %>
<%@ Register TagPrefix="igGauge" Namespace="Infragistics.WebUI.UltraWebGauge" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<script runat="server">
	// ?case=missing saves into a folder that does not exist; ?case=seq cycles three file names;
	// ?case=added adds a gauge in code on the first request, which view state keeps.
	void Page_Init(object sender, EventArgs e)
	{
		if (Request.QueryString["case"] == "missing")
			CaseGauge.DeploymentScenario.FilePath = "NoSuchFolder";
		else if (Request.QueryString["case"] == "seq")
			CaseGauge.DeploymentScenario.ImageURL = "GaugeImages/Seq#SEQNUM(3)_#CLIENT.#EXT";
	}

	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack && Request.QueryString["case"] == "added")
			CaseGauge.Gauges.Add(new Infragistics.UltraGauge.Resources.DigitalGauge { Text = "added" });
	}
</script>
<!DOCTYPE html>
<html>
<body>
<form id="form1" runat="server">
	<igGauge:UltraGauge ID="CaseGauge" runat="server" BitMapSize="100, 100" />
	<p id="gauges"><%= CaseGauge.Gauges.Count %> gauges</p>
</form>
</body>
</html>
