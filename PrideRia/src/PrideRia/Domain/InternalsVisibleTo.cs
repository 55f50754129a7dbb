[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Core.Tests")]
