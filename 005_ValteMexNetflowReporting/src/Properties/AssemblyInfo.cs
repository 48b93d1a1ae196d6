using System.Runtime.CompilerServices;

// The tests reach the internal filter SQL builder and the search processors.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
