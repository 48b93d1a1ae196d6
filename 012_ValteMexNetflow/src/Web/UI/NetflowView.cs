/*
 * Base view for Netflow pages that exposes the current net object as a NetflowObject and builds a
 * link to the same page without its filters.
 */
using System;
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.UI;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class NetflowView : OrionView
    {
        public virtual NetflowObject NetflowObject
        {
            get
            {
                return NetObject as NetflowObject;
            }
        }

        protected DateTime _start;

        /// <summary>
        /// Needs NetflowObject to be non-null, and it is null whenever NetObject is not a
        /// NetflowObject.
        /// </summary>
        public string UnfilteredViewLink
        {
            get
            {
                return string.Format("{0}?NetObject={1}", this.ViewInfo.PagePath, NetflowObject.UnfilteredNetObjectID);
            }
        }

        protected static readonly Log myLog = new Log();
    }
}
