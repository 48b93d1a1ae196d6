/*
 * Declares member-less data contracts in the NPM namespace, each serialized as an empty element
 * under its contract name. The names are fixed in the attributes, so renaming a class keeps its
 * wire name, while changing Name or Namespace breaks exchange with peers that expect the old one.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    // Data contracts of the business-layer operations; the code here reads none of their members.
    [Serializable]
    [DataContract(Name = "CustomPollerAssignment", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class CustomPollerAssignment
    {
    }

    /// <summary>
    /// Despite its plural name this is not a Collection&lt;K,V&gt; like Interfaces or Volumes. It
    /// has no Add, FindByID or enumeration, and it holds no items.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CustomPollerAssignments", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class CustomPollerAssignments
    {
    }

    [Serializable]
    [DataContract(Name = "CustomPollerEnums", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class CustomPollerEnums
    {
    }

    [Serializable]
    [DataContract(Name = "CustomPollerStatistic", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class CustomPollerStatistic
    {
    }

    /// <summary>
    /// With both [Serializable] and [DataContract], the DataContractSerializer follows the data
    /// contract, so only [DataMember] members would be written, and there are none here.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DiscoveryConfiguration", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class DiscoveryConfiguration
    {
    }

    [Serializable]
    [DataContract(Name = "DiscoveryImportResult", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class DiscoveryImportResult
    {
    }

    [Serializable]
    [DataContract(Name = "DiscoveryJobProgressInfo", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class DiscoveryJobProgressInfo
    {
    }

    [Serializable]
    [DataContract(Name = "DiscoveryResult", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class DiscoveryResult
    {
    }

    [Serializable]
    [DataContract(Name = "ExternalWebsite", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class ExternalWebsite
    {
    }

    /// <summary>
    /// Nothing here links ExternalWebsites to ExternalWebsite, so it contains no ExternalWebsite
    /// entries.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ExternalWebsites", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class ExternalWebsites
    {
    }

    [Serializable]
    [DataContract(Name = "JobEngineInfo", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class JobEngineInfo
    {
    }

    [Serializable]
    [DataContract(Name = "ListResourcesStatus", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class ListResourcesStatus
    {
    }

    [Serializable]
    [DataContract(Name = "Oid", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Oid
    {
    }

    /// <summary>
    /// Giving Oids items means adding [DataMember] members, which then appear on the wire and must
    /// match the other side.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Oids", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Oids
    {
    }

    [Serializable]
    [DataContract(Name = "Poller", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Poller
    {
    }

    [Serializable]
    [DataContract(Name = "Pollers", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Pollers
    {
    }

    [Serializable]
    [DataContract(Name = "PollingEngineStatus", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class PollingEngineStatus
    {
    }

    [Serializable]
    [DataContract(Name = "Resources", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Resources
    {
    }

    [Serializable]
    [DataContract(Name = "SnmpEntry", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class SnmpEntry
    {
    }

    [Serializable]
    [DataContract(Name = "Subnet", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Subnet
    {
    }

    [Serializable]
    [DataContract(Name = "Views", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Views
    {
    }

    [Serializable]
    [DataContract(Name = "VirtualMachines", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class VirtualMachines
    {
    }

    [Serializable]
    [DataContract(Name = "WebMenuItem", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class WebMenuItem
    {
    }

    [Serializable]
    [DataContract(Name = "WebResource", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class WebResource
    {
    }

    /// <summary>
    /// None of these classes implements IGetIdentifier, so none can be an item of a
    /// Collection&lt;K,V&gt; the way Interface and Volume are.
    /// </summary>
    [Serializable]
    [DataContract(Name = "WebResources", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class WebResources
    {
    }
}
