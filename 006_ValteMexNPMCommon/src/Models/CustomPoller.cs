/*
 * Holds the settings of one custom SNMP poller (MIB, OID, column, unit, time units, formula,
 * labels, enums) as a data contract, together with the nodes and interfaces it is attached to.
 * Properties only read and write private backing fields; the DataContractSerializer moves only the
 * fields marked DataMember, so Nodes and Interfaces never travel and a Clone leaves them null.
 * FullOID combines OID and ColumnNumber. UnitAbbv, GetUnit and TimeMultiplier build display text
 * and a seconds factor from Unit and from whichever of DefaultDisplayTimeUnitID or TimeUnitID is
 * nonzero, looked up in the TimeUnits collection.
 */
using System;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;
using System.ComponentModel;
using ValteMex.Orion.NPM.Web.Common;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// Serializable covers every field for formatter-style serialization, while DataContract limits
    /// the DataContractSerializer to the DataMember fields; Name and Namespace set the root element
    /// name and XML namespace that Clone writes and then reads back.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/NPM", Name = "CustomPoller")]
    public class CustomPoller : IGetIdentifier<Guid>
    {
        #region Public Member Variables 

        [NetworkObjectDisplay(Caption = "MIB Name")]
        public string MIB 
        { 
            get 
            { 
                return mib;
            }
            set
            {
                mib = value;
            }
        }

        [NetworkObjectDisplay(Caption = "OID")]
        public string OID
        {
            get
            {
                return oid;
            }
            set
            {
                oid = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Description")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Keep Historical Data")]
        public bool IncludeHistoricStatistics 
        { 
            get{ return includeHistoricStatistics; }
            set { includeHistoricStatistics = value; }
        }
        
        [NetworkObjectDisplay(Caption = "Enabled")]
        public bool Enabled { get { return enabled; } set{enabled = value;} }
        
        [NetworkObjectDisplay(Caption = "SNMP Get Type")]
        public string SNMPGetType
        {
            get
            {
                return snmpGetType;
            }
            set
            {
                snmpGetType = value;
            }
        }
        
        [NetworkObjectDisplay(Caption = "Formula")]
        public string Formula 
        {
            get
            {
                return formula;
            }
            set
            {
                formula = value;
            }
        }

        [NetworkObjectDisplay(Caption = "LabelType")]
        public CustomPollerLabelType LabelType 
        {
            get
            {
                return labelType;
            }
            set
            {
                labelType = value;
            }
        }
                
        [NetworkObjectDisplay(Caption = "LabelDetail")]
        public string LabelDetail 
        {
            get
            {
                return labelDetail;
            }
            set
            {
                labelDetail = value;
            }
        }
        
        /// <summary>
        /// UnitAbbv, GetUnit and TimeMultiplier look time unit IDs up through this collection, so
        /// it must be set whenever either time unit ID is nonzero, or those calls throw a
        /// NullReferenceException.
        /// </summary>
        public TimeUnits TimeUnits { get { return _timeUnits; } set { _timeUnits = value; } }

        
        /// <summary>
        /// A value of 0 means no column, and FullOID then returns the OID unchanged.
        /// </summary>
        [NetworkObjectDisplay(Caption = "Column Number")]
        public int ColumnNumber
        {
            get
            {
                return columnNumber;
            }
            set
            {
                columnNumber = value;
            }
        }
        
        public CustomPollerEnums PollerEnums 
        {
            get
            {
                return pollerEnums;
            }
            set
            {
                pollerEnums = value;
            }
        }

        public Nodes Nodes 
        { 
            get
            {
                return nodes;
            }
            set
            {
                nodes = value;
            }    
        }

        public Interfaces Interfaces
        {
            get
            {
                return interfaces;
            }
            set
            {
                interfaces = value;
            }
        }
        #endregion

        /// <summary>
        /// This field and nodes carry no DataMember attribute, so the DataContractSerializer skips
        /// them, and a deserialized or cloned poller has both set to null.
        /// </summary>
        private Interfaces interfaces;

        private Nodes nodes;

        #region DataMembers
        /// <summary>
        /// Every member shares Order = 1, so the DataContractSerializer writes them sorted
        /// alphabetically by Name within that order; renaming a Name changes both the element name
        /// and its position in the XML.
        /// </summary>
        [DataMember(Name = "CustomPollerID", Order = 1)]
        private Guid customPollerID;

        [DataMember(Name = "UniqueName", Order = 1)]
        private string uniqueName;

        [DataMember(Name = "Description", Order = 1)]
        private string description;

        [DataMember(Name = "OID", Order = 1)]
        private string oid;

        [DataMember(Name = "MIB", Order = 1)]
        private string mib;

        [DataMember(Name = "SNMPGetType", Order = 1)]
        private string snmpGetType;

        [DataMember(Name = "NetObjectPrefix", Order = 1)]
        private string netObjectPrefix;

        [DataMember(Name = "GroupName", Order = 1)]
        private string groupName;

        [DataMember(Name = "PollerType", Order = 1)]
        private CustomPollerType pollerType;

        [DataMember(Name = "CustomPollerParserID", Order = 1)]
        private int customPollerParserID;

        [DataMember(Name = "Format", Order = 1)]
        private string format;
        
        [DataMember(Name = "Enabled", Order = 1)]
        private bool enabled;

        [DataMember(Name = "IncludeHistoricStatistics", Order = 1)]
        private bool includeHistoricStatistics;

        [DataMember(Name = "Unit", Order = 1)]
        private string unit;

        [DataMember(Name = "TimeUnitID", Order = 1)]
        private int timeUnitID;

        [DataMember(Name = "TimeUnitQuantity", Order = 1)]
        private int timeUnitQuantity = 0;

        [DataMember(Name = "DefaultDisplayTimeUnitID", Order = 1)]
        private int defaultDisplayTimeUnitID;

        [DataMember(Name = "LastChange", Order = 1)]
        private DateTime lastChange;

        [DataMember(Name = "TimeUnits", Order = 1)]
        private TimeUnits _timeUnits;

        [DataMember(Name = "PollerEnums", Order = 1)]
        private CustomPollerEnums pollerEnums;
        
        [DataMember(Name = "ColumnNumber", Order = 1)]
        private int columnNumber = 0;

        [DataMember(Name = "Formula", Order = 1)]
        private string formula;

        [DataMember(Name = "LabelType", Order = 1)]
        private CustomPollerLabelType labelType;

        /// <summary>
        /// The DataContractSerializer creates objects without running constructors or field
        /// initializers, so a deserialized instance keeps this "" (and the 0 values above) only if
        /// the XML carries them.
        /// </summary>
        [DataMember(Name = "LabelDetail", Order = 1)]
        private string labelDetail = "";
        #endregion


        #region Public Member Methods
        [NetworkObjectDisplay(Caption = "Unique Name")]
        public string UniqueName 
        {
            get
            { 
                return this.uniqueName; 
            }   
            set 
            { 
                this.uniqueName = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Net Object Prefix")]
        public string NetObjectPrefix 
        {
            get
            { 
                return this.netObjectPrefix; 
            }
            set
            {
                this.netObjectPrefix = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Group Name")]
        public string GroupName 
        {
            get
            {
                return this.groupName; 
            }
            set
            {
                this.groupName = value;
            }
        }


        [NetworkObjectDisplay(Caption = "Poller Type")]
        public CustomPollerType PollerType 
        {
            get
            {
                return this.pollerType; 
            }
            set
            {
                this.pollerType = value;
            }
        }
        public int CustomPollerParserID 
        {
            get
            {
                return this.customPollerParserID; 
            }
            set
            {
                this.customPollerParserID = value;
            }
        }
        [NetworkObjectDisplay(Caption = "Format")]
        public string Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Unit")]
        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
            }
        }
        /// <summary>
        /// Time unit ID that UnitAbbv, GetUnit and TimeMultiplier fall back to only when
        /// DefaultDisplayTimeUnitID is 0; a 0 here as well means no time unit.
        /// </summary>
        public int TimeUnitID 
        {
            get
            {
                return this.timeUnitID; 
            } 
            set 
            { 
                this.timeUnitID = value;
            }
        }
        public int TimeUnitQuantity 
        {
            get
            {
                return this.timeUnitQuantity; 
            }
            set
            {
                this.timeUnitQuantity = value;
            }
        }
        /// <summary>
        /// When nonzero, this takes precedence over TimeUnitID in UnitAbbv, GetUnit and
        /// TimeMultiplier.
        /// </summary>
        public int DefaultDisplayTimeUnitID 
        {
            get
            {
                return this.defaultDisplayTimeUnitID; 
            } 
            set 
            { 
                this.defaultDisplayTimeUnitID = value;
            }
        }

        [NetworkObjectDisplay(Caption = "Last Change")]
        public DateTime LastChange 
        {
            get
            {
                return this.lastChange; 
            }
            set
            {
                this.lastChange = value;
            }
        }
        
        public string FullOID
        {
            get
            {
                if (this.ColumnNumber == 0)
                {
                    return this.OID;
                }
                return String.Format("{0}.{1}", this.OID, this.ColumnNumber);
            }
        }


        /// <summary>
        /// Satisfies IGetIdentifier&lt;Guid&gt; by returning CustomPollerID, so setting
        /// CustomPollerID also changes ID.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.CustomPollerID;
            }
        }

        public Guid CustomPollerID
        {
            get
            {
                return this.customPollerID;
            }
            set
            {
                this.customPollerID = value;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Passes false, so a Gauge poller gets no per-time suffix through this overload.
        /// </summary>
        public string UnitAbbv() { return UnitAbbv(false); }
        public string UnitAbbv(bool forceUseTimeUnit)
        {
            // Starts as null; C# string concatenation treats null as empty, so the first +=
            // produces just the appended text.
            string strUnitAbbv = null;
            // A null Unit throws a NullReferenceException here; only an empty Unit returns "".
            if (this.Unit.Length == 0)
            {
                return "";
            }
            //Take the lowercased first letter of each word in the Unit
            foreach (string piece in this.Unit.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries))
            {
                strUnitAbbv += piece.Substring(0, 1).ToLower();
            }

            //Append the "p"
            if (this.PollerType == CustomPollerType.Gauge && forceUseTimeUnit != false ||
                this.PollerType != CustomPollerType.Gauge)
            {
                // DefaultDisplayTimeUnitID wins over TimeUnitID; if both are 0, no suffix is
                // added. Example: Unit "Octets Received", a non-Gauge poller, and a time unit
                // whose GetAbbv() returns X give "or" + "p" + X.
                if (DefaultDisplayTimeUnitID != 0)
                {
                    strUnitAbbv += "p" + TimeUnits.FindByID(DefaultDisplayTimeUnitID).GetAbbv();
                }
                else if (TimeUnitID != 0)
                {
                    strUnitAbbv += "p" + TimeUnits.FindByID(TimeUnitID).GetAbbv();
                }
            }

            return strUnitAbbv;
        }

        /// <summary>
        /// Picks the time unit with the same precedence as GetUnit but ignores PollerType, so a
        /// Gauge poller still gets its unit's Seconds. For example, a unit with Seconds 60 yields
        /// 60f, and 1f is returned when both IDs are 0.
        /// </summary>
        public float TimeMultiplier()
        {
            if (DefaultDisplayTimeUnitID != 0)
            {
                return Convert.ToSingle(TimeUnits.FindByID(DefaultDisplayTimeUnitID).Seconds);
            }
            else if (this.TimeUnitID != 0)
            {
                return Convert.ToSingle(TimeUnits.FindByID(TimeUnitID).Seconds);
            }
            else
            {
                return 1f;
            }
        }
        /// <summary>
        /// Passes false, so a Gauge poller's unit comes back without a "per" suffix.
        /// </summary>
        public string GetUnit() { return GetUnit(false); }
        /// <summary>
        /// Builds the long form of UnitAbbv's text: for a non-Gauge poller with Unit "Octets" and a
        /// time unit named Minute, the result is "Octets per Minute". As with UnitAbbv, a null Unit
        /// throws and an empty Unit returns "".
        /// </summary>
        public string GetUnit(bool ForceUseTimeUnit)
        {
            string strUnit = this.Unit;
            if (strUnit.Length == 0)
            {
                return "";
            }

            if (this.PollerType == CustomPollerType.Gauge && ForceUseTimeUnit != false ||
                this.PollerType != CustomPollerType.Gauge)
            {
                if (DefaultDisplayTimeUnitID != 0)
                {
                    strUnit += " per " + TimeUnits.FindByID(DefaultDisplayTimeUnitID).Name;
                }
                else if (TimeUnitID != 0)
                {
                    strUnit += " per " + TimeUnits.FindByID(TimeUnitID).Name;
                }
            }

            return strUnit;
        }

        /// <summary>
        /// Create a copy of the object
        /// </summary>
        public CustomPoller Clone()
        {
            // There is no clone on DataContract, so we go around the opening barn door.
            StringWriter writer = new StringWriter();
            // The copy is made by writing this object as XML into the StringWriter and then
            // deserializing that text, so only DataMember fields carry over.
            using (XmlTextWriter xmlWriter = new XmlTextWriter(writer))
            {
                var serializer = new DataContractSerializer(typeof(CustomPoller));
                serializer.WriteObject(xmlWriter, this);

                StringReader reader = new StringReader(writer.ToString());
                using (XmlTextReader xmlReader = new XmlTextReader(reader))
                {
                    // The result is a new object graph: reference members such as TimeUnits and
                    // PollerEnums are rebuilt rather than shared with the source, while Nodes and
                    // Interfaces stay null.
                    CustomPoller poller = (CustomPoller)serializer.ReadObject(xmlReader);
                    return poller;
                }
            }
        }
        #endregion
    }
}
