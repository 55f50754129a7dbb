[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Reflection.Tests")]
