using System.Runtime.CompilerServices;

// The collector's jobs run through internal classes; the tests reach them the way the program does.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
