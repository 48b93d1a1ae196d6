<%@ Application Language="C#" Inherits="NetFlowExample.Global" %>
