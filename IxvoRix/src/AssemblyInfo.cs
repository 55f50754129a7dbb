using System.Runtime.CompilerServices;

// The program and the tests call the library's internal functions (Module1, native structs).
[assembly: InternalsVisibleTo("PrideRia")]
[assembly: InternalsVisibleTo("IxvoRix.Tests")]
[assembly: InternalsVisibleTo("IxvoRix.Edit.Tests")]
[assembly: InternalsVisibleTo("IxvoRix.Analysis.Tests")]
[assembly: InternalsVisibleTo("IxvoRix.Generate.Tests")]
