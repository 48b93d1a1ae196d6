/*
 * Builds the HTML for a Netflow view's time period header. That is the current period title, an
 * "(Adjusted)" marker, a hidden drop-down of preset periods, and two hidden forms for custom
 * relative and absolute periods. The markup calls functions from the NetflowMenus.js script it
 * includes, and it uses fixed element ids that those calls name. Each preset link re-encodes the
 * object's filter collection with a new TimePeriod. The custom forms post a base NetObject ID with
 * the trailing ";T:..." part removed, together with the view type, to CustomPeriodAction.asp.
 * Conversation objects get their IPRange in front of the filter ID so the resulting NetObject
 * keeps both endpoints.
 */
using System;
using System.Text;
using ValteMex.Netflow.Reporting;
using System.Text.RegularExpressions;

namespace NetflowCOMInterop
{
    internal class PeriodHTMLBuilder
    {

        /// <summary>
        /// {0} is the view name, {1} the escaped filter ID after the literal "N", and {2} the
        /// escaped period label.
        /// </summary>
        const string periodMenuItemTemplate = @"<tr><td class=""NodeList"" bgcolor=""#FFFFCC"" 
        onMouseOver=""this.style.backgroundColor='#EFEFEF';"" 
        onMouseOut=""this.style.backgroundColor='#FFFFCC';"">
    <b><a href=""/NetPerfMon/View.asp?View={0}&NetObject=N{1}"" >{2}</a></b></td></tr>";

        public static string BuildTimePeriodHTML(NetflowObject netObject)
        {
            return GetPeriodHTML(netObject);
        }

        private static string GetPeriodHTML(NetflowObject netObject)
        {
            StringBuilder retVal = new StringBuilder();

            retVal.Append(@"<script type=""text/javascript"" src=""/TrafficAnalysis/NetflowMenus.js"" > </script>");
            retVal.Append(@"<br /><img id=""PeriodDropDown"" src=""/NetPerfMon/images/Button.DropDown.gif"" onClick=""ShowPeriodMenu();"">&nbsp;");
            // The period string has "~" replaced by " to " for display, so "A~B" shows as "A to
            // B".
            retVal.Append(@"<b id=""PeriodTitle"">")
                .Append(System.Security.SecurityElement.Escape(netObject.Period.Replace("~", " to ")))
                .Append(@"</b>");

            if (netObject.TimePeriodIsAdjusted)
            {
                retVal.Append(@"<b class=""NodeList"" style=""color: #FF0000;"">&nbsp;(Adjusted)</b>");
            }

            // The two custom forms are emitted before the menu table. The table's items open them
            // by the ids 'CustomPeriodForm' and 'CustomAbsolutePeriodForm', so those ids must stay
            // in sync.
            retVal.Append(GetPeriodMenuHTML(netObject));


            return retVal.ToString();
        }

        private static string GetPeriodMenuHTML(NetflowObject netObject)
        {
            StringBuilder retVal = new StringBuilder();

            retVal.Append(BuildCustomRelativePeriodHTML(netObject));
            retVal.Append(BuildCustomAbsolutePeriodHTML(netObject));

            retVal.Append(@"<table id=""PeriodMenu"" style=""position:absolute;display:none;top:110px;left:50px;z-index:10000;border-collapse: collapse; border-style: solid; border-width: 1px;"" 
");
            retVal.Append(@"       onMouseOut=""HidePeriodMenu();""
");
            retVal.Append(@"       onMouseMove=""window.clearTimeout(PeriodMenuID);""
");
            retVal.Append(@"       cellspacing=""0""
");
            retVal.Append(@"       cellpadding=""2""
");
            retVal.Append(@"       border=""0"" >
");

            retVal.Append(PeriodMenuItemHTML("Last 5 Minutes", netObject));
            retVal.Append(PeriodMenuItemHTML("Last 15 Minutes", netObject));
            retVal.Append(PeriodMenuItemHTML("Last 30 Minutes", netObject));
            retVal.Append(PeriodMenuItemHTML("Last Hour", netObject));
            retVal.Append(@"<tr><td class=""NodeList"" bgcolor=""#FFFFCC"" 
        onMouseOver=""this.style.backgroundColor='#EFEFEF';"" 
        onMouseOut=""this.style.backgroundColor='#FFFFCC';"">
    <b><a href=""#"" onClick=""ShowCustomPeriodForm('CustomPeriodForm');return false;"" >Custom (Relative)</a></b></td></tr>");
            retVal.Append(@"<tr><td class=""NodeList"" bgcolor=""#FFFFCC"" 
        onMouseOver=""this.style.backgroundColor='#EFEFEF';"" 
        onMouseOut=""this.style.backgroundColor='#FFFFCC';"">
    <b><a href=""#"" onClick=""ShowCustomPeriodForm('CustomAbsolutePeriodForm');return false;"" >Custom (Absolute)</a></b></td></tr>");

            retVal.Append("</table>\n");

            return retVal.ToString();
        }

        /// <summary>
        /// Parses the object's FilterID into a new collection, replaces its Period with one built
        /// from the label, and links to the resulting FilterID. The label string itself must be one
        /// that TimePeriod accepts.
        /// </summary>
        private static string PeriodMenuItemHTML(string periodName, NetflowObject netObject)
        {
            FilterCollection filters = new FilterCollection(netObject.FilterID);
            filters.Period = new TimePeriod(periodName);
            string filterID = filters.FilterID;

            if (netObject.ViewType == "NetflowConversation")
            {
                // For a conversation, "C:a-b;" goes in front of the filter ID, so the link's
                // NetObject becomes "NC:a-b;<filterID>", the form the NetObjectID setter expects.
                filterID = ((NetflowConversation)netObject).IPRange + filterID;
            }

            return string.Format(periodMenuItemTemplate, netObject.ViewType, System.Security.SecurityElement.Escape(filterID), System.Security.SecurityElement.Escape(periodName));
        }

        private static string BuildCustomRelativePeriodHTML(NetflowObject netObject)
        {
            string IPRange = "";
            if (netObject.ViewType == "NetflowConversation")
            {
                IPRange = ((NetflowConversation)netObject).IPRange;
            }

            StringBuilder retVal = new StringBuilder();

            TimePeriod timePeriod = new TimePeriod(netObject.Period);
            // The regex removes ";T:" and everything after it from the end of the filter ID. For
            // example, "X;T:Last Hour" becomes "X", which leaves the base ID the form posts
            // together with the new period.
            string netObjID = "N" + IPRange + Regex.Replace(netObject.FilterID, @";T:.*$", string.Empty);

            retVal.Append(@"<div id=""CustomPeriodForm"" 
");
            retVal.Append(@"     style=""position:absolute; background-color:#FFFFCC; display:none; border-style: solid; border-width: 1px; padding: .1em .5em .1em .5em"" 
");
            retVal.Append(@"     onMouseOut=""HideCustomPeriodForm('CustomPeriodForm');""
");
            retVal.Append(@"     onKeyPress=""window.clearTimeout(CustomPeriodFormID);""
");
            retVal.Append(@"     onMouseMove=""window.clearTimeout(CustomPeriodFormID);"" >
");

            retVal.Append(@"<form method=""POST"" action=""/TrafficAnalysis/CustomPeriodAction.asp"">Last &nbsp;");
            retVal.Append(string.Format(@"<input type=""text"" size=""5"" name=""quantity"" value=""{0}"" />", timePeriod.RelativeQuantity));
            retVal.Append(string.Format(@"<input type=""hidden"" name=""baseNetObjectID"" value=""{0}"" />", System.Security.SecurityElement.Escape(netObjID)));
            retVal.Append(string.Format(@"<input type=""hidden"" name=""viewType"" value=""{0}"" />", netObject.ViewType));
            retVal.Append(@"<select size=""1"" name=""timeUnit"">");
            // Each unit option is selected when its word appears in the lower-cased period. "Last
            // 15 Minutes" selects Minutes and "Last Hour" selects Hours. A period with none of the
            // words selects nothing, so the browser shows the first option.
            retVal.Append(@"<option ").Append(netObject.Period.ToLowerInvariant().Contains("minute") ? "selected" : string.Empty).Append(">Minutes</option>");
            retVal.Append(@"<option ").Append(netObject.Period.ToLowerInvariant().Contains("hour") ? "selected" : string.Empty).Append(">Hours</option>");
            retVal.Append(@"<option ").Append(netObject.Period.ToLowerInvariant().Contains("day") ? "selected" : string.Empty).Append(">Days</option>");
            retVal.Append(@"<option ").Append(netObject.Period.ToLowerInvariant().Contains("month") ? "selected" : string.Empty).Append(">Months</option>");
            retVal.Append(@"</select>");
            retVal.Append(@"<input type=""submit"" value=""Go"" />");
            retVal.Append(@"</form>");
            retVal.Append(@"</div>");

            return retVal.ToString();
        }

        /// <summary>
        /// Same base ID and hidden fields as the relative form, but with start and end text boxes
        /// pre-filled from the current TimePeriod.
        /// </summary>
        private static string BuildCustomAbsolutePeriodHTML(NetflowObject netObject)
        {
            string IPRange = "";
            if (netObject.ViewType == "NetflowConversation")
            {
                IPRange = ((NetflowConversation)netObject).IPRange;
            }

            StringBuilder retVal = new StringBuilder();

            TimePeriod timePeriod = new TimePeriod(netObject.Period);
            string netObjID = "N" + IPRange + Regex.Replace(netObject.FilterID, @";T:.*$", string.Empty);

            retVal.Append(@"<div id=""CustomAbsolutePeriodForm"" 
");
            retVal.Append(@"     style=""position:absolute; background-color:#FFFFCC; display:none; border-style: solid; border-width: 1px; padding: .1em .5em .1em .5em"" 
");
            retVal.Append(@"     onMouseOut=""HideCustomPeriodForm('CustomAbsolutePeriodForm');""
");
            retVal.Append(@"     onKeyPress=""window.clearTimeout(CustomPeriodFormID);""
");
            retVal.Append(@"     onMouseMove=""window.clearTimeout(CustomPeriodFormID);"" >
");

            retVal.Append(@"<form method=""POST"" action=""/TrafficAnalysis/CustomPeriodAction.asp"">");
            // The times use DateTime.ToString() with the server's current culture, so the text
            // posted back is in that format.
            retVal.Append(string.Format(@"<input type=""text"" size=""18"" name=""startTime"" value=""{0}"" />", timePeriod.StartTime.ToString()));
            retVal.Append(@"&nbsp;To&nbsp;");
            retVal.Append(string.Format(@"<input type=""text"" size=""18"" name=""endTime"" value=""{0}"" />", timePeriod.EndTime.ToString()));
            retVal.Append(string.Format(@"<input type=""hidden"" name=""baseNetObjectID"" value=""{0}"" />", System.Security.SecurityElement.Escape(netObjID)));
            retVal.Append(string.Format(@"<input type=""hidden"" name=""viewType"" value=""{0}"" />", netObject.ViewType));
            retVal.Append(@"<input type=""submit"" value=""Go"" />");
            retVal.Append(@"</form>");
            retVal.Append(@"</div>");

            return retVal.ToString();
        }
    }
}
