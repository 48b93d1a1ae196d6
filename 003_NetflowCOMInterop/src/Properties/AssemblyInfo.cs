using System.Runtime.CompilerServices;

// The macro formatting of the ASP objects runs through the internal MacroParser.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
