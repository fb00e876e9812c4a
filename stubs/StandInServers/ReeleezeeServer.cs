// Stand-in for Reeleezee's TaxonomyWebService (SOAP Import) on a loopback port, in memory: it checks the
// credentials, reads the import document (taxonomy 1.27), keeps customers, vendors and invoices, and answers
// an ImportResult document.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace StandInServers
{
    public class ReeleezeeServer : LoopbackServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://reeleezee.com/webservices/";
        private static readonly XNamespace Taxonomy = "https://portal.reeleezee.nl/taxonomy/1.27";
        private readonly string _userName;
        private readonly string _password;

        public ReeleezeeServer(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        public Dictionary<string, XElement> Customers { get; } = new Dictionary<string, XElement>();
        public Dictionary<string, XElement> Vendors { get; } = new Dictionary<string, XElement>();
        public List<XElement> SalesInvoices { get; } = new List<XElement>();
        public List<XElement> PurchaseInvoices { get; } = new List<XElement>();
        public string Url => BaseUrl + "/TaxonomyWebService.asmx";

        protected override Reply Handle(Request request)
        {
            var import = XDocument.Parse(request.Text).Descendants(Service + "Import").Single();
            if ((string)import.Element(Service + "userName") != _userName || (string)import.Element(Service + "password") != _password)
            {
                return Answer(false, "Ongeldige gebruikersnaam of wachtwoord");
            }

            var document = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)import.Element(Service + "data"))));
            var keep = !(bool)import.Element(Service + "validateOnly");
            foreach (var customer in document.Descendants(Taxonomy + "Customer"))
            {
                Customers[(string)customer.Attribute("ID")] = customer;
            }
            foreach (var vendor in document.Descendants(Taxonomy + "Vendor"))
            {
                Vendors[(string)vendor.Element(Taxonomy + "ID")] = vendor;
            }
            foreach (var invoice in document.Descendants(Taxonomy + "SalesInvoice"))
            {
                var customerId = (string)invoice.Element(Taxonomy + "CustomerReference")?.Attribute("ID");
                if (!Customers.ContainsKey(customerId ?? string.Empty))
                {
                    return Answer(false, $"Klant {customerId} is onbekend");
                }
                if (keep)
                {
                    SalesInvoices.Add(invoice);
                }
            }
            foreach (var invoice in document.Descendants(Taxonomy + "PurchaseInvoice"))
            {
                var vendorId = (string)invoice.Element(Taxonomy + "VendorReference")?.Attribute("ID");
                if (!Vendors.ContainsKey(vendorId ?? string.Empty))
                {
                    return Answer(false, $"Leverancier {vendorId} is onbekend");
                }
                if (keep)
                {
                    PurchaseInvoices.Add(invoice);
                }
            }
            return Answer(true, null);
        }

        private static Reply Answer(bool succeeded, string maxMessage)
        {
            var result = new XElement(Taxonomy + "Reeleezee",
                new XElement(Taxonomy + "ImportResult", new XAttribute("Succeeded", succeeded ? "true" : "false"),
                    new XElement(Taxonomy + "MaxMessage", maxMessage ?? string.Empty)));
            var envelope = new XElement(Soap + "Envelope",
                new XElement(Soap + "Body",
                    new XElement(Service + "ImportResponse",
                        new XElement(Service + "ImportResult", Convert.ToBase64String(Encoding.UTF8.GetBytes(result.ToString()))))));
            return new Reply(200, envelope.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        }
    }
}
