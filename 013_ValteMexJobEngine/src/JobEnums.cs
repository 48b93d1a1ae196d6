namespace ValteMex.JobEngine
{
    /// <summary>Kind of the address held by a HostAddress.</summary>
    public enum AddressType
    {
        None,
        DnsHostName,
        DnsFullyQualified,
        NetBiosComputerName,
        IPV4,
        IPV6
    }

    /// <summary>Which credential a JobCredential holds.</summary>
    public enum JobCredentialType
    {
        None,
        Username,
        Certificate
    }

    /// <summary>Priority of a job.</summary>
    public enum JobPriority
    {
        Normal
    }

    /// <summary>State of a job as reported in its result.</summary>
    public enum JobState
    {
        Unknown,
        Finished,
        Failed,
        Canceled
    }

    /// <summary>What a JobResult carries: a heartbeat or the final result.</summary>
    public enum ResultContent
    {
        Heartbeat,
        FinalResult
    }

    /// <summary>How the user name and password of a UserNameCredential are held.</summary>
    public enum SecurityType
    {
        PlainText,
        RSAEncrypted
    }
}
