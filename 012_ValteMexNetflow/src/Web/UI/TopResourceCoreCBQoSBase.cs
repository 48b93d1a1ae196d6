using ValteMex.Netflow.Common;
using ValteMex.Netflow.Contracts;
using ValteMex.Netflow.Strings;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web.UI;
using System;
using System.Collections.Generic;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// Provides basic functionality to top chart of CBQoS
    /// </summary>
    public abstract class TopResourceCoreCBQoSBase : TopResourceCoreChartBase
    {
        /// <summary>
        /// Gets the Stats ID. 
        /// </summary>
        public abstract string StatsID { get; }

        /// <summary>
        /// Gets IEnumerable of type IInterfaceProvider
        /// </summary>
        public override IEnumerable<Type> RequiredInterfaces
        {
            // The resource is only usable on views that supply an interface.
            get { return new [] {typeof (IInterfaceProvider)}; }
        }

        /// <summary>
        /// Returns resource parameters for CBQoS chart
        /// </summary>
        protected override TopResourceParameters GetResourceParameters(TopResourceDescriptor descriptor, TopResourceProperties properties, bool fillNetObjectAndFilters)
        {
            return new TopCbqosResourceParameters(this, descriptor, properties, fillNetObjectAndFilters);
        }

        /// <summary>
        /// Creates a new instance of the class.
		/// </summary>
        protected TopResourceCoreCBQoSBase()
        {
        }

        /// <summary>
        /// Creates a new instance of resource descriptor for CBQoS chart
        /// </summary>
        protected override TopResourceDescriptor GetDescriptor()
        {
            // The statistics source is bound to the derived class's StatsID, so each subclass
            // charts a different CBQoS statistic with the same descriptor layout.
            var statistics = new CBQoSDAL() { StatsId = StatsID };
            // Class rows are keyed by ClassID and named by ClassName; the empty lambdas give every
            // item and key an empty link or tooltip text.
            return new TopResourceDescriptor(
                statistics, 
                "ClassID",
                "CCM",
                "ClassName", 
                string.Empty, 
                item => string.Empty, 
                key => string.Empty)
            {
                ResourceType = ResourceType.CBQoS,
                ChartLegendFilePath = "~/Orion/TrafficAnalysis/CoreCharts/CBQoSLegend.ascx",
                AlwaysShowUtilizationColumn = true,
                AllowEditItemCount = false,
                CustomMessage = Resources.NTALIBCODE_MK0_1
            };
        }

        /// <summary>
        /// Provides some additional CBQoS-related top resource parameters
        /// </summary>
        protected class TopCbqosResourceParameters : TopResourceParameters
        {
            /// <summary>
            /// To initialize filter settings to the default CBQoS flow direction
            /// </summary>
            public TopCbqosResourceParameters(BaseResourceControl resourceControl, TopResourceDescriptor descriptor,
                                              TopResourceProperties properties, bool fillNetObjectAndFilters)
                : base(resourceControl, descriptor, properties, fillNetObjectAndFilters)
            {
                // Filters can be null when the parameters are built without net object and
                // filters, so the default is skipped then.
                if (Filters != null && !Filters.FlowDirectionIsSetManually)
                {
                    // Applies the global default CBQoS direction only when the user has not picked
                    // one, so a manual choice is never overwritten. Enum.Parse throws if the
                    // stored setting is not a member name of FlowDirectionType.
                    Filters.FlowDirection = (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultCbqosFlowDirection);
                }
            }

            /// <summary>
            /// Reads Node and Interface from the net object, so this expects an interface-level
            /// object; a net object without an interface would fail here.
            /// </summary>
            protected override bool GetIsAllowed(NetflowObject netObject)
            { return CBQoSDAL.IsCBQoSEnabled(netObject.Node.NodeID, netObject.Interface.InterfaceID); }

            protected override int GetItemCount(TopResourceProperties properties, int defaultItemCount)
            {
                // The passed default is always replaced by -1 before the base call, so the
                // caller's default item count never reaches the base logic; this pairs with
                // AllowEditItemCount being false in the descriptor.
                defaultItemCount = -1;
                return base.GetItemCount(properties, defaultItemCount);
            }
        }
    }
}
