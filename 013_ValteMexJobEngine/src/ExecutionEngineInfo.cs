/*
 * Two data contracts for execution engines. The first is a fault carrying the URI of an engine
 * that was not found. The second pairs an engine URI with an enabled flag. Both keep their values
 * in private serialized fields and expose them read-only.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine 
{
    [DataContract(Name = "ExecutionEngineNotFoundFault", Namespace = "http://schemas.valtemex.com/2008/03/jobengine")]
    public class ExecutionEngineNotFoundFault
    {
        [DataMember(Name = "Uri", Order = 1)]
        private Uri uri;

        public ExecutionEngineNotFoundFault(Uri uri)
        {
            this.uri = uri;
        }

        public Uri EngineUri
        {
            get { return uri; }
        }
    }

    [DataContract(Name = "ExecutionEngineInfo", Namespace = "http://schemas.valtemex.com/2008/03/jobengine")]
    public class ExecutionEngineInfo
    {
        [DataMember(Name = "uri", Order = 1)]
        private Uri uri;
        [DataMember(Name = "enabled", Order = 1)]
        private bool enabled;


        public ExecutionEngineInfo(Uri uri, bool enabled)
        {
            // Unlike the fault, which accepts a null URI, this record requires one.
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            this.uri = uri;
            this.enabled = enabled;
        }


        public Uri Uri
        {
            get { return uri; }
        }

        public bool Enabled
        {
            get { return enabled; }
        }
    }
}
