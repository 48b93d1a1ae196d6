using System.Runtime.CompilerServices;

// The program's jobs run through internal classes; the tests reach them the way the program does.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
