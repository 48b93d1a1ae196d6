/*
 * Base for resources that show a transferred-data chart image, building the chart handler URL from
 * the page's net object, the resource width and the subclass's DataType.
 */
using System;

using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TransferredDataResourceBase : BaseResourceControl 
    {
        #region Constants

        private const string ChartBuilderPath = @"/Orion/TrafficAnalysis/Utils/TransferredDataChartBuilder.ashx";

        #endregion

        public abstract DataType DataType { get; }
        
        public string ChartURL
        {
            get
            {
                // The Ticks value changes on every render, so each URL differs and a previously
                // cached image is not reused.
                return string.Format("{0}?NetObject={1}&Width={2}&DataType={3}&Rnd={4}", 
                    ChartBuilderPath, NetObject.NetObjectID, Resource.Width, DataType, DateTime.Now.Ticks);
            }
        }

        protected NetflowObject NetObject
        {
            get { return GetInterfaceInstance<INetflowObjectProvider>().NetflowObject; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // DataBind runs during init, so binding expressions such as those reading ChartURL are
            // evaluated when the control initializes.
            this.DataBind();
        }
    }    
}
