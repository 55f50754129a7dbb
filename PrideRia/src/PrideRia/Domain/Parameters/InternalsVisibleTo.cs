[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Parameters.Tests")]
