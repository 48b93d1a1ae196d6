<%@ Page Language="C#" Inherits="NetFlowExample.SummaryPage" %>
<%@ Register TagPrefix="ex" Namespace="NetFlowExample" Assembly="NetFlowExample" %>
<html>
<head runat="server"><title>Traffic summary</title></head>
<body>
<form runat="server">
  <h1><%= NetflowObject.Name %></h1>
  <p><a href="<%= GetURLForFilterID("T:Today;FD:Both") %>">Today</a></p>
  <ex:SummaryTopApplications runat="server" ID="topApps" />
</form>
</body>
</html>
