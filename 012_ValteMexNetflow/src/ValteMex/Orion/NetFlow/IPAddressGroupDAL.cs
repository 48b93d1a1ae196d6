/*
 * Saves, loads, enables and deletes IP address groups and their address ranges in the
 * NetFlowIPGroups and NetFlowIPGroupRanges tables. UpdateGroup and DeleteGroup first ask the
 * injected applications DAL which applications refer to the group. They then change the rows
 * inside one transaction and ask that DAL to verify each of those applications against the changed
 * data, throwing any collisions together and rolling back. Ranges are written by the private
 * UpdateRange overload, which UpdateGroup calls with its own connection and transaction. Each
 * successful write ends with DataUpdated, which stores the current time under the
 * LastIPAddressGroupUpdate global setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Netflow.Common;
using ValteMex.Orion.Common;


namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Manipulates with IP Address Groups in Database
    /// </summary>
    public class IPAddressGroupDAL : IIPAddressGroupDAL
    {
        /// <summary>
        /// Applications data access used to find the applications that refer to a group and to
        /// verify them after a change; set once by the constructor and never null.
        /// </summary>
        private IApplicationsDAL _appDAL;

        /// <summary>
        /// Uses a new ApplicationsDAL as the default applications data access.
        /// </summary>
        public IPAddressGroupDAL()
            : this(new ApplicationsDAL())
        {
        }

        public IPAddressGroupDAL(IApplicationsDAL appDAL)
        {
            if (appDAL == null)
                throw new ArgumentNullException("appDAL");

            _appDAL = appDAL;
        }

        #region IIPAddressesGroupDAL Members

        /// <summary>
        /// Inserts or updates the group row and, when includeRanges is true, writes its ranges and
        /// deletes stored ranges no longer in group.Ranges. On return group.ID and each written
        /// range's ID hold database IDs. After a rollback it throws ApplicationCollisionException
        /// when applications tied to the group fail verification.
        /// </summary>
        public void UpdateGroup(IPAddressGroup group, bool includeRanges)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            bool performedOperation = false;

            string sql;
            if (group.IsNew)
            {
                // SELECT @@IDENTITY returns the new group's ID, while the UPDATE branch selects
                // back @IPGroupID, so the scalar read below gives the group ID in both cases.
                sql = @"INSERT INTO [NetFlowIPGroups](Name, Enabled) VALUES(@Name, @Enabled); SELECT @@IDENTITY";
            }
            else
            {
                sql = @"UPDATE [NetFlowIPGroups] SET Name=@Name, Enabled=@Enabled WHERE IPGroupID=@IPGroupID;SELECT @IPGroupID";
            }

            // For an existing group, the applications that refer to it are read before any change
            // and outside the transaction; t stays null for a new group, so the verification step
            // below is skipped.
            DataTable t = null;
            if (!group.IsNew)
            {
                ApplicationDALCriteria crit = new ApplicationDALCriteria();
                crit.SearchIPGroupID = group.ID;
                _appDAL.GetRawData(crit, -1, 0, out t);
            }

            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlTransaction tran = connection.BeginTransaction())
            {

                try
                {
                    // Records whether the group was new on entry, because the upsert below
                    // overwrites group.ID before the range cleanup decides whether to run.
                    bool isNew = group.IsNew;

                    using (SqlCommand upsert = SqlHelper.GetTextCommand(sql))
                    {
                        if (!group.IsNew)
                        {
                            upsert.Parameters.AddWithValue("@IPGroupID", group.ID);
                        }

                        upsert.Parameters.AddWithValue("@Name", group.Name);
                        upsert.Parameters.AddWithValue("@Enabled", group.Enabled);

                        group.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(upsert, connection, tran));
                    }

                    if (includeRanges)
                    {
                        // The base delete removes every range of the group, and when ranges are
                        // present the NOT IN clause keeps the ones just written. Example: ranges
                        // saved with IDs 4 and 7 add AND RangeID NOT IN(4,7). An empty Ranges list
                        // leaves the plain statement, so all stored ranges of the group are
                        // deleted.
                        sql = "DELETE FROM NetFlowIPGroupRanges WHERE IPGroupID=@GroupID ";

                        if (group.Ranges.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();

                            // Each range is saved before its ID is appended, so a new range
                            // contributes the ID its insert just returned.
                            foreach (Range r in group.Ranges)
                            {
                                UpdateRange(group.ID, r, connection, tran);
                                sb.AppendFormat("{0},", r.ID);
                            }

                            string r1 = sb.ToString().TrimEnd(',');
                            sql += string.Format("AND RangeID NOT IN({0})", r1);
                        }

                        // Runs only for a group that existed on entry; a group inserted just now
                        // has only the ranges written above.
                        if (!isNew) //if group already exist we should remove all uneeded ranges
                        {
                            using (SqlCommand upsert = SqlHelper.GetTextCommand(sql))
                            {
                                upsert.Parameters.AddWithValue("@GroupID", group.ID);
                                SqlHelper.ExecuteNonQuery(upsert, connection, tran);
                            }
                        }
                    }

                    ApplicationDALCriteria crit = new ApplicationDALCriteria();
                    crit.SearchIPGroupID = group.ID;

                    ApplicationCollisionsCollection cols;
                    if (t != null)
                    {
                        ApplicationCollisionException ex = new ApplicationCollisionException();
                        // Verification runs on the same connection and transaction, so it sees the
                        // uncommitted changes; collisions from all applications are gathered
                        // before one exception is thrown.
                        foreach (DataRow r in t.Rows)
                        {
                            if (!_appDAL.VerifyApplication((int)r["AppID"], out cols, connection, tran))
                                ex.Items.AddRange(cols);
                        }

                        if (ex.Items.Count > 0)
                            throw ex;
                    }

                    performedOperation = true;
                }
                finally
                {
                    // Commits only when the try block reached its end; any exception, including
                    // the collision exception, leaves performedOperation false, rolls the work
                    // back and then propagates to the caller.
                    if (performedOperation)
                    {
                        tran.Commit();
                        DataUpdated();
                    }
                    else
                    {
                        tran.Rollback();
                    }
                }
            }
        }

        /// <summary>
        /// Saves one range on its own: the private overload gets no connection or transaction, so
        /// it takes the branch that calls SqlHelper.ExecuteScalar with the command alone.
        /// </summary>
        public void UpdateRange(int groupID, Range newOrUpdateRange)
        {
            UpdateRange(groupID, newOrUpdateRange, null, null);
        }

        /// <summary>
        /// Deletes a group together with its range rows and its links in NetFlowAppIPGroups in one
        /// transaction. Applications that referred to the group are read first and verified
        /// afterwards inside the transaction. Any collisions roll the whole delete back and are
        /// thrown as one ApplicationCollisionException.
        /// </summary>
        public void DeleteGroup(int groupID)
        {
            ApplicationDALCriteria crit = new ApplicationDALCriteria();
            crit.SearchIPGroupID = groupID;
            DataTable t;
            _appDAL.GetRawData(crit, -1, 0, out t);

            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlTransaction tran = connection.BeginTransaction())
            {
                bool performedOperation = false;
                try
                {
                    string sql = @"DELETE FROM NetFlowIPGroups WHERE IPGroupID=@GroupID;
DELETE FROM NetFlowIPGroupRanges WHERE IPGroupID=@GroupID;
DELETE FROM NetFlowAppIPGroups WHERE IPGroupID=@GroupID;";


                    using (SqlCommand del = SqlHelper.GetTextCommand(sql))
                    {
                        del.Parameters.AddWithValue("@GroupID", groupID);
                        SqlHelper.ExecuteNonQuery(del, connection, tran);
                    }

                    ApplicationCollisionsCollection cols;
                    ApplicationCollisionException ex = new ApplicationCollisionException();
                    foreach (DataRow r in t.Rows)
                    {
                        if (!_appDAL.VerifyApplication((int)r["AppID"], out cols, connection, tran))
                            ex.Items.AddRange(cols);
                    }

                    if (ex.Items.Count > 0)
                        throw ex;

                    performedOperation = true;
                }
                finally
                {
                    if (performedOperation)
                    {
                        tran.Commit();
                        DataUpdated();
                    }
                    else
                    {
                        tran.Rollback();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the groups whose Enabled flag is 1.
        /// </summary>
        public int EnabledCount()
        {
            const string sql = "SELECT COUNT(*) FROM NetFlowIPGroups WHERE Enabled = 1";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Sets the Enabled flag of one group without a transaction and records the update time; an
        /// unknown ID changes no row but still updates the timestamp.
        /// </summary>
        public void Enable(int groupID, bool enableState)
        {
            string sql = @"UPDATE NetFlowIPGroups SET Enabled=@Enabled WHERE IPGroupID=@IPGroupID";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.AddWithValue("@IPGroupID", groupID);
                cmd.Parameters.AddWithValue("@Enabled", enableState ? 1 : 0);
                SqlHelper.ExecuteNonQuery(cmd);
            }

            DataUpdated();
        }

        /// <summary>
        /// Loads one group with all its ranges and throws ArgumentOutOfRangeException when no row
        /// matches the ID.
        /// </summary>
        public IPAddressGroup GetGroupByID(int groupID)
        {
            const string sql = @"SELECT g.IPGroupID, g.Name, g.Enabled, r.Low, r.High, r.RangeID
FROM NetFlowIPGroups g
    LEFT JOIN NetFlowIPGroupRanges r ON r.IPGroupID=g.IPGroupID
WHERE g.IPGroupID=@IPGroupID";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.AddWithValue("@IPGroupID", groupID);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        IPAddressGroup result = new IPAddressGroup(reader.GetInt32(0));
                        result.Name = reader.GetString(1);
                        result.Enabled = reader.GetBoolean(2);
                        // The LEFT JOIN returns one row per range, or a single row with NULL range
                        // columns for a group without ranges, so a NULL RangeID marks a row that
                        // adds no range. The first row supplies the group columns and may also
                        // hold a range.
                        do
                        {
                            if (!reader.IsDBNull(5))
                            {
                                long low = reader.GetInt64(3);
                                long high = reader.GetInt64(4);
                                int rangeID = reader.GetInt32(5);
                                result.AddRange(rangeID, NetflowIPAddress.FromLong(low), NetflowIPAddress.FromLong(high));
                            }
                        }
                        while (reader.Read());

                        return result;
                    }
                }
            }

            throw new ArgumentOutOfRangeException(string.Format("Can't find IPAddressGroup for ID=[{0}]", groupID));
        }

        /// <summary>
        /// Loads every group, or only enabled ones, keyed by group ID.
        /// </summary>
        public Dictionary<int, IPAddressGroup> EnumerateGroups(bool enabledOnly)
        {
            Dictionary<int, IPAddressGroup> result = new Dictionary<int, IPAddressGroup>();

            const string sqlTemp = @"SELECT g.IPGroupID, g.Name, g.Enabled, r.Low, r.High, r.RangeID
FROM NetFlowIPGroups g
    LEFT JOIN NetFlowIPGroupRanges r ON r.IPGroupID=g.IPGroupID
{0}
ORDER BY g.IPGroupID";

            // The enabled filter goes into a WHERE clause, not the join's ON clause, so it is formatted
            // in as a fixed string.
            string sql = string.Format(sqlTemp, enabledOnly ? "WHERE g.Enabled=1" : string.Empty);

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    IPAddressGroup current = null;
                    // Rows arrive sorted by IPGroupID, so each group's rows are contiguous and a
                    // change of ID finishes the current group. Example: rows (1, range 10), (1,
                    // range 11), (2, NULL) give group 1 with two ranges and group 2 with none; the
                    // last group is added after the loop.
                    while (reader.Read())
                    {
                        int groupId = reader.GetInt32(0);
                        if (current != null && current.ID != groupId)
                        {
                            result.Add(current.ID, current);
                            current = null;
                        }

                        if (current == null)
                        {
                            bool e = reader.GetBoolean(2);
                            current = new IPAddressGroup(groupId, e);
                            current.Name = reader.GetString(1);
                        }

                        if (!reader.IsDBNull(5))
                        {
                            long low = reader.GetInt64(3);
                            long high = reader.GetInt64(4);
                            int rangeId = reader.GetInt32(5);
                            current.AddRange(rangeId, NetflowIPAddress.FromLong(low), NetflowIPAddress.FromLong(high));
                        }
                    }

                    if (current != null)
                        result.Add(current.ID, current);
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Inserts a new range or updates an existing one by RangeID and writes the resulting ID
        /// back to the range. With both connection and tran it runs inside that transaction, with
        /// only a connection it runs on that connection, and otherwise SqlHelper runs it alone.
        /// </summary>
        private void UpdateRange(int groupID, Range newOrUpdateRange,
                                 SqlConnection connection, SqlTransaction tran)
        {
            if (newOrUpdateRange == null)
                throw new ArgumentNullException("newOrUpdateRange");

            string sql;

            if (newOrUpdateRange.IsNew)
            {
                // As with groups, @@IDENTITY or the echoed @RangeID makes the scalar result the
                // range ID; the UPDATE changes only Low and High, never the range's IPGroupID.
                sql = @"INSERT INTO [NetFlowIPGroupRanges](IPGroupID, Low, High) VALUES(@IPGroupID, @Low, @High); SELECT @@IDENTITY";
            }
            else
            {
                sql = @"UPDATE [NetFlowIPGroupRanges] SET Low=@Low, High=@High WHERE RangeID=@RangeID; SELECT @RangeID";
            }

            using (SqlCommand upsert = SqlHelper.GetTextCommand(sql))
            {
                if (!newOrUpdateRange.IsNew)
                {
                    upsert.Parameters.AddWithValue("@RangeID", newOrUpdateRange.ID);
                }

                upsert.Parameters.AddWithValue("@IPGroupID", groupID);
                upsert.Parameters.AddWithValue("@Low", newOrUpdateRange.Start.ToLong());
                upsert.Parameters.AddWithValue("@High", newOrUpdateRange.End.ToLong());

                if (connection != null && tran != null)
                {
                    newOrUpdateRange.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(upsert, connection, tran));
                }
                else if (connection != null)
                {
                    newOrUpdateRange.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(upsert, connection));
                }
                else
                {
                    newOrUpdateRange.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(upsert));
                }
            }

            // Records the update time once per saved range, so UpdateGroup sets it for each range
            // as well as after its commit.
            DataUpdated();
        }

        /// <summary>
        /// Stores the current local time, formatted by DateTime.ToString, as the string setting
        /// LastIPAddressGroupUpdate.
        /// </summary>
        private void DataUpdated()
        {
            ValteMex.Netflow.Common.GlobalSettingsDAL.SetData("LastIPAddressGroupUpdate", DateTime.Now.ToString(), "string");
        }
    }
}
