// STAND-IN, not part of the product: starts the refusing licence web service on this machine.
// Usage: mono LicenseServiceStandIn.exe [address]; the default address is the one
// LicenseUpdaterStandard's settings (BKUpdaterWebServiceSoapAddress, InternetCheckAddress) name.
namespace LicenseServiceStandIn
{
    using System;
    using System.Threading;

    public static class Program
    {
        public static void Main(string[] args)
        {
            Uri address = new Uri(args.Length > 0 ? args[0] : "http://localhost:47311/BKUpdaterWebService.asmx");
            RefusingLicenseService.Start(address);
            Console.WriteLine("Licence web service stand-in (always refuses) on {0}; Ctrl+C stops it.", address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
