/*
 * Base for resources that show the unique-visitors chart image for the page's net object, sized by
 * the resource width.
 */
using System;

using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class UniqueVisitorsResourceBase : BaseResourceControl
    {
        #region Constants
        private const string ChartBuilderPath = @"/Orion/TrafficAnalysis/Utils/UniqueVisitorsChartBuilder.ashx";
        #endregion
        
        public string ChartURL
        {
            get
            {
                // Rnd carries the current ticks, so each rendered URL is distinct.
                return string.Format("{0}?NetObject={1}&Width={2}&Rnd={3}", ChartBuilderPath, NetObject.NetObjectID, Resource.Width, DateTime.Now.Ticks);
            }
        }

        protected NetflowObject NetObject
        {
            // The net object comes from whatever page host implements INetflowObjectProvider.
            get { return GetInterfaceInstance<INetflowObjectProvider>().NetflowObject; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Binding in OnInit evaluates binding expressions such as ChartURL when the control
            // initializes.
            this.DataBind();
        }

    }    
}
