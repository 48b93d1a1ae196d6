/*
 * Declares the WCF service contract through which clients reach the NPM business layer for nodes,
 * interfaces, volumes, custom pollers and their assignments, web view resources, OIDs, SNMP
 * credentials, alerts, syslog, traps, discovery and polling-engine control. Every operation is a
 * request-reply call whose wire name comes from its OperationContract Name, carries the
 * NetDataContractFormat attribute and can return an NPMFaultContract as a typed fault. Several
 * create and insert operations return the int or Guid keys that later get, update, delete and
 * assign calls take, so callers chain them in that order. Dispose, inherited from IDisposable, has
 * no OperationContract and so is never exposed as a service operation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using ValteMex.NPM.Common.Models;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// Interface for methods exported by NPM Business Layer
    /// </summary>
    [ServiceContract(Name = "NPMBusinessLayer", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public interface INPMBusinessLayer : IDisposable
    {
        #region Unphysicalized methods

        #region Node Methods

        /// <summary>
        /// Clients bind to the Name string in OperationContract, not to the C# method name, so
        /// changing that string breaks existing callers even when the method keeps its name. Here
        /// the two happen to match.
        /// </summary>
        [OperationContract(Name = "GetAllNodes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Nodes GetAllNodes();

        /// <summary>
        /// Unlike GetAllNodes, the result is a DataTable rather than the typed Nodes collection, so
        /// callers read its columns by name and the compiler gives no check of that schema.
        /// </summary>
        [OperationContract(Name = "GetNodesWithInterfaces")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetNodesWithInterfaces();

        /// <summary>
        /// filterValues is typed as Dictionary&lt;string, object&gt;, so every value placed in it
        /// must be serializable by this operation's formatter, or the request fails while it is
        /// being built. The two flags are the only switches for pulling child interfaces and
        /// volumes into the returned Nodes.
        /// </summary>
        [OperationContract(Name = "GetNodesFiltered")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Nodes GetNodesFiltered(Dictionary<string, object> filterValues, bool includeInterfaces, bool includeVolumes);
        #endregion

        #region Custom Pollers Methods
        /// <summary>
        /// This and GetCustomPollerParserId map in opposite directions between a parser id and a
        /// parser name. Both pass the id as a string, not as a Guid like the custom poller ids
        /// elsewhere in this contract.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerParserName")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string GetCustomPollerParserName(string customPollerParserID);

        /// <summary>
        /// Parameter names become element names in the request message. Renaming NodeId or
        /// InterfaceId would break existing clients even though C# callers would still compile.
        /// </summary>
        [OperationContract(Name = "GetCurrentCustomPollersAssigned")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetCurrentCustomPollersAssigned(int NodeId, int InterfaceId);

        /// <summary>
        /// Takes the Guid of a custom poller, the same key CreateCustomPoller returns and
        /// GetCustomPoller reads.
        /// </summary>
        [OperationContract(Name = "GetAssignmentsByCustomPollerID")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments GetAssignmentsByCustomPollerID(Guid customPollerID);

        /// <summary>
        /// The reverse lookup of GetCustomPollerParserName: a name goes in and an id string comes
        /// back.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerParserId")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string GetCustomPollerParserId(string parserName);
        #endregion

        #region Web Methods

        /// <summary>
        /// Returns ids only. Node details take further calls such as GetNode or GetNodeWithOptions,
        /// one round trip per node.
        /// </summary>
        [OperationContract(Name = "GetSortedNodeIDs")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<int> GetSortedNodeIDs();

        /// <summary>
        /// One of three vendor operations with different shapes. This one returns a
        /// string-to-string map, GetVendorIconFileNames maps vendors to icon files, and
        /// GetAllVendors returns a plain list filtered by limitationIDs.
        /// </summary>
        [OperationContract(Name = "GetVendors")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, string> GetVendors();

        /// <summary>
        /// Returns the Views collection whose view ids the three resource lookups below take as
        /// viewID.
        /// </summary>
        [OperationContract(Name = "GetSummaryDetailsViews")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Views GetSummaryDetailsViews();

        /// <summary>
        /// GetChartResources, GetTabularResources and GetGaugeResources share one signature and
        /// return type. Each kind of resource is reached only through its own operation, so a
        /// view's full resource set takes three calls.
        /// </summary>
        [OperationContract(Name = "GetChartResources")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        WebResources GetChartResources(int viewID);

        /// <summary>
        /// Same shape as GetChartResources, for the tabular kind.
        /// </summary>
        [OperationContract(Name = "GetTabularResources")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        WebResources GetTabularResources(int viewID);

        /// <summary>
        /// Same shape as GetChartResources, for the gauge kind.
        /// </summary>
        [OperationContract(Name = "GetGaugeResources")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        WebResources GetGaugeResources(int viewID);
        #endregion

        #region Resources Methods

        /// <summary>
        /// Takes the custom poller Guid, not a resource or view id.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerEnums")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerEnums GetCustomPollerEnums(Guid customPollerId);

        /// <summary>
        /// Returns group names as plain strings, with no ids attached.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerGroups")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetCustomPollerGroups();

        /// <summary>
        /// No transaction flow is declared on these operations, so each delete is its own round
        /// trip. A client removing a resource and its properties makes two calls and is left with
        /// only the first done if the second returns a fault.
        /// </summary>
        [OperationContract(Name = "DeleteResource")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteResource(int resourceId);

        /// <summary>
        /// Removes properties by resourceId alone, so every property of that resource goes in one
        /// call.
        /// </summary>
        [OperationContract(Name = "DeleteResourceProperties")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteResourceProperties(int resourceId);

        /// <summary>
        /// The int returned is the resource id that the property operations,
        /// GetPollerIDFromProperties and DeleteResource take. Insert the resource first, then add
        /// its properties with that id.
        /// </summary>
        [OperationContract(Name = "InsertNewResource")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int InsertNewResource(WebResource resource, int viewID);

        /// <summary>
        /// Property names and values cross the wire as strings, so numbers or Guids stored as
        /// properties round-trip as text and are converted by the caller.
        /// </summary>
        [OperationContract(Name = "InsertNewResourcePropertie")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void InsertNewResourcePropertie(int resourceID, string propertyName, string propertyValue);

        /// <summary>
        /// Takes the same triple as InsertNewResourcePropertie and addresses the property by
        /// resourceID plus propertyName.
        /// </summary>
        [OperationContract(Name = "UpdateResourcePropertie")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateResourcePropertie(int resourceID, string propertyName, string propertyValue);

        /// <summary>
        /// Returns the poller id as a string. Callers convert it to a Guid before passing it to
        /// operations such as GetCustomPoller or GetCustomPollerEnums.
        /// </summary>
        [OperationContract(Name = "GetPollerIDFromProperties")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string GetPollerIDFromProperties(int resourceID);

        #endregion
        #region CustomPropertyMethods
        /// <summary>
        /// The wire name GetAllNodeFields differs from the method name GetNodeFields. Clients
        /// generated from service metadata see only GetAllNodeFields, so keep both as they are.
        /// </summary>
        [OperationContract(Name = "GetAllNodeFields")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetNodeFields();

        /// <summary>
        /// Returns field names only. The single flag decides whether memo-typed fields are listed.
        /// </summary>
        [OperationContract(Name = "GetCustomPropertyFields")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetCustomPropertyFields(bool includeMemo);

        /// <summary>
        /// Gets the distinct list of values for the specified property and corresponding counts of each of their uses.
        /// </summary>
        /// <param name="property">Name of the node property you're interested in.</param>
        /// <param name="accountId">credential id, if not empty, restricts query to a subset of nodes accessible by the current user.</param>
        /// <returns>Collection of the distinct values for the given node property as well as how many times each of them is used.</returns>
        [OperationContract(Name = "GetValuesAndCountsForNodeProperty")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, int> GetValuesAndCountsForNodeProperty(string property, string accountId);

        /// <summary>
        /// Gets the distinct list of values for the specified property and corresponding counts of each of their uses.
        /// </summary>
        /// <param name="property">Name of the node property you're interested in.</param>
        /// <param name="accountId">credential id, if not empty, restricts query to a subset of nodes accessible by the current user.</param>
        /// <param name="culture">Locale to be used for value ordering.</param>
        /// <returns>Collection of the distinct values for the given node property as well as how many times each of them is used.</returns>
        [OperationContract(Name = "GetCultureSpecificValuesAndCountsForNodeProperty")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, int> GetCultureSpecificValuesAndCountsForNodeProperty(string property, string accountId, CultureInfo culture);

        /// <summary>
        /// Gets the distinct list of values for the specified property and corresponding counts of each of their uses.
        /// </summary>
        /// <param name="property">Name of the node property you're interested in.</param>
        /// <param name="accountId">credential id, if not empty, restricts query to a subset of nodes accessible by the current user.</param>
        /// <param name="filters"> Optional additional filtering of query results. Eg. "CustomProperty".hasValues.bool, or "NodeName like Core" </param>
        /// <returns>Collection of the distinct values for the given node property as well as how many times each of them is used.</returns>
        [OperationContract(Name = "GetValuesAndCountsForNodePropertyFiltered")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, int> GetValuesAndCountsForNodePropertyFiltered(string property, string accountId, Dictionary<string, object> filters);
        #endregion

        #region Node Add/Edit/Delete UI Methods
        /// <summary>
        /// Gets a collection of vendors and their icons.
        /// </summary>
        /// <returns>Dictionary with vendor name as the key and vendor icon file name as the value.</returns>
        [OperationContract(Name = "GetVendorIconFileNames")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, string> GetVendorIconFileNames();
        #endregion

        #region Interface Methods
        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        [OperationContract(Name = "GetAllInterfaces")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Interfaces GetAllInterfaces();

        /// <summary>
        /// Ids of the interfaces on one node, without their details. GetNodeInterfaces returns the
        /// full Interfaces collection for the same node id.
        /// </summary>
        [OperationContract(Name = "GetSortedInterfaceIDs")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<int> GetSortedInterfaceIDs(int nodeID);

        /// <summary>
        /// Scoped to one node, unlike GetAllInterfaces, which takes no argument.
        /// </summary>
        [OperationContract(Name = "GetNodeInterfaces")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Interfaces GetNodeInterfaces(int nodeID);
        #endregion

        #region Custom Polling Methods
        /// <summary>
        /// The unsorted counterpart of GetAllCustomPollersSorted.
        /// </summary>
        [OperationContract(Name = "GetAllCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetAllCustomPollers();

        /// <summary>
        /// Both arguments are free-form strings rather than enums, so a misspelled direction or
        /// prefix still compiles and reaches the service unchanged.
        /// </summary>
        [OperationContract(Name = "GetAllCustomPollersSorted")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetAllCustomPollersSorted(string sortDirection, string netObjectPrefix);

        /// <summary>
        /// Returns a double per custom poller Guid. Callers scale poller values with it themselves,
        /// since no operation here applies it for them.
        /// </summary>
        [OperationContract(Name = "GetTimeMultiplier")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        double GetTimeMultiplier(Guid customPollerID);

        /// <summary>
        /// The nine operations from here on form a grid: interface, node and summary scope crossed
        /// with all, counter and tabular pollers. Interface and node scopes take one id, and
        /// summary scope takes none.
        /// </summary>
        [OperationContract(Name = "GetInterfaceCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetInterfaceCustomPollers(int interfaceId);

        /// <summary>
        /// Node-scope row of the grid, taking a node id.
        /// </summary>
        [OperationContract(Name = "GetNodeCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetNodeCustomPollers(int nodeId);

        /// <summary>
        /// Summary-scope row of the grid, with no id.
        /// </summary>
        [OperationContract(Name = "GetSummaryCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetSummaryCustomPollers();

        /// <summary>
        /// Counter column of the grid for interface scope.
        /// </summary>
        [OperationContract(Name = "GetInterfaceCounterCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetInterfaceCounterCustomPollers(int interfaceId);

        /// <summary>
        /// Counter column for node scope.
        /// </summary>
        [OperationContract(Name = "GetNodeCounterCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetNodeCounterCustomPollers(int nodeId);

        /// <summary>
        /// Counter column for summary scope.
        /// </summary>
        [OperationContract(Name = "GetSummaryCounterCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetSummaryCounterCustomPollers();

        /// <summary>
        /// Tabular column of the grid for interface scope.
        /// </summary>
        [OperationContract(Name = "GetInterfaceTabularCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetInterfaceTabularCustomPollers(int interfaceId);

        /// <summary>
        /// Tabular column for node scope.
        /// </summary>
        [OperationContract(Name = "GetNodeTabularCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetNodeTabularCustomPollers(int nodeId);

        /// <summary>
        /// Tabular column for summary scope.
        /// </summary>
        [OperationContract(Name = "GetSummaryTabularCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetSummaryTabularCustomPollers();

        /// <summary>
        /// Guids only. Details come from GetCustomPoller, one call per id.
        /// </summary>
        [OperationContract(Name = "GetSortedCustomPollerIDs")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<Guid> GetSortedCustomPollerIDs();

        /// <summary>
        /// Changes only the enabled flag, so a client can toggle a poller without sending the whole
        /// CustomPoller as UpdateCustomPoller does.
        /// </summary>
        [OperationContract(Name = "UpdateCustomPollerEnabledField")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateCustomPollerEnabledField(Guid customPollerID, bool enabled);

        /// <summary>
        /// The wire name GetCustomPollerAssignments differs from the method name
        /// GetAllCustomPollerAssignments. Generated clients see the wire name.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerAssignments")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments GetAllCustomPollerAssignments();

        /// <summary>
        /// The wire name is singular while the method name is plural. Keep both as they stand.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerHistoryStatistic")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<CustomPollerStatistic> GetCustomPollerHistoryStatistics(Guid customPollerID);

        /// <summary>
        /// Like GetCustomPollerHistoryStatistics, but the wire name and method name differ in
        /// number, and this one narrows by node, interface and a count of elements.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerStatistic")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<CustomPollerStatistic> GetCustomPollerStatistics(Guid customPollerID, int nodeID, int interfaceID, int numberOfElements);

        /// <summary>
        /// Takes the same poller, node and interface triple as GetCustomPollerStatistics and
        /// answers only whether that assignment exists.
        /// </summary>
        [OperationContract(Name = "IsAssigned")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool IsAssigned(Guid customPollerID, int nodeID, int interfaceID);

        /// <summary>
        /// Both this and GetCustomPollerAssignmentsForNodeOnly take a node id and return the same
        /// type. Only the operation chosen decides which assignments come back.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerAssignmentsForNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments GetCustomPollerAssignmentsForNode(int nodeId);

        [OperationContract(Name = "GetCustomPollerAssignmentsForNodeOnly")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments GetCustomPollerAssignmentsForNodeOnly(int nodeId);

        /// <summary>
        /// The interface-id counterpart of the node assignment lookups.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerAssignmentsForInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments GetCustomPollerAssignmentsForInterface(int interfaceId);

        /// <summary>
        /// The returned Guid is the key every later custom poller call uses: get, update, delete,
        /// assign, statistics and chart data.
        /// </summary>
        [OperationContract(Name = "CreateCustomPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Guid CreateCustomPoller(CustomPoller poller);

        /// <summary>
        /// Sends the whole CustomPoller. To flip only its enabled state,
        /// UpdateCustomPollerEnabledField is the narrower call.
        /// </summary>
        [OperationContract(Name = "UpdateCustomPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateCustomPoller(CustomPoller customPoller);

        /// <summary>
        /// Deleting the poller and deleting its assignments are separate operations, both keyed by
        /// the poller Guid. A client that needs both runs two calls with no shared transaction.
        /// </summary>
        [OperationContract(Name = "DeleteCustomPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteCustomPoller(Guid customPollerId);

        /// <summary>
        /// Takes a poller Guid, not an assignment id, unlike UnassignCustomPollers below.
        /// </summary>
        [OperationContract(Name = "DeleteCustomPollerAssignment")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteCustomPollerAssignment(Guid customPollerId);

        /// <summary>
        /// Assigns every poller in customPollerIds to every node in nodeIds and returns the
        /// resulting assignments. For example, 3 nodes and 2 pollers describe 6 pairings.
        /// </summary>
        [OperationContract(Name = "AssignCustomPollersToNodes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments AssignCustomPollersToNodes(List<int> nodeIds, List<Guid> customPollerIds);

        /// <summary>
        /// The interface counterpart of AssignCustomPollersToNodes, with the same cross-product
        /// shape.
        /// </summary>
        [OperationContract(Name = "AssignCustomPollersToInterfaces")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments AssignCustomPollersToInterfaces(List<int> interfaceIds, List<Guid> customPollerIds);

        /// <summary>
        /// Takes assignment Guids, such as those in the collections returned by the assign calls,
        /// rather than poller Guids. Passing a poller id here addresses the wrong kind of key.
        /// </summary>
        [OperationContract(Name = "UnassignCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UnassignCustomPollers(List<Guid> customPollerAssignmentIds);

        /// <summary>
        /// Fetches one poller by the Guid from CreateCustomPoller or GetSortedCustomPollerIDs.
        /// </summary>
        [OperationContract(Name = "GetCustomPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPoller GetCustomPoller(Guid customPollerID);

        /// <summary>
        /// Takes the full CustomPoller rather than its Guid, so a caller holding only the Guid
        /// fetches it with GetCustomPoller first. maxRecords and sortOrder shape the returned
        /// DataTable.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerTopXXResourceData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetCustomPollerTopXXResourceData(int maxRecords, CustomPoller customPoller, string sortOrder, List<int> limitationIDs);

        /// <summary>
        /// Also takes the full CustomPoller object, like the top-records call above.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerSummaryStatusResourceData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetCustomPollerSummaryStatusResourceData(CustomPoller customPoller, List<int> limitationIDs);

        /// <summary>
        /// The nine chart operations from here on cross interface, node and summary scope with
        /// plain, comparison and min/max/avg data. All take a poller Guid, a date range, an
        /// interval, a limitation string and a rowID. Only interface and node scope add an id,
        /// placed just before rowID.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerInterfaceChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerInterfaceChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID);

        /// <summary>
        /// Node scope of the plain chart data, with nodeId in the slot interfaceId fills above.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerNodeChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerNodeChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID);

        /// <summary>
        /// Summary scope drops the object id, so rowID moves up to sixth place. Arguments shifted
        /// by one still compile when the types line up.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerSummaryChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerSummaryChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID);

        /// <summary>
        /// Comparison variant for interface scope, with the shared chart parameter order.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerInterfaceComparisonChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerInterfaceComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID);

        /// <summary>
        /// Comparison variant for node scope.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerNodeComparisonChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerNodeComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID);

        /// <summary>
        /// Comparison variant for summary scope, again without an object id.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerSummaryComparisonChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerSummaryComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID);

        /// <summary>
        /// Min/max/avg variant for interface scope.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerInterfaceMinMaxAvgChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerInterfaceMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID);

        /// <summary>
        /// Min/max/avg variant for node scope.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerNodeMinMaxAvgChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerNodeMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID);

        /// <summary>
        /// Min/max/avg variant for summary scope.
        /// </summary>
        [OperationContract(Name = "GetCustomPollerSummaryMinMaxAvgChartData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataSet GetCustomPollerSummaryMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID);

        /// <summary>
        /// Status data for one node, narrowed by limitationIDs.
        /// </summary>
        [OperationContract(Name = "GetNodeCustomPollerStatusResourceData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetNodeCustomPollerStatusResourceData(int nodeID, List<int> limitationIDs);

        /// <summary>
        /// Status data for one interface, narrowed by limitationIDs.
        /// </summary>
        [OperationContract(Name = "GetInterfaceCustomPollerStatusResourceData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetInterfaceCustomPollerStatusResourceData(int interfaceID, List<int> limitationIDs);

        /// <summary>
        /// Row lists follow the same interface, node and summary split as the chart data, keyed by
        /// a poller Guid named guid.
        /// </summary>
        [OperationContract(Name = "GetInterfaceCustomPollerRowsData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetInterfaceCustomPollerRowsData(Guid guid, int interfaceId);

        /// <summary>
        /// Node-scope row list.
        /// </summary>
        [OperationContract(Name = "GetNodeCustomPollerRowsData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetNodeCustomPollerRowsData(Guid guid, int nodeId);

        /// <summary>
        /// Summary-scope row list, taking only the poller Guid.
        /// </summary>
        [OperationContract(Name = "GetSummaryCustomPollerRowsData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetSummaryCustomPollerRowsData(Guid guid);

        /// <summary>
        /// Builds one string from an assignment and a row id, such as one of the row strings
        /// returned by GetRowsByCustomPollerAssignment.
        /// </summary>
        [OperationContract(Name = "GetLabelAndRowIDString")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string GetLabelAndRowIDString(CustomPollerAssignment pollerAssignment, string rowId);

        /// <summary>
        /// Takes a whole assignment rather than separate poller and object ids.
        /// </summary>
        [OperationContract(Name = "GetRowsByCustomPollerAssignment")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetRowsByCustomPollerAssignment(CustomPollerAssignment customPollerAssignment);

        /// <summary>
        /// Combines several pollers into one DataTable for a node. labelPollerID names the poller
        /// used for row labels and is passed apart from the collection.
        /// </summary>
        [OperationContract(Name = "GetTabularCustomPollerData")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetTabularCustomPollerData(CustomPollers customPollers, Guid labelPollerID, int nodeId, List<int> limitationIDs);
        #endregion

        #region Volume Methods
        /// <summary>
        /// Delete and update take the whole Volume, while GetVolume takes only an int id. A caller
        /// holding only an id fetches the volume first.
        /// </summary>
        [OperationContract(Name = "DeleteVolume")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteVolume(Volume volume);

        /// <summary>
        /// Returns the new volume's int id, the value GetVolume takes.
        /// </summary>
        [OperationContract(Name = "InsertVolume")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int InsertVolume(Volume volume);

        /// <summary>
        /// Sends the whole Volume object, the same shape DeleteVolume takes.
        /// </summary>
        [OperationContract(Name = "UpdateVolume")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateVolume(Volume volume);


        /// <summary>
        /// Reads one volume by the int id that InsertVolume returns.
        /// </summary>
        [OperationContract(Name = "GetVolume")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Volume GetVolume(int volumeID);
        #endregion

        #region Interface Methods
        /// <summary>
        /// Unlike DeleteVolume, interface deletion needs only the id. The underscored parameter
        /// name is part of the request message and stays as it is.
        /// </summary>
        [OperationContract(Name = "DeleteInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteInterface(int _interfaceId);

        /// <summary>
        /// Sends the whole Interface object.
        /// </summary>
        [OperationContract(Name = "UpdateInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateInterface(Interface _interface);

        /// <summary>
        /// Reads one interface by the int id that CreateNewInterface returns.
        /// </summary>
        [OperationContract(Name = "GetInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Interface GetInterface(int interfaceID);

        /// <summary>
        /// Returns the new interface's int id, the value GetInterface and DeleteInterface take.
        /// </summary>
        [OperationContract(Name = "CreateNewInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int CreateNewInterface(Interface _interface);
        #endregion

        #region Node Methods
        /// <summary>
        /// Deletes by node id alone.
        /// </summary>
        [OperationContract(Name = "DeleteNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteNode(int nodeId);

        /// <summary>
        /// Returns a Node rather than an int id, unlike InsertVolume and CreateNewInterface, so
        /// callers read what they need from the returned object.
        /// </summary>
        [OperationContract(Name = "InsertNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node InsertNode(Node node);

        /// <summary>
        /// Sends the whole Node object.
        /// </summary>
        [OperationContract(Name = "UpdateNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateNode(Node node);

        /// <summary>
        /// Reads one node by id. GetNodeWithOptions can also bring its interfaces and volumes in
        /// the same call.
        /// </summary>
        [OperationContract(Name = "GetNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node GetNode(int nodeId);

        /// <summary>
        /// Availability for one node over the date range, returned as a float.
        /// </summary>
        [OperationContract(Name = "GetAvailability")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        float GetAvailability(int nodeID, DateTime startDate, DateTime endDate);

        /// <summary>
        /// The blocking form of resource listing. The reply waits until the listing finishes, which
        /// can run into the client's timeout on slow devices.
        /// </summary>
        [OperationContract(Name = "ListResources")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Resources ListResources(Node node);

        /// <summary>
        /// Returns a Guid for the scheduled job. executeImmediately is the only switch on timing.
        /// </summary>
        [OperationContract(Name = "ScheduleSnmpJobForVMWareESX")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Guid ScheduleSnmpJobForVMWareESX(int nodeId, bool executeImmediately);

        /// <summary>
        /// Despite the Begin prefix, this is an ordinary request-reply operation returning a Guid.
        /// Callers pass that Guid to GetListResourcesStatus and call it repeatedly, instead of
        /// waiting on ListResources.
        /// </summary>
        [OperationContract(Name = "BeginListResources")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Guid BeginListResources(Node node);

        /// <summary>
        /// Reads progress for the operation id returned by BeginListResources.
        /// </summary>
        [OperationContract(Name = "GetListResourcesStatus")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        ListResourcesStatus GetListResourcesStatus(Guid listResourcesOperationId);

        /// <summary>
        /// Takes the fields of every SNMP version in one call. In the SNMP standards, community
        /// belongs to v1 and v2c, while username, context, authentication and privacy settings
        /// belong to v3, so callers fill the ones that match snmpVersion.
        /// </summary>
        [OperationContract(Name = "ValidateSNMP")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool ValidateSNMP(SNMPVersion snmpVersion, string ip, uint snmpPort, string community, string authKey, SNMPv3AuthType authType, SNMPv3PrivacyType privacyType, string privacyPassword, string context, string username);
        #endregion

        /// <summary>
        /// Looks up one OID by its value string.
        /// </summary>
        [OperationContract(Name = "GetOid")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Oid GetOid(string oidValue);

        /// <summary>
        /// Returns only the direct children of parentOid. Walking a deeper tree takes one call per
        /// level.
        /// </summary>
        [OperationContract(Name = "GetChildOids")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Oids GetChildOids(string parentOid);

        /// <summary>
        /// Searches by description, with a second criterion applied to MIBs.
        /// </summary>
        [OperationContract(Name = "GetSearchingOidsByDescription")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Oids GetSearchingOidsByDescription(string searchCriteria, string searchMIBsCriteria);

        /// <summary>
        /// Searches by name only, with no MIB criterion, unlike the description search.
        /// </summary>
        [OperationContract(Name = "GetSearchingOidsByName")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Oids GetSearchingOidsByName(string searchCriteria);

        /// <summary>
        /// Returns one icon as a MemoryStream for the given oid string.
        /// </summary>
        [OperationContract(Name = "GetIcon")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        MemoryStream GetIcon(string oid);

        /// <summary>
        /// Returns every icon in one reply keyed by string, so the message grows with the number of
        /// icons.
        /// </summary>
        [OperationContract(Name = "GetIcons")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, MemoryStream> GetIcons();

        #region Poller Methods
        /// <summary>
        /// Returns the new poller's int id, the value GetPoller and DeletePoller take.
        /// </summary>
        [OperationContract(Name = "InsertPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int InsertPoller(Poller poller);

        /// <summary>
        /// Deletes by the int id from InsertPoller.
        /// </summary>
        [OperationContract(Name = "DeletePoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeletePoller(int pollerID);

        /// <summary>
        /// Reads one poller by the int id from InsertPoller.
        /// </summary>
        [OperationContract(Name = "GetPoller")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Poller GetPoller(int pollerID);

        /// <summary>
        /// Gets all pollers for node.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        [OperationContract(Name = "GetPollersForNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Pollers GetPollersForNode(int nodeId);

        /// <summary>
        /// Gets the pollers for interface.
        /// </summary>
        /// <param name="interfaceId">The interface id.</param>
        [OperationContract(Name = "GetPollersForInterface")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Pollers GetPollersForInterface(int interfaceId);
        #endregion

        /// <summary>
        /// Return the distinct values from the nodes that are defined by the fieldName 
        /// </summary>
        [OperationContract(Name = "GetNodeDistinctValuesForField")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetNodeDistinctValuesForField(string fieldName);

        /// <summary>
        /// The out parameter travels back in the reply message together with the bool result, so
        /// response is filled on the client only after the call returns. snmpGetType is a free-form
        /// string.
        /// </summary>
        [OperationContract(Name = "SNMPQuery")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool SNMPQuery(string netObject, string oid, string snmpGetType, out Dictionary<string, string> response);

        #region Orion Methods
        /// <summary>
        /// Lists engines. GetEngine and GetEngineWithPollingSettings then take one engine's int id.
        /// </summary>
        [OperationContract(Name = "EnumerateJobEngines")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<JobEngineInfo> EnumerateJobEngines();

        /// <summary>
        /// Reads one engine by id.
        /// </summary>
        [OperationContract(Name = "GetEngine")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        JobEngineInfo GetEngine(int engineId);

        /// <summary>
        /// Its parameter is named EngineID, unlike engineId in GetEngine. That name is on the wire,
        /// so it stays as it is.
        /// </summary>
        [OperationContract(Name = "GetEngineWithPollingSettings")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        JobEngineInfo GetEngineWithPollingSettings(int EngineID);
        #endregion

        /// <summary>
        /// The two flags let one round trip bring the node's interfaces and volumes, where GetNode
        /// alone does not take them.
        /// </summary>
        [OperationContract(Name = "GetNodeWithOptions")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node GetNodeWithOptions(int nodeId, bool getInterfaces, bool getVolumes);

        /// <summary>
        /// Gets columns from the configured walk-file
        /// </summary>
        /// <param name="tableOID">Table OID</param>
        /// <param name="netObject">Orion net object ("N:id")</param>
        /// <returns>Dictionary (key="ColumnName", Value=dictionary(key=OID, value=VALUE))</returns>
        [OperationContract(Name = "GetColumns")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, Dictionary<string, string>> GetColumns(string tableOID, string netObject);

        /// <summary>
        /// Gets the engine id for net object.
        /// </summary>
        /// <param name="netObject">The net object.</param>
        [OperationContract(Name = "GetEngineIdForNetObject")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int GetEngineIdForNetObject(string netObject);

        /// <summary>
        /// Removes one poller's assignments from a whole list of nodes at once, keyed by the poller
        /// Guid rather than by assignment ids.
        /// </summary>
        [OperationContract(Name = "RemoveCustomPollerAssignmentsFromNodes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void RemoveCustomPollerAssignmentsFromNodes(List<int> nodeIdList, Guid customPollerId);

        /// <summary>
        /// The interface counterpart of RemoveCustomPollerAssignmentsFromNodes.
        /// </summary>
        [OperationContract(Name = "RemoveCustomPollerAssignmentsFromInterfaces")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void RemoveCustomPollerAssignmentsFromInterfaces(List<int> interfaceIdList, Guid customPollerId);

        #region SnmpCredentials methods
        /// <summary>
        /// Credentials are keyed by name. This returns the names that GetCredentials and
        /// DeleteCredentials take.
        /// </summary>
        [OperationContract(Name = "GetCredentialsSet")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetCredentialsSet();

        /// <summary>
        /// Inserts a full SnmpCredentials object. The parameter name crendentials is part of the
        /// request message and stays as it is.
        /// </summary>
        [OperationContract(Name = "InsertCredentials")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void InsertCredentials(SnmpCredentials crendentials);

        /// <summary>
        /// Deletes by credential name, one of those listed by GetCredentialsSet.
        /// </summary>
        [OperationContract(Name = "DeleteCredentials")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteCredentials(string CredentialName);

        /// <summary>
        /// Reads one credential set by the same name key.
        /// </summary>
        [OperationContract(Name = "GetCredentials")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        SnmpCredentials GetCredentials(string CredentialName);

        /// <summary>
        /// Sends the whole SnmpCredentials object, the same shape as InsertCredentials.
        /// </summary>
        [OperationContract(Name = "UpdateCredentials")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateCredentials(SnmpCredentials credentials);

        #endregion

        /// <summary>
        /// Stores server name, address and port together in one call.
        /// </summary>
        [OperationContract(Name = "UpdateWebsiteInfo")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateWebsiteInfo(string serverName, string ipAddress, int port);

        /// <summary>
        /// Reads the site address as a single string.
        /// </summary>
        [OperationContract(Name = "GetSiteAddress")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string GetSiteAddress();

        /// <summary>
        /// Reports only whether HTTPS is in use.
        /// </summary>
        [OperationContract(Name = "IsHttpsUsed")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool IsHttpsUsed();

        /// <summary>
        /// Filters devices by page type and by limitationIDs.
        /// </summary>
        [OperationContract(Name = "GetNetworkDevices")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<Node> GetNetworkDevices(NPMPageType pageType, List<int> limitationIDs);

        /// <summary>
        /// Returns device types as a string-to-string map, narrowed by limitationIDs.
        /// </summary>
        [OperationContract(Name = "GetNetworkDeviceTypes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, string> GetNetworkDeviceTypes(List<int> limitationIDs);

        /// <summary>
        /// Narrowed by limitationIDs, unlike GetVendors, which takes no argument.
        /// </summary>
        [OperationContract(Name = "GetAllVendors")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetAllVendors(List<int> limitationIDs);
        #region Alerts Methods
        /// <summary>
        /// Returns alerts as ordered pairs rather than a dictionary, so duplicate keys and their
        /// order survive the trip.
        /// </summary>
        [OperationContract(Name = "GetAlertList")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<KeyValuePair<string, string>> GetAlertList();

        /// <summary>
        /// maxRecords caps the table, and showAcknowledged decides whether acknowledged alerts
        /// appear.
        /// </summary>
        [OperationContract(Name = "GetAlertTable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetAlertTable(string netObject, string deviceType, string alertID, int maxRecords, bool showAcknowledged, List<int> limitationIDs);

        /// <summary>
        /// Acknowledges a batch of alerts by string key, recorded against accountID.
        /// </summary>
        [OperationContract(Name = "AcknowledgeAlertsAction")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void AcknowledgeAlertsAction(List<string> alertKeys, string accountID);

        #endregion

        #region External Website Methods
        /// <summary>
        /// Returns every external website. Single-site calls use the int id that
        /// CreateExternalWebsite returns.
        /// </summary>
        [OperationContract(Name = "GetExternalWebsites")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        ExternalWebsites GetExternalWebsites();

        /// <summary>
        /// Reads one site by its int id.
        /// </summary>
        [OperationContract(Name = "GetExternalWebsite")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        ExternalWebsite GetExternalWebsite(int id);

        /// <summary>
        /// Returns the new site's int id.
        /// </summary>
        [OperationContract(Name = "CreateExternalWebsite")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int CreateExternalWebsite(ExternalWebsite site);

        /// <summary>
        /// Sends the whole ExternalWebsite object.
        /// </summary>
        [OperationContract(Name = "UpdateExternalWebsite")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateExternalWebsite(ExternalWebsite site);

        /// <summary>
        /// Deletes by int id.
        /// </summary>
        [OperationContract(Name = "DeleteExternalWebsite")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteExternalWebsite(int id);
        #endregion
        #region Syslog Methods

        /// <summary>
        /// Adds a menu item to the menubar given by name. DeleteWebMenuItemByLink and
        /// RenameWebMenuItemByLink later find the item by its link, not by menubar.
        /// </summary>
        [OperationContract(Name = "AddNewWebMenuItemToMenubar")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void AddNewWebMenuItemToMenubar(WebMenuItem item, string menubarName);

        /// <summary>
        /// StringDictionary stores its keys in lower case, so key lookups in the result ignore case
        /// and enumerated keys come back lower-cased.
        /// </summary>
        [OperationContract(Name = "GetSeverities")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        StringDictionary GetSeverities();

        /// <summary>
        /// Same StringDictionary behaviour as GetSeverities: keys arrive lower-cased.
        /// </summary>
        [OperationContract(Name = "GetFacilities")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        StringDictionary GetFacilities();

        /// <summary>
        /// The wire name GetSusLogTable differs from the method name GetSysLogTable, and clients
        /// bind to the wire name. The sixteen parameters are positional, and many adjacent strings
        /// share a type, so swapped arguments still compile.
        /// </summary>
        [OperationContract(Name = "GetSusLogTable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetSysLogTable(string netObject, string deviceType,
                                      string vendor, string ipAddress, string severityCode, string facilityCode, string messageType,
                                      string messagePattern, string tag,
                                      DateTime periodBegin, DateTime periodEnd, int maxRecords,
                                      bool showClearedMessages, string relatedIP, string relatedMAC, List<int> limitationIDs);

        /// <summary>
        /// Clears messages by their int ids. Cleared messages are what showClearedMessages in
        /// GetSysLogTable refers to.
        /// </summary>
        [OperationContract(Name = "ClearMessages")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void ClearMessages(List<int> msgIDs);

        /// <summary>
        /// A yes-or-no check that avoids fetching a syslog table just to learn whether it would be
        /// empty.
        /// </summary>
        [OperationContract(Name = "AreSyslogMessagesAvailable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool AreSyslogMessagesAvailable();
        #endregion
        #region Trap Methods
        /// <summary>
        /// Returns trap type names as strings, the same type GetTrapTable takes for trapType.
        /// </summary>
        [OperationContract(Name = "GetTrapTypes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetTrapTypes();

        /// <summary>
        /// Returns community strings, the same type GetTrapTable takes for community.
        /// </summary>
        [OperationContract(Name = "GetCommunities")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<string> GetCommunities();

        /// <summary>
        /// Nine positional parameters, with several adjacent strings, so an order mistake compiles.
        /// </summary>
        [OperationContract(Name = "GetTrapTable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DataTable GetTrapTable(int nodeID, string machineType, string trapType, string sourceIpAddr,
                                    string community, DateTime periodBegin, DateTime periodEnd, int maxRecords,
                                    List<int> limitationIDs);

        /// <summary>
        /// The trap counterpart of AreSyslogMessagesAvailable.
        /// </summary>
        [OperationContract(Name = "AreTrapsAvailable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool AreTrapsAvailable();
        #endregion

        /// <summary>
        /// The two flags decide whether IP and MAC addresses come back with the virtual machines of
        /// the host node.
        /// </summary>
        [OperationContract(Name = "GetVirtualMachinesWithOptions")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        VirtualMachines GetVirtualMachinesWithOptions(int hostNodeId, bool includeIps, bool includeMacAddresses);

        /// <summary>
        /// Checks only whether a node is ESX. GetESXNode and GetNodeHardwareType return fuller
        /// answers.
        /// </summary>
        [OperationContract(Name = "IsNodeESX")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool IsNodeESX(int nodeId);

        /// <summary>
        /// Returns a full Node for the given id.
        /// </summary>
        [OperationContract(Name = "GetESXNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node GetESXNode(int nodeID);

        /// <summary>
        /// Returns the hardware type as a NodeHardwareType value rather than a bool.
        /// </summary>
        [OperationContract(Name = "GetNodeHardwareType")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        NodeHardwareType GetNodeHardwareType(int nodeId);

        /// <summary>
        /// Returns the host Node for the id given.
        /// </summary>
        [OperationContract(Name = "GetHostNodeByVirtualMachine")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node GetHostNodeByVirtualMachine(int id);

        /// <summary>
        /// Finds the menu item by its link string, so two items with one link cannot be told apart
        /// here.
        /// </summary>
        [OperationContract(Name = "DeleteWebMenuItemByLink")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteWebMenuItemByLink(string link);

        /// <summary>
        /// Takes three strings with the link last. Passing the link first still compiles and
        /// renames the wrong item.
        /// </summary>
        [OperationContract(Name = "RenameWebMenuItemByLink")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void RenameWebMenuItemByLink(string newName, string newDescription, string link);

        #region VmWare

        /// <summary>
        /// CPU load comes back as an int, while memory load below is a double.
        /// </summary>
        [OperationContract(Name = "GetTotalCPULoadForESXServer")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int GetTotalCPULoadForESXServer(int nodeId);

        /// <summary>
        /// Memory load for the same ESX node, as a double.
        /// </summary>
        [OperationContract(Name = "GetTotalMemoryLoadForESXServer")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        double GetTotalMemoryLoadForESXServer(int nodeId);
        #endregion

        /// <summary>
        /// The three bulk updates are separate calls per engine with no shared transaction. Setting
        /// node, interface and volume intervals takes three round trips.
        /// </summary>
        [OperationContract(Name = "BulkUpdateNodePollingInterval")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void BulkUpdateNodePollingInterval(int pollInterval, int engineId);

        /// <summary>
        /// Interface counterpart of the bulk node update, with the same parameters.
        /// </summary>
        [OperationContract(Name = "BulkUpdateInterfacePollingInterval")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void BulkUpdateInterfacePollingInterval(int pollInterval, int engineId);

        /// <summary>
        /// Volume counterpart of the bulk node update.
        /// </summary>
        [OperationContract(Name = "BulkUpdateVolumePollingInterval")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void BulkUpdateVolumePollingInterval(int pollInterval, int engineId);

        #region Discovery
        /// <summary>
        /// Discovery calls are keyed by the int profile id that CreateDiscoveryProfile returns.
        /// </summary>
        [OperationContract(Name = "GetDiscoveryConfigurationByProfile")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DiscoveryConfiguration GetDiscoveryConfigurationByProfile(int profileID);

        /// <summary>
        /// The wire name DeleteDicoveryResultsByProfile differs from the method name. Generated
        /// clients see the wire name.
        /// </summary>
        [OperationContract(Name = "DeleteDicoveryResultsByProfile")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteDiscoveryResultsByProfile(int profileID);

        /// <summary>
        /// Deletes the profile itself, while results are removed by DeleteDiscoveryResultsByProfile
        /// in a separate call.
        /// </summary>
        [OperationContract(Name = "DeleteDiscoveryProfile")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void DeleteDiscoveryProfile(int profileID);

        /// <summary>
        /// Creates a job for an existing profile, so the profile must be created first.
        /// </summary>
        [OperationContract(Name = "CreateDiscoveryJob")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void CreateDiscoveryJob(int profileID, bool executeImmediately);

        /// <summary>
        /// Returns the int profile id used by every other discovery call.
        /// </summary>
        [OperationContract(Name = "CreateDiscoveryProfile")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int CreateDiscoveryProfile(DiscoveryConfiguration configuration);

        /// <summary>
        /// Sends the whole DiscoveryConfiguration, the same shape as CreateDiscoveryProfile.
        /// </summary>
        [OperationContract(Name = "UpdateDiscoveryProfile")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void UpdateDiscoveryProfile(DiscoveryConfiguration configuration);

        /// <summary>
        /// Reads progress for a profile's job. Callers call it repeatedly while the job runs.
        /// </summary>
        [OperationContract(Name = "GetDiscoveryJobProgress")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DiscoveryJobProgressInfo GetDiscoveryJobProgress(int profileID);

        /// <summary>
        /// Returns a DiscoveryResult, the type ImportDiscoveryResults takes.
        /// </summary>
        [OperationContract(Name = "GetDiscoveryResults")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        DiscoveryResult GetDiscoveryResults(int profileID);

        /// <summary>
        /// Cancels discovery for a profile id.
        /// </summary>
        [OperationContract(Name = "CancelDiscovery")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void CancelDiscovery(int profileID);

        /// <summary>
        /// The sequence is enumerated when the request is serialized, so a lazy query behind
        /// bulkList runs on the client at call time. The result is one string, not a per-entry
        /// list.
        /// </summary>
        [OperationContract(Name = "ValidateBulkList")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        string ValidateBulkList(IEnumerable<string> bulkList);

        /// <summary>
        /// errorMessage travels back in the reply beside the subnet list, so callers check it as
        /// well as the returned list.
        /// </summary>
        [OperationContract(Name = "FindRouterSubnets")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<Subnet> FindRouterSubnets(string router, List<SnmpEntry> credentials, int engine, out string errorMessage);

        /// <summary>
        /// Returns the license count as an int.
        /// </summary>
        [OperationContract(Name = "GetLicenseCount")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        int GetLicenseCount();

        /// <summary>
        /// Takes no arguments and returns nothing, so its whole effect stays on the service side.
        /// </summary>
        [OperationContract(Name = "ValidateProfilesTimeout")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void ValidateProfilesTimeout();

        /// <summary>
        /// Takes a DiscoveryResult such as one from GetDiscoveryResults and returns one import
        /// result per imported item.
        /// </summary>
        [OperationContract(Name = "ImportDiscoveryResults")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        List<DiscoveryImportResult> ImportDiscoveryResults(DiscoveryResult discoveryResult);
        #endregion


        /// <summary>
        /// Values come back as object, so callers cast each one. Only the property names in the
        /// collection passed in are returned.
        /// </summary>
        [OperationContract(Name = "GetNodeCustomProperties")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, object> GetNodeCustomProperties(int nodeId, ICollection<string> properties);

        /// <summary>
        /// Interface counterpart of GetNodeCustomProperties, with the same shape.
        /// </summary>
        [OperationContract(Name = "GetInterfaceCustomProperties")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, object> GetInterfaceCustomProperties(int interfaceId, ICollection<string> properties);

        /// <summary>
        /// Volume counterpart of GetNodeCustomProperties.
        /// </summary>
        [OperationContract(Name = "GetVolumeCustomProperties")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Dictionary<string, object> GetVolumeCustomProperties(int volumeId, ICollection<string> properties);

        /// <summary>
        /// Returns the current engine status in one object.
        /// </summary>
        [OperationContract(Name = "GetCurrentPollingEngineStatus")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        PollingEngineStatus GetCurrentPollingEngineStatus();

        /// <summary>
        /// Net objects are addressed by a string id here, not by the int ids used in the node and
        /// interface calls.
        /// </summary>
        [OperationContract(Name = "PollNow")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void PollNow(string netObjectId);

        /// <summary>
        /// Same string net object id as PollNow.
        /// </summary>
        [OperationContract(Name = "Rediscover")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void Rediscover(string netObjectId);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [OperationContract(Name = "RefreshSettingsFromDatabase")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void RefreshSettingsFromDatabase();

        /// <summary>
        /// Four adjacent int intervals, so an argument order mistake compiles without complaint.
        /// </summary>
        [OperationContract(Name = "ApplyPollingIntervals")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void ApplyPollingIntervals(int nodePollInterval, int interfacePollInterval, int volumePollInterval,
                                   int rediscoveryInterval);

        /// <summary>
        /// Three adjacent ints with no rediscovery interval, unlike ApplyPollingIntervals.
        /// </summary>
        [OperationContract(Name = "ApplyStatPollingIntervals")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void ApplyStatPollingIntervals(int nodePollInterval, int interfacePollInterval, int volumePollInterval);

        /// <summary>
        /// Shuts down the net object named by its string id. AdministrativelyEnable takes the same
        /// id to turn it back on.
        /// </summary>
        [OperationContract(Name = "AdministrativelyShutDown")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void AdministrativelyShutDown(string netObjectId);

        /// <summary>
        /// The counterpart of AdministrativelyShutDown.
        /// </summary>
        [OperationContract(Name = "AdministrativelyEnable")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void AdministrativelyEnable(string netObjectId);

        /// <summary>
        /// Sets the power level of the interface given by its string net object id, with the level
        /// passed as an int.
        /// </summary>
        [OperationContract(Name = "EnergyWiseSetInterfacePowerLevel")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        void EnergyWiseSetInterfacePowerLevel(string netObjectId, int level);

        #endregion
    }
}
