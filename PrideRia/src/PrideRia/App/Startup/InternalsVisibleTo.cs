[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Open.Tests")]
