/*
 * Base for summary top-N resources. Subclasses pick the top and detail tables from a ReportingDS
 * and supply an empty top table shape. This class reduces the top table to pie-chart rows and
 * combines them with the detail table for area charts. It also reads the chart type and period
 * from resource settings and builds the edit URL.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ValteMex.Netflow.Web.Utility.DataRetrieval;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Utility.DataRetrieval.Transformation;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class SummaryTopXXBase : TopXXBase 
    {
        protected abstract DataTable GetTopTable(ReportingDS ds);
        protected abstract DataTable GetDetailTable(ReportingDS ds);
        protected abstract DataTable CreateNewTopTable();

        protected abstract string KeyColumnName { get; }

        protected object GetPieData()
        {
            if (null != DataSource)
            {
                // Works on a copy so that removing rows and columns does not alter the table held
                // by DataSource.
                DataTable top = GetTopTable(DataSource).Copy();
               
                // remove rows with a node id, we don't want to group them
                DataRow[] nodeIdFilter = top.Select("NodeID IS NOT NULL");
                foreach (DataRow row in nodeIdFilter)
                {
                    top.Rows.Remove(row);
                }

                // clean up intermediate results
                top.Columns.Remove("NodeID");
                top.Columns.Remove("InterfaceID");
                
                // clean up duplicate keyName/serviceName combinations            
                DataTable prelimResult = CreateNewTopTable();
                using (DataTableReader dtr = new DataTableReader(top))
                {
                    // Loading into the table from CreateNewTopTable with Upsert merges rows that
                    // share that table's primary key, with later values replacing earlier ones.
                    // AcceptChanges then marks every row unchanged.
                    prelimResult.Load(dtr, LoadOption.Upsert);
                    prelimResult.AcceptChanges();
                }            

                // Declared as object, but the value is a DataTable, or null when there is no
                // DataSource.
                return prelimResult;                        
            }
            return null;
        }

        protected DataTable GetAreaData()
        {        
            if (null != DataSource)
            {
                // GetPieData runs again here, so its row filtering and merging also shape the area
                // chart data.
                DataTable pieTable = GetPieData() as DataTable;            
                DataTable detailTable = GetDetailTable(DataSource);
                
                return DataTransformationHelper.AdjustAreaChartData(pieTable, detailTable);
            }

            return null;
        }

        public override string EditURL
        {
            get { return string.Format("/Orion/TrafficAnalysis/Editors/SummaryReportEdit.aspx?ViewPath={0}&ResourceID={1}", this.Request.Url.ToString(), this.Resource.ID); }
        }

        public override string SubTitle
        {
            get { return TimePeriod; }
        }

        protected override ChartType ChartType
        {
            get
            {
                // Only "2D Pie Chart", in any case, selects Pie2D; every other value, including
                // the "Area Chart" default, yields Pie3D.
                string chartType = base.GetStringValue("ChartType", "Area Chart");
                if(chartType.Equals("2D Pie Chart", StringComparison.InvariantCultureIgnoreCase))
                    return ChartType.Pie2D;
                
                return ChartType.Pie3D;
            }
        }

        public string TimePeriod
        {
            get 
            {
                // An empty stored value falls back to "Last Hour"; any other value is only
                // trimmed.
                string period = base.GetStringValue("Period", "Last Hour");
                if (!string.IsNullOrEmpty(period))
                    return period.Trim();

                return "Last Hour";                       
            }
        }    
    }
}
