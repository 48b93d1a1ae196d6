namespace ValteMex.JobEngine
{
    using System;
    using System.ServiceModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a schedule job, the decription of the job, how frequently it's to run, where to send notifications
    /// and any result handling to be performed
    /// </summary>
    [DataContract(Name = "ScheduledJob", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ScheduledJob
    {
        /// <summary>
        /// Frequency that this job is to run
        /// </summary>
        private TimeSpan frequency;

        /// <summary>
        /// Wait time before starting the job for the first time
        /// </summary>
        private TimeSpan initialWait;

        /// <summary>
        /// Job to be run
        /// </summary>
        private JobDescription job;

        /// <summary>
        /// Address to call with job completion notifications
        /// </summary>
        private string notificationAddress;

        /// <summary>
        /// State information for result handling
        /// </summary>
        private string state;

        /// <summary>
        /// Constructor does nothing, other then create an empty instance
        /// </summary>
        public ScheduledJob()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">Job description to run</param>
        /// <param name="frequency">Frequency to run this job at</param>
        /// <param name="notificationAddress">Where the scheduler and notify job completions</param>
        /// <param name="state">Handler State information</param>
        public ScheduledJob(JobDescription job, TimeSpan frequency, string notificationAddress, string state)
        {
            // Frequency is not checked, so a zero or negative TimeSpan is accepted as given.
            if (null == job) throw new ArgumentNullException("job");
            if (null == notificationAddress) throw new ArgumentNullException("notificationAddress");
            // An empty address is rejected because completion notifications would have nowhere to
            // go; whitespace still passes.
            if (0 == notificationAddress.Length) throw new ArgumentException("The notification address can't be empty", "notificationAddress");
            // State may be empty but not null, so State is non-null after this constructor.
            if (null == state) throw new ArgumentNullException("state");

            // InitialWait is not set here and stays at TimeSpan.Zero, its default.
            this.job = job;
            this.frequency = frequency;
            this.notificationAddress = notificationAddress;
            this.state = state;
        }

        #region serializable properties
        /// <summary>
        /// Frequency to run this job at. Seriasliable.
        /// </summary>
        [DataMember (Name="Frequency", Order=1)]
        public TimeSpan Frequency
        {
            get {return frequency;}
            set {frequency = value;}
        }
        /// <summary>
        /// Wait time before starting the job for the first time. Seriasliable.
        /// </summary>
        [DataMember (Name="InitialWait", Order=2, IsRequired=false)]
        public TimeSpan InitialWait
        {
            get {return initialWait;}
            set {initialWait = value;}
        }
        /// <summary>
        /// Job to be run. Serialized.
        /// </summary>
        [DataMember (Name="Job", Order=1)]
        public JobDescription Job
        {
            get {return job;}
            set {job = value;}
        }
        /// <summary>
        /// Address to recive notifications of job completions at. Serialized.
        /// </summary>
        [DataMember(Name = "NotificationAddress", Order = 1)]
        public string NotificationAddress
        {
            get { return notificationAddress; }
            set { notificationAddress = value; }
        }
        #endregion

        #region obsolete properties
        /// <summary>
        /// This is not longer used.
        /// </summary>
        [Obsolete]
        public string ResultHandlerType
        {
            // Always empty and not a data member, so it is never sent over the wire.
            get { return string.Empty; }
        }
        /// <summary>
        /// Result handler state, serialized. 
        /// </summary>
        [DataMember (Name="State", Order=1)]
        public string State
        {
            get {return state;}
            set {state = value;}
        }
        #endregion
    }
}
