using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Target node of the first contract version, kept for WCF serialization of JobDescription.
    /// </summary>
    [DataContract(Name = "TargetNode", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class TargetNode
    {
    }
}
