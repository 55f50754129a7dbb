[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Analysis.Tests")]
