/*
 * Serializable record of a finished scheduled job, holding its id, last execution time, state text
 * and JobResult. The constructor stores the values unchecked. Each property carries a DataMember
 * and a public setter, so the serializer can read and restore it.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "FinishedJobInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class FinishedJobInfo
    {
        #region Private fields
        private Guid scheduledJobId;
        private DateTime lastExecution;
        private string state;
        /// <summary>
        /// Nested JobResult, which may be null because the constructor does not check it.
        /// </summary>
        private JobResult result;
        #endregion

        #region Public methods
        /// <summary>
        /// No argument is validated, so a null state or result passes through as given.
        /// </summary>
        public FinishedJobInfo(Guid scheduledJobId, DateTime lastExecution,
               string state, JobResult result)
        {
            this.scheduledJobId = scheduledJobId;
            this.lastExecution = lastExecution;
            this.state = state;
            this.result = result;
        }

        [DataMember(Name="ScheduledJobId", Order=1)]
        public Guid ScheduledJobId
        {
            get { return scheduledJobId; }
            set { scheduledJobId = value; }
        }

        [DataMember(Name="LastExecution", Order=1)]
        public DateTime LastExecution
        {
            get { return lastExecution; }
            set { lastExecution = value; }
        }

        [DataMember(Name="State", Order=1)]
        public string State
        {
            get { return state; }
            set { state = value; }
        }

        [DataMember(Name="Result", Order=1)]
        public JobResult Result
        {
            get { return result; }
            set { result = value; }
        }
        #endregion
    }
}
