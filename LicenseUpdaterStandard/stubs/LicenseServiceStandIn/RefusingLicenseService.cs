// STAND-IN, not part of the product: the licence web service (BKUpdaterWebService) that
// BKUpdaterWebServiceSoapClient calls. It answers SOAP on this machine and always refuses:
// no licence update, no fulfilment, no licence text.
namespace LicenseServiceStandIn
{
    using System;
    using System.ServiceModel;
    using LicenseUpdateWebServiceProd;

    /// <summary>The server side of the three operations the client calls.</summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "BKUpdaterWebServiceSoap")]
    public interface IRefusingLicenseService
    {
        [OperationContract(Action = "http://tempuri.org/CheckForLicenseUpdate", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        bool CheckForLicenseUpdate(string hostId, DateTime issued);

        [OperationContract(Action = "http://tempuri.org/GetFulfillments", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        fulfillmentDataType[] GetFulfillments(string hostId, DateTime issued);

        [OperationContract(Action = "http://tempuri.org/GetConsolidatedLicenses", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        consolidatedLicenseDataType[] GetConsolidatedLicenses(fulfillmentIdentifierType[] fulfillmentIdentifiers);
    }

    public class RefusingLicenseService : IRefusingLicenseService
    {
        /// <summary>Opens the stand-in at the given address, for example http://localhost:47311/BKUpdaterWebService.asmx.</summary>
        public static ServiceHost Start(Uri address)
        {
            ServiceHost host = new ServiceHost(typeof(RefusingLicenseService), address);
            host.AddServiceEndpoint(typeof(IRefusingLicenseService), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public bool CheckForLicenseUpdate(string hostId, DateTime issued)
        {
            Console.WriteLine("CheckForLicenseUpdate {0} {1:yyyy-MM-dd}: refused, no update", hostId, issued);
            return false;
        }

        public fulfillmentDataType[] GetFulfillments(string hostId, DateTime issued)
        {
            Console.WriteLine("GetFulfillments {0} {1:yyyy-MM-dd}: refused, no fulfilment", hostId, issued);
            return null;
        }

        public consolidatedLicenseDataType[] GetConsolidatedLicenses(fulfillmentIdentifierType[] fulfillmentIdentifiers)
        {
            Console.WriteLine("GetConsolidatedLicenses ({0} fulfilments): refused, no licence text", fulfillmentIdentifiers == null ? 0 : fulfillmentIdentifiers.Length);
            return null;
        }
    }
}
