using FlowDirectionType = ValteMex.Netflow.Reporting.Common.Filters.FlowDirectionFilter.FlowDirectionType;

namespace ValteMex.Netflow.Reporting
{
    public partial class FilterCollection
    {
        /// <summary>
        /// The directions the flows are taken in, as the "FD:" filter gives them (Ingress, Egress or
        /// Both); Both without one. Set for the filters of the web reporting generation's objects.
        /// </summary>
        public FlowDirectionType FlowDirection
        {
            get
            {
                return (_ingress ? FlowDirectionType.Ingress : 0) |
                       (_egress ? FlowDirectionType.Egress : 0);
            }
            set
            {
                _ingress = (value & FlowDirectionType.Ingress) != 0;
                _egress = (value & FlowDirectionType.Egress) != 0;
            }
        }
    }
}
