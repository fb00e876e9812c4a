/*
 * Tests the XML web service for sales and purchase invoices against a local server that keeps
 * customers, vendors and invoices as XML elements. A successful booking leaves both its relation
 * and its invoice on the server, while wrong credentials leave no invoice and return the server's
 * own message. The server's address is published through REELEEZEE_URL for each fresh server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using StandInServers;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class ReeleezeeWebServiceTests : IDisposable
    {
        /// <summary>
        /// Every stored element is in this namespace, so lookups must combine it with the element
        /// name or they find nothing.
        /// </summary>
        private static readonly XNamespace Taxonomy = "https://portal.reeleezee.nl/taxonomy/1.27";
        private readonly ReeleezeeServer _server = new ReeleezeeServer("boekhouder", "geheim");

        public ReeleezeeWebServiceTests()
        {
            Environment.SetEnvironmentVariable("REELEEZEE_URL", _server.Url);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private static BookingService Service(BookingType bookingType, string password = "geheim")
        {
            var service = BookingServiceFactory.Create(SoftwareService.Reeleezee_webservice, new ReeleezeeWebServiceConfig { UserName = "boekhouder", Password = password });
            // The book date is set after BookingType, and the invoice's BookDate below comes from
            // it rather than from the invoice date.
            service.BookingType = bookingType;
            ((IHasBookDate)service).SetBookDate(new DateTime(2026, 3, 31));
            return service;
        }

        [Fact]
        public async Task SettingsNeedUserNameAndPassword()
        {
            // An empty password alone makes the settings invalid with a single login message.
            var result = await Service(BookingType.Sales, password: "").ValidateConfigSettings();

            Assert.False(result.Valid);
            Assert.Equal(new[] { "Geen geldige inlog ingesteld bij de administratie" }, result.Errors);
        }

        [Fact]
        public async Task SalesBookingImportsTheCustomerAndTheInvoice()
        {
            var result = await Service(BookingType.Sales).Book(TestBookings.Create("F2026-001"));

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            var customer = _server.Customers["DEB001"];
            Assert.Equal("Wijnhandel De Kurk", (string)customer.Element(Taxonomy + "FullName"));
            Assert.Equal("Utrecht", (string)customer.Descendants(Taxonomy + "City").Single());
            var invoice = _server.SalesInvoices.Single();
            Assert.Equal("F2026-001", (string)invoice.Element(Taxonomy + "ReferenceNumber"));
            Assert.Equal("2026-03-31", (string)invoice.Element(Taxonomy + "BookDate"));
            var lines = invoice.Descendants(Taxonomy + "Line").ToList();
            // Prices keep two decimals, and line order follows the booking rules.
            Assert.Equal(new[] { "100.00", "50.50" }, lines.Select(l => (string)l.Element(Taxonomy + "Price")));
            Assert.Equal(new[] { "8000", "8100" }, lines.Select(l => (string)l.Element(Taxonomy + "AccountReference").Attribute("Number")));
        }

        [Fact]
        public async Task PurchaseBookingImportsTheVendorAndTheInvoice()
        {
            var result = await Service(BookingType.Purchase).Book(TestBookings.Create("IF-1", "CRE001"));

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            Assert.Equal("Wijnhandel De Kurk", (string)_server.Vendors["CRE001"].Element(Taxonomy + "FullName"));
            var invoice = _server.PurchaseInvoices.Single();
            Assert.Equal("CRE001", (string)invoice.Element(Taxonomy + "VendorReference").Attribute("ID"));
            // A zero VAT amount is written as 0 without decimals, while 21.00 keeps two.
            Assert.Equal(new[] { "21.00", "0" }, invoice.Descendants(Taxonomy + "VatAmount").Select(v => (string)v));
        }

        [Fact]
        public async Task RefusedImportComesBackWithTheMaxMessage()
        {
            var result = await Service(BookingType.Sales, password: "fout").Book(TestBookings.Create("F2026-002"));

            Assert.False(result.Valid);
            // The error list holds only the server's message, and no invoice was stored.
            Assert.Equal(new[] { "Ongeldige gebruikersnaam of wachtwoord" }, result.Errors);
            Assert.Empty(_server.SalesInvoices);
        }
    }
}
