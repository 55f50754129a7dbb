/*
 * Builds the SOAP client from its configured endpoint, starts a service at that address that
 * refuses every request, and checks that all three calls return a refusal as false or null rather
 * than throwing.
 */
using System;
using System.ServiceModel;
using LicenseServiceStandIn;
using LicenseUpdateWebServiceProd;
using Xunit;

public class LicenseServiceClientTests
{
    [Fact]
    public void TheThreeCallsReachTheConfiguredServiceAndBringBackItsRefusals()
    {
        // The client is made as Checker and Updater make it: its address comes from the settings.
        BKUpdaterWebServiceSoapClient client = new BKUpdaterWebServiceSoapClient(BKUpdaterWebServiceSoapClient.EndpointConfiguration.BKUpdaterWebServiceSoap);
        // The configured address must be local so the service the test starts can listen on it.
        Assert.True(client.Endpoint.Address.Uri.IsLoopback);

        ServiceHost service = RefusingLicenseService.Start(client.Endpoint.Address.Uri);
        try
        {
            // .Result blocks until the reply arrives. The service is closed in finally even when
            // an assert fails.
            Assert.False(client.CheckForLicenseUpdateAsync("123456", new DateTime(2021, 3, 5)).Result);
            Assert.Null(client.GetFulfillmentsAsync("123456", new DateTime(2021, 3, 5)).Result);
            Assert.Null(client.GetConsolidatedLicensesAsync(new[] { new fulfillmentIdentifierType { uniqueId = "a" }, new fulfillmentIdentifierType { uniqueId = "b" } }).Result);
        }
        finally
        {
            service.Close();
        }
    }
}
