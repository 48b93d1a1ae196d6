<%@ Page Language="C#" EnableSessionState="True" %>
<%@ Register TagPrefix="chart" Namespace="ValteMex.Netflow.Web.Chart2" Assembly="ValteMex.Netflow.Web.Chart2" %>
<chart:SecureImagePipe runat="server" ID="pipe" />
