<%@ Page Language="C#" %>
<%@ Register TagPrefix="igGauge" Namespace="Infragistics.WebUI.UltraWebGauge" Assembly="Ixnelia.WebUI.UltraWebGauge.v16.2" %>
<igGauge:GaugeImagePipe ID="Pipe" runat="server" />
