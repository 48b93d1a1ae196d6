using System.Collections.Generic;

namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// Settings by key name, such as the engine settings of a flow collector.
    /// </summary>
    public interface ISettingsDictionary : IDictionary<string, object>
    {
    }
}
