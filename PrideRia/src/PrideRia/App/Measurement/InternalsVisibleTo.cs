[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Measure.Tests")]
