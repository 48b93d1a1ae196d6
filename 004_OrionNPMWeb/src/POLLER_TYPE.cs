namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Values cross into COM as plain integers, so renumbering them breaks existing callers.
    /// </summary>
    [Guid("7095F300-ED0D-4D7B-AA7C-5F5E412AA8E2")]
    public enum POLLER_TYPE {
        
        PollerType_Rate = 0,
        
        PollerType_Counter = 1,
        
        PollerType_Status = 2,
    }
}
