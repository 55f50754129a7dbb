using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LicenseUpdater.Tests")]
