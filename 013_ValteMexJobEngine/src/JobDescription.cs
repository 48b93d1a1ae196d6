namespace ValteMex.JobEngine
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    using ValteMex.JobEngine.Serialization;

    /// <summary>
    /// Contains all information require to run an job, the type to run as a job, timeout, and result time to live
    /// Run as true means run as sysem account and use the job credential
    /// </summary>
    [DataContract (Name="JobDescription", Namespace="http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobDescription
    {
        /// <summary>
        /// Timeout for the job set to 5 minutes
        /// </summary>
        [DataMember (Name="Timeout", Order=1)]
        private TimeSpan timeout = TimeSpan.FromMinutes(5);
        /// <summary>
        /// time to live of this job's results, set to 5 minutes
        /// </summary>
        [DataMember (Name="ResultTTL", Order=1)]
        private TimeSpan resultTTL = TimeSpan.FromMinutes(5);
        /// <summary>
        /// name of the job type
        /// </summary>
        [DataMember (Name="JobType", Order=1)]
        private string typeName;
        /// <summary>
        /// job config data, format is the job type's choice
        /// </summary>
        [DataMember (Name="JobConfiguration", Order=1)]
        private string jobDetailConfiguration;
        /// <summary>
        /// run job as job credential or system account
        /// </summary>
        [DataMember (Name="RunAs", Order=1)]
        private bool runas;
        /// <summary>
        /// obsolete member just preserved for WCF serialization 
        /// </summary>
        [DataMember (Name="JobCredential", Order=1)]
        private JobCredential jobCredential = JobCredential.Empty;

        /// <summary>
        /// set when running as job credential, holds a username and password
        /// </summary>
        [DataMember (Name="Credential", Order=2)]
        private Credential credential = Credential.Empty;
        /// <summary>
        /// obsolete member just preserved for WCF serialization 
        /// </summary>
        [DataMember (Name="TargetNode", Order=1)]
        private TargetNode node = new TargetNode();
        /// <summary>
        /// Target node, to run the job on
        /// </summary>
        [DataMember (Name="hostAddress", Order=2)]
        private HostAddress targetNode = new HostAddress();
        /// <summary>
        /// Version string for the legacy engine
        /// </summary>
        [DataMember (Name="legacyEngine", Order=2)]
        private string legacyEngine;
        /// <summary>
        /// job namespace
        /// </summary>
        [DataMember (Name = "JobNamespace", Order = 2)]
        private string jobNamespace;
        /// <summary>
        /// job priority
        /// </summary>
        [DataMember(Name = "priority", IsRequired = false, Order = 3, EmitDefaultValue = true)]
        private JobPriority priority;

        #region job member accessors
        /// <summary>
        /// name of the type to run
        /// </summary>
        public string TypeName
        {
            get {return typeName;}
            set {typeName = value;}
        }
        /// <summary>
        /// timeout is in timespan
        /// </summary>
        public TimeSpan Timeout
        {
            get {return timeout;}
            set {timeout = value;}
        }
        /// <summary>
        /// time to live of the results
        /// </summary>
        public TimeSpan ResultTTL
        {
            get {return resultTTL;}
            set {resultTTL = value;}
        }
        /// <summary>
        /// job configuration data, job's choice, for example xml
        /// </summary>
        public string JobDetailConfiguration
        {
            get {return jobDetailConfiguration;}
            set {jobDetailConfiguration = value;}
        }
        /// <summary>
        /// run as job credentail or system account
        /// </summary>
        public bool RunAs
        {
            get {return runas;}
            set {runas = value;}
        }

        /// <summary>
        /// Credential to use for running the job, replacement for JobCredential
        /// </summary>
        /// <remarks>If the value is set to null, it's going to be set to an empty credential, such an empty credential is always invalid, 
        /// when it's used for authenticating the user</remarks>
        [Obsolete ("Use the Credential property")]
        public JobCredential JobCredential
        {
            get {return jobCredential;}
            // Null is replaced by the shared read-only empty credential, so the property never
            // returns null; setting members on that instance afterwards throws.
            set 
            {
                if (null == value)
                {
                    jobCredential = JobCredential.Empty;
                }
                else
                {
                    jobCredential = value;
                }
            }
        }

        /// <summary>
        /// Credential to use for running the job
        /// </summary>
        /// <remarks>If the value is set to null, it's going to be set to an empty credential, such an empty credential is always invalid, 
        /// when it's used for authenticating the user</remarks>
        public Credential Credential
        {
            get { return credential; }
            // Null is replaced by Credential.Empty, so callers can read Credential without a null
            // check.
            set
            {
                if (null == value)
                {
                    credential = Credential.Empty;
                }
                else
                {
                    credential = value;
                }
            }
        }

        /// <summary>
        /// target node to execute the job on, old version
        /// </summary>
        /// <remarks>If the value is set to null, it's going to be set to an empty node, however, such an empty node is considered valid, thus the job will not be rans on it.</remarks>
        [Obsolete("use TargetNode")]
        public TargetNode OldTargetNode
        {
            get
            {
                return this.node;
            }
            // Null becomes a fresh empty node rather than a shared instance, so each description
            // owns its own node.
            set
            {
                if (value == null)
                {
                    this.node = new TargetNode();
                }
                else
                {
                    this.node = value;
                }
            }
        }

        /// <summary>
        /// target node to execute the job on
        /// </summary>
        /// <remarks>If the value is set to null, it's going to be set to an empty node, however, such an empty node is considered valid, thus the job will not be rans on it.</remarks>
        public HostAddress TargetNode
        {
            get {return targetNode;}
            // Null becomes a fresh empty HostAddress, so TargetNode is never null after
            // assignment.
            set 
            {
                if (value == null)
                {
                    this.targetNode = new HostAddress();
                }
                else
                {
                    this.targetNode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the version of the legacy engine, if this job incorporates legacy engine. Otherwise, this value should be null;
        /// </summary>
        public string LegacyEngine
        {
            get { return this.legacyEngine; }
            set { this.legacyEngine = value; }
        }

        /// <summary>
        /// Gets or sets the job namespace
        /// </summary>
        public string JobNamespace
        {
            get { return this.jobNamespace; }
            set { this.jobNamespace = value; }
        }
        /// <summary>
        /// Gets or sets the job priority
        /// </summary>
        [DataMember(Name = "Priority", IsRequired = false, Order = 3, EmitDefaultValue=true)]
        public JobPriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        #endregion job member accessors
        /// <summary>
        /// Serialize the object to XML
        /// </summary>
        /// <param name="description">description to serialize</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.InvalidOperationException"/>
        public static string ToXml(JobDescription description)
        {
            // Serialization is delegated to the shared helper; errors from it surface as
            // InvalidOperationException per the documented contract.
            if (description == null) throw new ArgumentNullException("description");

            return SerializationHelper<JobDescription>.ToXmlString(description);
        }

        /// <summary>
        /// Deserialize the object from XML
        /// </summary>
        /// <param name="xml">XML to deserialize</param>
        /// <returns>deserialize description</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public static JobDescription FromXml(string xml)
        {
            if (null == xml) throw new ArgumentNullException("xml");

            // The cast assumes the XML describes a JobDescription; other content fails inside the
            // helper or on the cast.
            return (JobDescription)SerializationHelper<JobDescription>.FromXml(xml); 
        }

        /// <summary>
        /// Determines equality of two objects
        /// </summary>
        /// <param name="obj">Other object to determine equality</param>
        /// <returns>True if equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is JobDescription))
            {
                return false;
            }
            JobDescription job = (JobDescription)obj;

            return typeName == job.typeName
                && timeout == job.timeout
                && jobDetailConfiguration == job.jobDetailConfiguration;
        }
    }
}
