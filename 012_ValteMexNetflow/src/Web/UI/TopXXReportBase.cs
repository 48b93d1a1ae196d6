/*
 * Base user control for the top-N reports: it holds chart settings, the net object and the
 * ReportingDS data set that derived classes read, and prepares a top table for display through
 * GroomTopTable. Derived classes supply the view type and net-object prefix, which PagePath and
 * BuildLinkTarget combine into drill-down links. GroomTopTable reads AppendUtilizations,
 * AppendColors and the colour-key settings, so a derived class changes those before calling it.
 */
using System;
using System.Web.UI;
using System.Data;
using System.ComponentModel;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopXXReportBase : UserControl
    {
        NetflowObject _netObject = null;
        string _pagePath;
        ChartType _chartType;
        ChartStyle _chartStyle;
        int _reportWidth;

        public ReportingDS DataSource;

        /// <summary>
        /// Sets the defaults: no utilization column, legend colours on, coloured by TotalBytes in
        /// descending order; the DefaultValue attributes below only describe these values.
        /// </summary>
        public TopXXReportBase()
        {
            this.AppendUtilizations = false;
            this.AppendColors = true;
            this.ColorKeyColumn = "TotalBytes"; 
            this.ColorKeyColumnOrderASC = false;
        }

        #region public properties to manipulate charts

        [PersistenceMode(PersistenceMode.Attribute)]
        public ChartType ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public ChartStyle ChartStyle
        {
            get { return _chartStyle; }
            set { _chartStyle = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public NetflowObject NetObject
        {
            get { return _netObject; }
            set { _netObject = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int ReportWidth
        {
            get { return _reportWidth; }
            set { _reportWidth = value; }
        }

        /// <summary>
        /// Fixed at 300, while the width can be set from markup.
        /// </summary>
        public int ReportHeight
        {
            get { return 300; }
        }
 
        #endregion

        #region private properties to manipulate toolbar

        private String PagePath
        {
            get
            {
                // Looked up from ViewType on first use and cached; an empty result is looked up
                // again on the next read.
                if (string.IsNullOrEmpty(_pagePath))
                {
                    _pagePath = ValteMex.Orion.Web.ViewManager.GetPagePathByViewType(this.ViewType);
                }
                return _pagePath;
            }
        }

        #endregion

        protected abstract String ViewType { get; }
        protected abstract String NetObjectPrefix { get; }

        protected virtual bool IsProgressive()
        {
            return false;
        }

        /// <summary>
        /// Links to "PagePath?NetObject=&lt;prefix&gt;:&lt;ID&gt;;&lt;filters&gt;" with this
        /// report's own filter taken out of FilterID. With prefix "NAB" and FilterID
        /// "X:1;AB:7;Y:2", the pattern is "AB:", that part is blanked, the join gives "X:1;;Y:2",
        /// then "X:1;Y:2". Only the first match, ignoring case, is removed, and an ID of "??" is
        /// sent as "--".
        /// </summary>
        protected virtual String BuildLinkTarget(Object ID)
        {
            if (ID is String && ID as String == "??")
                ID = "--";

            String[] objectIDs = NetObject.FilterID.Split(";".ToCharArray());
            String pattern = String.Format("{0}:", (NetObjectPrefix.Substring(1)));
            int index;
            for (index = 0; index < objectIDs.Length; index++)
                if (objectIDs[index].StartsWith(pattern, StringComparison.InvariantCultureIgnoreCase))
                    { objectIDs[index] = string.Empty; break; }

            String filterID = string.Join(";", objectIDs).Replace(";;", ";");
            while (filterID.StartsWith(";"))
                filterID = filterID.Substring(1);
            return String.Format("{0}?NetObject={1}:{2};{3}", PagePath, NetObjectPrefix, ID, filterID);
        }

        /// <summary>
        /// Adds UtilizationDouble if missing and fills it with each row's fraction of interface
        /// capacity over the period: one hour (3600 s) at speed 8,000,000 is 1,000,000 bytes/s, so
        /// 900,000,000 bytes gives 0.25. Throws for a null NetObject, a null Interface or a row
        /// that is not an IReportRow; an exception while computing one row stores 0 there.
        /// </summary>
        protected void CalculateInterfaceUtilization(DataTable topTable)
        {
            if (NetObject == null)
                throw new ArgumentNullException("NetObject");

            if (NetObject.Interface == null)
                throw new ArgumentNullException("NetObject.Interface");

            if (topTable.Columns.IndexOf("UtilizationDouble") == -1)
                topTable.Columns.Add(new DataColumn("UtilizationDouble", System.Type.GetType("System.Double")));

            double delta;
            double bandwidthBytesPerSecond;
            System.Data.SqlTypes.SqlDateTime end = NetObject.Filters.Period.EndTime;
            delta   = (end.Value - NetObject.Filters.Period.StartTime).TotalSeconds;
            
            bandwidthBytesPerSecond = NetObject.Interface.InterfaceSpeed.Value / 8;

            foreach (DataRow row in topTable.Rows)
            {
                if (row is IReportRow == false)
                    throw new ArithmeticException("Invalid DataRow type");

                IReportRow reportRow = row as IReportRow;
                
                try
                {
                    double util = reportRow.TotalBytes / (delta * bandwidthBytesPerSecond);
                    row["UtilizationDouble"] = util;
                }
                catch 
                {
                    row["UtilizationDouble"] = 0;
                }
            }
        }

        protected DataTable GroomTopTable(DataTable topTable)
        {
            // Utilization is added before colours; colours are skipped for the NoChart style, and
            // whether the chart is an area chart is passed on.
            if (AppendUtilizations)
                CalculateInterfaceUtilization(topTable);

            if (AppendColors && (ChartStyle != ChartStyle.NoChart))
                DataTransformationHelper.CalculateLegendColor(topTable, ChartType == ChartType.Area, ColorKeyColumn, "", ColorKeyColumnOrderASC);

            return topTable;
        }

        [DefaultValue(false)]
        protected bool AppendUtilizations { get; set; }
        [DefaultValue(true)]
        protected bool AppendColors { get; set; }
        [DefaultValue("TotalBytes")]
        protected string ColorKeyColumn { get; set; }
        [DefaultValue(false)]
        protected bool ColorKeyColumnOrderASC { get; set; }
    }
}
