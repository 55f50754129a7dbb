[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Edit.Tests")]
