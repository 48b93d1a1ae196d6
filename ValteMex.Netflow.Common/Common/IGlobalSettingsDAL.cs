namespace ValteMex.Netflow.Common
{
    /// <summary>Reads one module setting by key (NetFlowGlobalSettings); null when the key is missing.</summary>
    public interface IGlobalSettingsDAL
    {
        string GetGlobalSetting(string keyName, bool cached);
    }
}
