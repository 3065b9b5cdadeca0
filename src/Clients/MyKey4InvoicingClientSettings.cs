/*
 * Holds the login URL, the base URL for API paths, and the key and secret that Login passes along
 * when it builds its request.
 */
namespace solneVik.Invoicing.Library.Clients
{
    public class MyKey4InvoicingClientSettings
    {
        public string MyKey4LoginUrl { get; set; }

        public string MyKey4BaseUrl { get; set; }

        public string ApiKey { get; set; }

        public string ApiSecret { get; set; }
    }
}
