/*
 * Turns one node's SNMP job results into a CbqosResult made of five typed tables. BuildResult
 * wraps the raw results in an SnmpResultGroup, where each result is found by the OID string it was
 * requested with. It then hands that group to one builder per table. Four builders read fixed
 * column OIDs and join the columns row by row by position. The stats builder instead emits one
 * record per row for every described statistic. A builder whose columns have different row counts
 * returns null for its table rather than throwing.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.Cbqos
{
	internal class CbqosResultBuilder
	{
		/// <summary>
		/// The null checks run before the availability shortcut, so a null requests or
		/// snmpJobResults throws even for availability jobs.
		/// </summary>
		public CbqosResult BuildResult(int nodeId, SnmpCbqosRequests requests, SnmpJobResults snmpJobResults, bool availabilityJob)
		{
			if (requests == null)
				throw new ArgumentNullException("requests");
			if (snmpJobResults == null)
				throw new ArgumentNullException("snmpJobResults");

			if (availabilityJob)
				return new CbqosResult(nodeId, snmpJobResults.RetrieveTime, null, null, null, null, null);

			// Every builder reads from this single group; only the stats builder also needs the
			// requests and the job results, to resolve request OIDs and stamp the retrieve time.
			var results = new SnmpResultGroup(requests.AllRequests, snmpJobResults);

			var servicePolicyTable = BuildServicePolicyTable(results);
			var objectsTable = BuildObjectsTable(results);
			var policyMapConfigTable = BuildPolicyMapConfigTable(results);
			var classMapConfigTable = BuildClassMapConfigTable(results);
			var classMapStatsTable = BuildClassMapStatsTable(results, requests, snmpJobResults);

			CbqosResult result = new CbqosResult(
				nodeId, 
				snmpJobResults.RetrieveTime, 
				servicePolicyTable, 
				objectsTable, 
				policyMapConfigTable, 
				classMapConfigTable, 
				classMapStatsTable);

			return result;
		}

		/// <summary>
		/// The policy index is taken from the first index suffix of the first column's rows, not
		/// from a column value; the other two columns contribute only their values at the same
		/// position.
		/// </summary>
		public List<CbqosServicePolicy> BuildServicePolicyTable(SnmpResultGroup results)
		{
			List<CbqosServicePolicy> cqSrvPlcyTable = new List<CbqosServicePolicy>();
			SnmpResultTable ifIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.1.1.1.2", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.1.1.1.2"));
			SnmpResultTable policyDirectionTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.1.1.1.3", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.1.1.1.3"));
			SnmpResultTable policyObjectsTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.1.1.1.4", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.1.1.1.4"));

			// Rows are paired by list position, not by matching suffixes, so unequal counts make
			// the pairing meaningless. For example, 4 interface rows against 3 direction rows
			// returns null rather than a partial list. Three empty columns pass this check and
			// give an empty list.
			if (ifIndexTable.Rows.Count != policyDirectionTable.Rows.Count || ifIndexTable.Rows.Count != policyObjectsTable.Rows.Count)
			{
				return null;
			}

			for (int i = 0; i < ifIndexTable.Rows.Count; i++)
			{
				string policyIndex = ifIndexTable.Rows[i].SuffValue1;
				string ifIndex = ifIndexTable.Rows[i].Value;
				string policyDirection = policyDirectionTable.Rows[i].Value;
				string policyObjects = policyObjectsTable.Rows[i].Value;

				CbqosServicePolicy dr = new CbqosServicePolicy(policyIndex, ifIndex, policyDirection, policyObjects);
				cqSrvPlcyTable.Add(dr);
			}
			return cqSrvPlcyTable;
		}

		/// <summary>
		/// The first column supplies both parts of the two-part row index (policy index, object
		/// index) as well as the policy name value.
		/// </summary>
		public List<CbqosObjects> BuildObjectsTable(SnmpResultGroup results)
		{
			var cbqosObjTable = new List<CbqosObjects>();
			SnmpResultTable policyIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.5.1.1.2", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.5.1.1.2"));
			SnmpResultTable objectsIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.5.1.1.3", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.5.1.1.3"));
			SnmpResultTable ConfigIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.5.1.1.4", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.5.1.1.4"));

			if (policyIndexTable.Rows.Count != objectsIndexTable.Rows.Count || policyIndexTable.Rows.Count != ConfigIndexTable.Rows.Count)
			{
				return null;
			}

			for (int i = 0; i < policyIndexTable.Rows.Count; i++)
			{
				string policyIndex = policyIndexTable.Rows[i].SuffValue1;
				// ObjectsIndex is the second index suffix, while objectsIndex below is the value
				// of the second column. The names differ only by case, and both are passed to the
				// record in this order.
				string ObjectsIndex = policyIndexTable.Rows[i].SuffValue2;
				string policyName = policyIndexTable.Rows[i].Value;
				string objectsIndex = objectsIndexTable.Rows[i].Value;
				string configIndex = ConfigIndexTable.Rows[i].Value;

				CbqosObjects dr = new CbqosObjects(policyIndex, ObjectsIndex, policyName, objectsIndex, configIndex);
				cbqosObjTable.Add(dr);
			}

			return cbqosObjTable;
		}

		public List<CbqosPolicyMapConfig> BuildPolicyMapConfigTable(SnmpResultGroup results)
		{
			List<CbqosPolicyMapConfig> cbqosPolMapTable = new List<CbqosPolicyMapConfig>();
			// The first column supplies both the config index (its suffix) and the description
			// (its value); the type column is joined by position.
			SnmpResultTable configIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.6.1.1.1", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.6.1.1.1"));
			SnmpResultTable configTypeTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.6.1.1.2", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.6.1.1.2"));

			if (configIndexTable.Rows.Count != configTypeTable.Rows.Count)
			{
				return null;
			}

			for (int i = 0; i < configIndexTable.Rows.Count; i++)
			{
				string configIndex = configIndexTable.Rows[i].SuffValue1;
				string configDescr = configIndexTable.Rows[i].Value;
				string configType = configTypeTable.Rows[i].Value;

				CbqosPolicyMapConfig dr = new CbqosPolicyMapConfig(configIndex, configDescr, configType);
				cbqosPolMapTable.Add(dr);
			}
			return cbqosPolMapTable;

		}

		public List<CbqosClassMapConfig> BuildClassMapConfigTable(SnmpResultGroup results)
		{
			List<CbqosClassMapConfig> cbQosClsMapTable = new List<CbqosClassMapConfig>();
			SnmpResultTable cfgIndexTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.7.1.1.1", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.7.1.1.1"));
			SnmpResultTable cfgTypeTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.7.1.1.2", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.7.1.1.2"));
			SnmpResultTable parentTypeTable = new SnmpResultTable("1.3.6.1.4.1.9.9.166.1.7.1.1.3", results.GetResultByRequestOid("1.3.6.1.4.1.9.9.166.1.7.1.1.3"));

			// Same rule as the other column builders: all three columns must have equal row
			// counts, otherwise the whole table is null.
			if (cfgIndexTable.Rows.Count != cfgTypeTable.Rows.Count || cfgIndexTable.Rows.Count != parentTypeTable.Rows.Count)
			{
				return null;
			}
			for (int i = 0; i < cfgIndexTable.Rows.Count; i++)
			{
				string configIndex = cfgIndexTable.Rows[i].SuffValue1;
				string configDescr = cfgIndexTable.Rows[i].Value;
				string configType = cfgTypeTable.Rows[i].Value;
				string parentType = parentTypeTable.Rows[i].Value;

				CbqosClassMapConfig dr = new CbqosClassMapConfig(configIndex, configDescr, configType, parentType);
				cbQosClsMapTable.Add(dr);
			}
			return cbQosClsMapTable;
		}

		/// <summary>
		/// Produces a long-form table: each statistic in CbqosStatsDescription.Values adds one
		/// record per returned row. With 3 statistics of 10 rows each, the table holds 30 records.
		/// There is no row count check here, so a statistic with no rows simply adds nothing.
		/// </summary>
		public List<CbqosClassMapStat> BuildClassMapStatsTable(SnmpResultGroup results, SnmpCbqosRequests requests, SnmpJobResults snmpJobResults)
		{
			List<CbqosClassMapStat> cbQosClsMapStatsTable = new List<CbqosClassMapStat>();

			foreach (CbqosStatsDescription getName in CbqosStatsDescription.Values)
			{
				SnmpResult statResult = results.GetResultByRequestOid(getName.RequestOid);

				// The request is found through the result's request id, and that request's OID
				// becomes the table's base OID.
				SnmpRequest request = requests.GetRequest(statResult.RequestID); 
				SnmpResultTable cbtbtTable = new SnmpResultTable(request.OID, statResult);

				foreach (var row in cbtbtTable.Rows)
				{
					string ifIndex = row.SuffValue1;
					string objectsIndex = row.SuffValue2;
					// All rows of one statistic share the same type, description and retrieve
					// time; only the two index suffixes and the value vary.
					string statType = getName.Id.ToString();
					string statDescr = getName.Name;
					DateTime retrieveTime = snmpJobResults.RetrieveTime;
					string statValue = row.Value;

					CbqosClassMapStat dr = new CbqosClassMapStat(ifIndex, objectsIndex, statType, statDescr, retrieveTime, statValue);
					cbQosClsMapStatsTable.Add(dr);
				}
			}
			return cbQosClsMapStatsTable;
		}
	}
}
