namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>Whether an absolute period is valid, with its period name and title.</summary>
    public class TimePeriodValidationResult
    {
        public TimePeriodValidationResult(bool isValid, string periodName, string periodNameTitle)
        {
            IsValid = isValid;
            PeriodName = periodName;
            PeriodNameTitle = periodNameTitle;
        }

        public bool IsValid { get; private set; }
        public string PeriodName { get; private set; }
        public string PeriodNameTitle { get; private set; }
    }
}
