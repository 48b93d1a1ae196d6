<%@ Page Language="C#" Inherits="NetFlowExample.DomainDetailsPage" %>
<%@ Register TagPrefix="nta" Namespace="ValteMex.Netflow.Web.UI" Assembly="ValteMex.Netflow.Web" %>
<html>
<head runat="server"><title>Domain details</title></head>
<body>
<form runat="server">
  <h1><%= NetflowObject.Name %></h1>
  <p>Period: <%= NetflowObject.Period %> &middot; <a href="<%= UnfilteredViewLink %>">without other filters</a></p>
  <nta:DomainResourceHost runat="server" ID="host" />
</form>
</body>
</html>
