[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Remaining.Tests")]
