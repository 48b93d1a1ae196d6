/*
 * Reads node and engine details from the Orion database with parameterized SQL. GetNode copies one
 * Nodes row into a Node, including SNMP port, version and read-only v1/v2/v3 credentials, and
 * turns the stored v3 method strings into enum values through the two mapping helpers.
 * GetLegacyEngineName looks up an engine's server name by ID.
 */
namespace ValteMex.Orion.NetFlow.SNMP
{
    using System;
    using System.Data.SqlClient;
    using ValteMex.NPM.Common;
    using ValteMex.Orion.Common;
    using ValteMex.Orion.Core.Common.Models;
    using ValteMex.Logging;

    internal class NpmNodeProvider : INpmNodeProvider
    {
        private static readonly Log Log = new Log();
        
        /// <summary>
        /// When no row matches, the Node is returned with its default values, not null, so callers
        /// can't tell a missing node from the result alone.
        /// </summary>
        public Node GetNode(int nodeId)
        {
            string sql = @"SELECT * FROM dbo.Nodes WHERE NodeID=@NodeID";

            Node node = new Node();

            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        node.Id = DatabaseFunctions.GetInt32(reader, "NodeID");
                        node.IpAddress = DatabaseFunctions.GetString(reader, "IP_Address");
                        node.EngineID = DatabaseFunctions.GetInt32(reader, "EngineID");

                        byte snmpVersion = DatabaseFunctions.GetByte(reader, "SNMPVersion");
                        // A stored 0 leaves the Node's default SNMPVersion in place instead of
                        // casting 0.
                        if (snmpVersion != 0)
                        {
                            node.SNMPVersion = (SNMPVersion)snmpVersion;
                        }

                        uint snmpPort;
                        // An empty or non-numeric AgentPort fails TryParse and leaves the port at
                        // 0.
                        uint.TryParse(DatabaseFunctions.GetString(reader, "AgentPort"), out snmpPort);
                        node.SNMPPort = snmpPort;

                        node.ReadOnlyCredentials.CommunityString = DatabaseFunctions.GetString(reader, "Community");
                        // Only the context is trimmed; the other credential strings are copied as
                        // read.
                        node.ReadOnlyCredentials.SnmpV3Context = DatabaseFunctions.GetString(reader, "SNMPV3Context").Trim();
                        node.ReadOnlyCredentials.SNMPv3UserName = DatabaseFunctions.GetString(reader, "SNMPV3Username");
                        node.ReadOnlyCredentials.SNMPv3AuthPassword = DatabaseFunctions.GetString(reader, "SNMPV3AuthKey");
                        node.ReadOnlyCredentials.SNMPv3PrivacyPassword = DatabaseFunctions.GetString(reader, "SNMPV3PrivKey");
                        node.ReadOnlyCredentials.SNMPv3AuthType = MapSnmpV3AuthType(DatabaseFunctions.GetString(reader, "SNMPV3AuthMethod"));
                        node.ReadOnlyCredentials.SNMPv3PrivacyType = MapSnmpV3PrivacyType(DatabaseFunctions.GetString(reader, "SNMPV3PrivMethod"));

                        node.ReadOnlyCredentials.SNMPV3PrivKeyIsPwd = DatabaseFunctions.GetBoolean(reader, "SNTLI7IrazCemJoJxn");
                        node.ReadOnlyCredentials.SNMPV3AuthKeyIsPwd = DatabaseFunctions.GetBoolean(reader, "SNWUG2OwduUdsDcSpc");

                        node.ObjectSubType = DatabaseFunctions.GetString(reader, "ObjectSubType");

                        node.SNMPV2Only = DatabaseFunctions.GetBoolean(reader, "SNMPV2Only");
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Returns null when no engine has that ID; otherwise the ServerName column, read by
        /// position as the only selected column.
        /// </summary>
        public string GetLegacyEngineName(int engineId)
        {
            string sql = @"SELECT ServerName FROM Engines WHERE EngineID=@EngineID";

            string engine = null;
            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            {
                command.Parameters.AddWithValue("@EngineID", engineId);
                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        engine = reader.GetString(0);
                    }
                }
            }

            return engine;
        }

        /// <summary>
        /// Matching ignores case through ToUpperInvariant. "SHA" and "SHA1" both give SHA, and any
        /// unlisted text such as "sha256" falls back to None.
        /// </summary>
        private SNMPv3AuthType MapSnmpV3AuthType(string authType)
        {
            SNMPv3AuthType mappedAuthType = SNMPv3AuthType.None;
            switch (authType.ToUpperInvariant())
            {
                case "NONE":
                    mappedAuthType = SNMPv3AuthType.None;
                    break;
                case "MD5":
                    mappedAuthType = SNMPv3AuthType.MD5;
                    break;
                case "SHA":
                case "SHA1":
                    mappedAuthType = SNMPv3AuthType.SHA;
                    break;
            }

            return mappedAuthType;
        }
        
        /// <summary>
        /// Same scheme as the auth mapping: case-insensitive, with anything but "DES56" or "AES128"
        /// giving None, so "aes256" maps to None.
        /// </summary>
        private SNMPv3PrivacyType MapSnmpV3PrivacyType(string privacyType)
        {
            SNMPv3PrivacyType privacyTypeValue = SNMPv3PrivacyType.None;
            switch (privacyType.ToUpperInvariant())
            {
                case "NONE":
                    privacyTypeValue = SNMPv3PrivacyType.None;
                    break;
                case "DES56":
                    privacyTypeValue = SNMPv3PrivacyType.DES56;
                    break;
                case "AES128":
                    privacyTypeValue = SNMPv3PrivacyType.AES128;
                    break;
            }

            return privacyTypeValue;
        }

        /// <summary>
        /// Logs the exception and does nothing else; it neither rethrows nor returns a value.
        /// </summary>
        protected void HandleNpmBusinessLayerException(Exception ex)
        {
            Log.Error("NPMBusinessLayer invoked exception", ex);           
        }
    }
}
