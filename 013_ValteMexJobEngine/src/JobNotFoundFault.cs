namespace ValteMex.JobEngine
{
    using System.Runtime.Serialization;

    /// <summary>
    /// This fault is per Job and identifies the requested job doesn't exist
    /// </summary>
    [DataContract (Name="JobNotFoundFault", Namespace="http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobNotFoundFault
    {
        /// <summary>
        /// ID for the job looked for
        /// </summary>
        [DataMember (Name="JobId", Order=1)]
        private System.Guid jobId;
        /// <summary>
        /// Constructor for the fault, needs the id of the job looked for
        /// </summary>
        /// <param name="jobId">The Job Ids</param>
        public JobNotFoundFault (System.Guid jobId)
        {
            // The fault carries only the id, so a client receiving it can tell which job was
            // missing without any other context.
            this.jobId = jobId;
        }
        /// <summary>
        /// Read only job id property
        /// </summary>
        public System.Guid JobId
        {
            // There is no setter; the data contract serializer fills the private field directly,
            // so the value survives the round trip.
            get {return jobId;}
        }
    }
}
