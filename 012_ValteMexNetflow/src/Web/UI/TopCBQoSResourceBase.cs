/*
 * Base for top-N CBQoS resources. It configures the shared top-resource machinery with CBQoS key,
 * prefix and view type, and with a CBQoSDAL tied to the subclass's StatsID. The resource is shown
 * only when CBQoS is enabled for the current node and interface. Before base initialization it
 * applies the global default CBQoS flow direction unless a direction was set manually. The item
 * count is unlimited and users cannot edit it.
 */
using System;
using System.Collections.Generic;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Strings;
using ValteMex.Netflow.Web.Reporting;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web;
using ValteMex.Netflow.Common;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopCBQoSResourceBase : TopUnifiedResourceBase
    {
        public abstract string StatsID { get; }

        public TopCBQoSResourceBase()
        {
            AllowedUnlimitedItemCount = true;
            AllowEditItemCount = false;
            DefaultItemCount = -1;
        }

        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit so base initialization sees the chosen direction; Enum.Parse
            // throws if the setting is not a valid direction name.
            if (!GetFilters.FlowDirectionIsSetManually)
            {
                GetFilters.FlowDirection = 
                    (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultCbqosFlowDirection);
            }

            base.OnInit(e);
        }

        public override string KeyName
        {
            get { return "ClassID"; }
        }

        public override string Prefix
        {
            get { return "CCM"; }
        }

        public override string ItemDisplayName
        {
            get { return "ClassName"; }
        }

        public override string ReportViewType
        {
            get
            {
                return "CBQoS";
            }
        }

        protected override TopResourceBase.ResourceType GetResourceType()
        {
            return TopResourceBase.ResourceType.CBQoS;
        }

        public override string SummaryViewKey
        {
            get { return string.Empty; }
        }

        protected override ReportingDALBase DAL
        {
            get
            {
                // A new DAL carrying the subclass's StatsID is created on each read of this
                // property.
                var dal = new CBQoSDAL{StatsId = StatsID};
                return dal;
            }
        }

        public override IEnumerable<Type> RequiredInterfaces
        {
            get { return new[] { typeof(IInterfaceProvider) }; }
        }

        protected override bool IsAllowed()
        {
            // Needs a net object with both a node and an interface, matching the single required
            // interface provider.
            return CBQoSDAL.IsCBQoSEnabled(NetObject.Node.NodeID, NetObject.Interface.InterfaceID);
        }

        public virtual string CustomNoDataMessage
        {
            get { return Resources.NTALIBCODE_MK0_1; }
        }
    }
}
