/*
 * Serializable snapshot of one scheduled job: its id, the ScheduledJob specification, last and
 * next execution times, an execution id and a long timestamp. The constructor requires a
 * ScheduledJob and stores everything else as given. The data members sit on the properties, so
 * each needs a public setter, and those setters accept any value, including null for ScheduledJob.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// This class encapsulates scheduled job. It includes
    /// job specification, statistics regarding job execution
    /// such as last and next execution time, job state, and
    /// job owner.
    /// </summary>
    [DataContract(Name = "ScheduledJobInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ScheduledJobInfo
    {
        #region Private fields
        private Guid id;
        private ScheduledJob scheduledJob;
        private DateTime lastExecution;
        private DateTime nextExecution;
        /// <summary>
        /// Kept separate from id. The constructor takes both Guids unchecked, so Guid.Empty is
        /// accepted for either.
        /// </summary>
        private Guid executionId;
        /// <summary>
        /// Stored and serialized as given; nothing in this class reads or compares it.
        /// </summary>
        private long timestamp;
        #endregion

        public ScheduledJobInfo(Guid id, ScheduledJob scheduledJob,
               DateTime lastExecution, DateTime nextExecution, Guid executionId, long timestamp)
        {
            // Only this argument is validated; the two DateTime values are not checked against
            // each other.
            if (scheduledJob == null)
            {
                throw new ArgumentNullException("scheduledJob");
            }

            this.id = id;
            this.scheduledJob = scheduledJob;
            this.lastExecution = lastExecution;
            this.nextExecution = nextExecution;
            this.executionId = executionId;
            this.timestamp = timestamp;
        }

        /// <summary>
        /// All members share Order 1, so their relative order in the serialized form follows the
        /// serializer's alphabetical default.
        /// </summary>
        [DataMember(Name="Id", Order=1)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        [DataMember(Name="ScheduledJob", Order=1)]
        public ScheduledJob ScheduledJob
        {
            get { return scheduledJob; }
            set { scheduledJob = value; }
        }

        [DataMember(Name="LastExecution", Order=1)]
        public DateTime LastExecution
        {
            get { return lastExecution; }
            set { lastExecution = value; }
        }

        [DataMember(Name="NextExecution", Order=1)]
        public DateTime NextExecution
        {
            get { return nextExecution; }
            set { nextExecution = value; }
        }

        [DataMember(Name="ExecutionId", Order=1)]
        public Guid ExecutionId
        {
            get { return executionId; }
            set { executionId = value; }
        }

        [DataMember(Name="Timestamp", Order=1)]
        public long Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
    }
}
