using System.Runtime.CompilerServices;

// Some of the pages' jobs run through internal classes (OrionWebHelper); the tests reach them the way the pages do.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
