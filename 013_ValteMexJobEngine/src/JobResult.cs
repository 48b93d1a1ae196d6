/*
 * Carries a job's id, state and outcome as a data contract. The two-argument constructor marks the
 * result as a Heartbeat. Each richer constructor chains to it, stores output bytes, a streamed
 * flag or an error text, and then switches the content to FinalResult. Every setter throws once
 * readOnly is true, which in this code happens only for the shared Unknown instance.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine {
    /// <summary>
    /// This class encapsulates the job result. It contains job id,
    /// job state, and raw job result that is a serialized .NET object.
    /// <seealso cref="IJobExecutionHost"/>
    /// </summary>
    [DataContract(Name="JobResult", Namespace="http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobResult {

        #region Private data members

        /// <summary>
        /// These members use Order 1. IsResultStreamed uses Order 2, and Progress and ResultContent
        /// use Order 3, which fixes where they appear in the serialized form.
        /// </summary>
        [DataMember(Name = "JobId", Order = 1)]
        private Guid jobId;
        [DataMember(Name = "State", Order = 1)]
        private JobState state;
        [DataMember(Name = "Output", Order = 1)]
        private byte[] output;
        [DataMember(Name = "Error", Order = 1)]
        private string error;
        /// <summary>
        /// Serialized, so a read-only instance stays read-only after a round trip.
        /// </summary>
        [DataMember(Name = "ReadOnly", Order = 1)]
        private bool readOnly = false;
        [DataMember(Name = "IsResultStreamed", Order = 2)]
        private bool streamedResult;
        [DataMember(Name = "Progress", Order = 3)]
        private string progress;
        [DataMember(Name = "ResultContent", Order = 3)]
        private ResultContent content;
        /// <summary>
        /// Cached by the Unknown getter and not serialized.
        /// </summary>
        private static JobResult unknown;

        #endregion

        #region Constructors

        /// <summary>
        /// Example: new JobResult(id, JobState.Finished) has ResultContent Heartbeat even though
        /// IsComplete is true; only the overloads below set FinalResult.
        /// </summary>
        public JobResult(Guid jobId, JobState state)
        {
            this.jobId = jobId;
            this.state = state;
            this.content = ResultContent.Heartbeat;
        }

        /// <summary>
        /// Output may be null, because it is stored unchecked.
        /// </summary>
        public JobResult(Guid jobId, JobState state, byte[] output)
            : this(jobId, state)
        {
            this.output = output;
            this.content = ResultContent.FinalResult;
        }

        /// <summary>
        /// Construct the JobResult object
        /// </summary>
        /// <param name="isStreamed">Identify if the result is streamed</param>
        public JobResult(Guid jobId, JobState state, bool isStreamed)
            : this(jobId, state)
        {
            // Only this constructor sets streamedResult, since the flag has no setter.
            this.streamedResult = isStreamed;
            this.content = ResultContent.FinalResult;
        }

        public JobResult(Guid jobId, JobState state, string error)
            : this(jobId, state)
        {
            this.error = error;
            this.content = ResultContent.FinalResult;
        }

        #endregion

        #region Public properties

        public Guid JobId
        {
            get { return jobId; }
        }

        public JobState State
        {
            get { return state; }
            set {
                if (readOnly) {
                    throw new NotSupportedException("This instance is read-only");
                }
                state = value;
            }
        }

        public byte[] Output
        {
            get { return output; }
            set {
                if (readOnly) {
                    throw new NotSupportedException("This instance is read-only");
                }
                output = value;
            }
        }

        public string Error
        {
            get { return error; }
            set {
                if (readOnly) {
                    throw new NotSupportedException("This instance is read-only");
                }
                error = value;
            }
        }

        public string Progress
        {
            get { return progress; }
            set
            {
                if (readOnly)
                {
                    throw new NotSupportedException("This instance is read-only");
                }
                progress = value;
            }
        }

        public ResultContent ResultContent {
            get { return content; }
            set {
                if (readOnly) {
                    throw new NotSupportedException("This instance is read-only");
                }
                content = value;
            }
        }

        public bool IsReadOnly
        {
            get { return readOnly; }
        }

        /// <summary>
        /// Created on first access with an empty Guid and the Unknown state, then marked read-only.
        /// Every caller therefore shares one instance that the setters refuse to change.
        /// </summary>
        public static JobResult Unknown {
            get {
                if (null == unknown) {
                    unknown = new JobResult(Guid.Empty, JobState.Unknown);
                    unknown.readOnly = true;
                }
                return unknown;
            }
        }

        public bool IsComplete
        {
            get
            {
                // Finished, Failed and Canceled count as complete; any other state, including
                // Unknown, does not.
                return (state == JobState.Finished || state == JobState.Failed ||
                        state == JobState.Canceled);
            }
        }

        /// <summary>
        /// Check if the job result is streamed
        /// </summary>
        public bool IsResultStreamed
        {
            get
            {
                return this.streamedResult;
            }
        }

        #endregion
    }
}
