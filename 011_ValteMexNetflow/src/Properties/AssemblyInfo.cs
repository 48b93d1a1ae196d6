using System.Runtime.CompilerServices;

// The tests create TimePeriodUiFilter with a fixed clock (internal constructor).
[assembly: InternalsVisibleTo("NetFlow.Tests")]
