[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PrideRia.Project.Tests")]
