using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// Fault detail of every business-layer operation: the message, the fault type and the result code
    /// of the exception the service caught.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NPMFaultContract", Namespace = Strings.NPMServiceNamespace)]
    public class NPMFaultContract
    {
        [DataMember(Name = "Message", Order = 1)]
        public string Message { get; set; }

        [DataMember(Name = "FaultType", Order = 1)]
        public NPMFaultType FaultType { get; set; }

        [DataMember(Name = "ResultCode", Order = 1)]
        public NPMResultCode ResultCode { get; set; }

        public void SetFaultDetails(Exception ex)
        {
            Message = ex.Message;
            FaultType = ex is LicenseException ? NPMFaultType.License : NPMFaultType.Unknown;
            ResultCode = NPMResultCode.InternalError;
        }
    }
}
