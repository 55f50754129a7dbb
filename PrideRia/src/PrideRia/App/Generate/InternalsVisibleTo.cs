[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Generate.Tests")]
