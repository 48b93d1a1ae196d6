/*
 * Describes a top-N resource for its chart and legend. It holds the reporting DAL, the key and
 * display column names, the link prefix, the summary view key and the caption and icon callbacks
 * passed in. It also holds display options that the constructor sets to defaults and callers may
 * override afterwards. Its default root-link builder asks LinkBuilder for a target from the
 * current Parameters and renders plain text when there is no target.
 */
using System;
using System.Web.UI;
using ValteMex.Netflow.Web.CoreCharts;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
	public class TopResourceDescriptor:IChartLegendDescriptor
	{
		public TopResourceDescriptor(ReportingDALBase reportingDAL, 
			string keyName, 
			string prefix,
			string itemDisplayName, 
			string summaryViewKey, 
            Func<object, string> getItemCaption,
            Func<object, string> getItemIconPath)
		{
			DAL = reportingDAL;
			KeyName = keyName;
			Prefix = prefix;
			ItemDisplayName = itemDisplayName;
			SummaryViewKey = summaryViewKey;
			GetItemCaption = getItemCaption;
            GetItemIconPath = getItemIconPath;

			// initialize defailt values
			Tx = true;
			Rx = true;
			ChartDataUnitTexts = ChartDU.DefaultText;
			DefaultAreaType = AreaChartType.StackAreaChart;
			AllowEditItemCount = true;
			Unit = DataType.Bytes;
			AllowPercentColumn = true;
            AlwaysShowUtilizationColumn = false;
			ResourceType = TopResourceBase.ResourceType.Unknown;
		    HideLinks = false;
            CustomColumnCaption = string.Empty;
            CustomColumnDataName = string.Empty;
            CustomMessage = string.Empty;
            HidePercentOfInterfaceSpeedOption = false;
	        // The default is the identity mapping; replace it to change the key used for item
	        // links.
	        ModifyKeyForItemLink = (key => key);

            ChartLegendFilePath = "~/Orion/TrafficAnalysis/CoreCharts/TopResourceCommonLegend.ascx";

			// GetRootLink is still null at this point, so the default is always installed; callers
			// replace it by setting the property afterwards.
			if (GetRootLink == null)
            {
                GetRootLink = (description, key) =>
                {
                    // Reads Parameters, ResourceType, SummaryViewKey and Prefix when each link is
                    // built, so later changes take effect and Parameters must be set by then.
                    // Description HTTP with target /x gives "<a href='/x'>HTTP</a>".
                    string target = LinkBuilder.GetLinkTarget(ModifyKeyForItemLink(key), SummaryViewKey, Prefix, Parameters.Filters, 
						ResourceType, Parameters.ViewType);

                    if (string.IsNullOrEmpty(target))
                        return string.Format("{0}", description);
                    return string.Format("<a href='{0}'>{1}</a>", target, description);
                };
            }
		}

	    public TopResourceParameters Parameters { get; set; }

		public ReportingDALBase DAL { get; private set; }

		public TopResourceBase.ResourceType ResourceType { get; set; }

		public bool Tx { get; set; }

		public bool Rx { get; set; }

		public ChartDU.ChartDataUnitText ChartDataUnitTexts { get; set; }

		public AreaChartType DefaultAreaType { get; set; }

		public bool AllowEditItemCount { get; set; }

		public DataType Unit { get; set; }

		public bool AllowPercentColumn;
	    public bool AlwaysShowUtilizationColumn;

		public string ItemDisplayName { get; set; }

		public string KeyName { get; set; }
		
		public string Prefix { get; set; }

		public bool DisplayTotalTraffic { get; set; }

		public string SummaryViewKey { get; set; }

		public string CustomColumnCaption { get; set; }

		public string CustomColumnDataName { get; set; }

        public string CustomMessage { get; set; }

        public bool HideLinks { get; set; }

		public bool HidePercentOfInterfaceSpeedOption { get; set; }

        public bool HidePercentOfTotalTrafficOption { get; set; }

		public string NotSupportedMessage;

		public Func<object, object, string> GetRootLink { get; set; }

		public Func<object,object> ModifyKeyForItemLink { get; set; }

		public Func<object, string> GetItemCaption { get; set; }

        public Func<object, string> GetItemIconPath { get; set; }
		
		public string DALTypeName
		{
			get
			{
				// Uses the runtime type of the DAL, so a subclass instance reports its own type
				// name.
				return DAL.GetType().AssemblyQualifiedName;
			}
		}

		public string ChartLegendFilePath { get; set; }
	}
}
