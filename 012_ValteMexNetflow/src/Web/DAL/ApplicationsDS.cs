/*
 * Holds application definitions and their ports in a DataSet built from hand-written typed tables
 * and rows. The constructor creates two tables and links them by AppNumber, so a definition row
 * can list its port rows. Each table overrides its row type, so NewRow and GetChildRows return the
 * typed rows that the accessors cast to. A third table type, for port conflicts, follows the same
 * pattern.
 */
using System;
using System.Data;

namespace ValteMex.Netflow.Web.DAL
{
    /// <summary>
    /// Applications of the application management pages: the applications (single-port ones by
    /// port, multi-port ones by AppID), the ports of the multi-port ones, and the ports that
    /// conflict with an application's ports.
    /// </summary>
    public class ApplicationsDS : DataSet
    {
        public ApplicationsDS()
        {
            DataSetName = "ApplicationsDS";
            // Both tables are added before the relation, because the relation reads their columns
            // through the typed properties, and those properties look tables up by name.
            Tables.Add(new ApplicationDefsDataTable());
            Tables.Add(new ConstituentPortsDataTable());
            // The final false means no constraints are created. Duplicate AppNumber values in
            // ApplicationDefs are accepted, and so are ports whose AppNumber has no definition.
            // GetConstituentPortsRows finds the relation by this name.
            Relations.Add("ApplicationDefs_ConstituentPorts", ApplicationDefs.Columns["AppNumber"], ConstituentPorts.Columns["AppNumber"], false);
        }

        public ApplicationDefsDataTable ApplicationDefs { get { return (ApplicationDefsDataTable)Tables["ApplicationDefs"]; } }
        public ConstituentPortsDataTable ConstituentPorts { get { return (ConstituentPortsDataTable)Tables["ConstituentPorts"]; } }

        public class ApplicationDefsDataTable : DataTable
        {
            public ApplicationDefsDataTable() : base("ApplicationDefs")
            {
                Columns.Add("AppNumber", typeof(int));
                Columns.Add("TCP", typeof(bool));
                Columns.Add("UDP", typeof(bool));
                Columns.Add("ApplicationName", typeof(string));
                Columns.Add("System", typeof(bool));
                Columns.Add("Enabled", typeof(bool));
            }

            public ApplicationDefsRow AddApplicationDefsRow(int appNumber, bool tcp, bool udp, string applicationName, bool system, bool enabled)
            {
                var row = (ApplicationDefsRow)NewRow();
                // Values go in column order: AppNumber, TCP, UDP, ApplicationName, System,
                // Enabled. If two arguments of the same type are swapped, nothing catches it.
                row.ItemArray = new object[] { appNumber, tcp, udp, applicationName, system, enabled };
                Rows.Add(row);
                return row;
            }

            public void RemoveApplicationDefsRow(ApplicationDefsRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// Together these overrides make NewRow build an ApplicationDefsRow, which the cast in
            /// AddApplicationDefsRow depends on.
            /// </summary>
            protected override Type GetRowType() { return typeof(ApplicationDefsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ApplicationDefsRow(builder); }
        }

        public class ApplicationDefsRow : DataRow
        {
            internal ApplicationDefsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Casts the stored value, so a row whose AppNumber is DBNull throws
            /// InvalidCastException.
            /// </summary>
            public int AppNumber { get { return (int)this["AppNumber"]; } }

            public ConstituentPortsRow[] GetConstituentPortsRows()
            {
                // The cast holds because the child table's GetRowType makes GetChildRows return a
                // ConstituentPortsRow array. With no matching ports the array is empty.
                return (ConstituentPortsRow[])GetChildRows("ApplicationDefs_ConstituentPorts");
            }
        }

        public class ConstituentPortsDataTable : DataTable
        {
            public ConstituentPortsDataTable() : base("ConstituentPorts")
            {
                Columns.Add("AppNumber", typeof(int));
                Columns.Add("Port", typeof(int));
            }

            protected override Type GetRowType() { return typeof(ConstituentPortsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ConstituentPortsRow(builder); }
        }

        public class ConstituentPortsRow : DataRow
        {
            internal ConstituentPortsRow(DataRowBuilder builder) : base(builder) { }

            public int Port { get { return (int)this["Port"]; } }
        }

        public class PortConflictsDataTable : DataTable
        {
            public PortConflictsDataTable() : base("PortConflicts")
            {
                Columns.Add("Port", typeof(int));
                Columns.Add("TCP", typeof(bool));
                Columns.Add("UDP", typeof(bool));
                Columns.Add("Description", typeof(string));
                Columns.Add("Multi", typeof(int));
            }

            protected override Type GetRowType() { return typeof(PortConflictsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PortConflictsRow(builder); }
        }

        public class PortConflictsRow : DataRow
        {
            internal PortConflictsRow(DataRowBuilder builder) : base(builder) { }

            public int Port { get { return (int)this["Port"]; } }
        }
    }
}
