using Xunit;

// The parts share process-wide state (HttpContext.Current, the connection-string setting, configuration),
// so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
