[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Scripting.Tests")]
