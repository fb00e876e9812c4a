/*
 * Runs the web-service booking path against a local HTTP server that records sales and purchase
 * transactions, creditors and open items. xUnit builds one class instance per test and disposes it
 * afterwards, so every test gets a new server and recorded data never carries over between tests.
 * Service builds a booking service whose URLs are rooted at the server's base address and whose
 * password can be chosen. That lets a test compare a correctly configured service with one the
 * server turns away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using StandInServers;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class ExactGlobeABWebServiceTests : IDisposable
    {
        /// <summary>
        /// Credentials the server accepts; a service built with any other password is refused.
        /// </summary>
        private readonly ExactGlobeABServer _server = new ExactGlobeABServer("apiuser", "wachtwoord");

        public ExactGlobeABWebServiceTests()
        {
            // Journal 70 is the only code the server knows, so a booking with journal 99 comes
            // back as a server error.
            _server.Journals.Add("70");
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private BookingService Service(BookingType bookingType, string password = "wachtwoord")
        {
            var service = BookingServiceFactory.Create(SoftwareService.ExactGlobe_AB_WebService, new ExactGlobeABWebServiceConfig
            {
                AdminId = 12,
                UrlSaleAb = _server.BaseUrl + "/Generic/v1.1/exact.sales/",
                UrlPurchaseAb = _server.BaseUrl + "/Generic/v1.1/exact.purchase/",
                UserAb = "apiuser",
                PwdAb = password
            });
            // BookingType decides whether a booking lands in the server's sales or purchase
            // transactions, as the separate lists checked below show.
            service.BookingType = bookingType;
            return service;
        }

        [Fact]
        public async Task SalesBookingIsPostedWithItsLinesAndLogged()
        {
            var service = Service(BookingType.Sales);
            // The recording logger is attached before booking, so every logged call made by Book
            // is captured.
            var logger = new RecordingLogger();
            ((IHasLogger)service).SetLogger(logger);

            var booking = TestBookings.Create("F2026-001");
            booking.DueDate = new DateTime(2026, 4, 28);

            var result = await service.Book(booking);

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            var transaction = _server.SalesTransactions.Single();
            Assert.Equal("DEB001", (string)transaction["Debiteur"]);
            Assert.Equal("2026-001", (string)transaction["OnzeReferentie"]);
            Assert.Equal("2026-03-14", (string)transaction["FactuurDatum"]);
            // The due date set above is written as yyyy-MM-dd, like the invoice date.
            Assert.Equal("2026-04-28", (string)transaction["Vervaldatum"]);
            // Lines keep booking-rule order: ledgers 8000 then 8100, net 100.00 and 50.50, VAT
            // codes 2 and 0.
            Assert.Equal(new[] { "8000", "8100" }, transaction["Line"].Select(l => (string)l["GrootboekRekening"]));
            Assert.Equal(new[] { 100.00m, 50.50m }, transaction["Line"].Select(l => (decimal)l["Nettobedrag"]));
            Assert.Equal(new[] { "2", "0" }, transaction["Line"].Select(l => (string)l["BTWCode"]));
            Assert.Contains("SalesTransaction", logger.Logged);
            // The posted data is logged, but the Base64 of the user and password joined by a colon
            // must never appear in the log.
            Assert.DoesNotContain(Convert.ToBase64String(Encoding.ASCII.GetBytes("apiuser:wachtwoord")), logger.Logged);
        }

        [Fact]
        public async Task PurchaseBookingIsPostedAndARefusalComesBackWithTheServersAnswer()
        {
            var service = Service(BookingType.Purchase);
            var unknownJournal = TestBookings.Create("IF-2", "CRE001");
            unknownJournal.JournalCode = "99";

            // The three calls are an accepted booking, one with unknown journal 99, and one from a
            // service with the wrong password.
            var result = await service.Book(TestBookings.Create("IF-1", "CRE001"));
            var refused = await service.Book(unknownJournal);
            var wrongPassword = await Service(BookingType.Purchase, "fout").Book(TestBookings.Create("IF-3", "CRE001"));

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            // Single also shows that neither refused booking stored a purchase transaction.
            var transaction = _server.PurchaseTransactions.Single();
            Assert.Equal("CRE001", (string)transaction["Crediteur"]);
            Assert.Equal("2026-03-15", (string)transaction["RapportageDatum"]);
            Assert.Equal(new[] { 100.00m, 50.50m }, transaction["Line"].Select(l => (decimal)l["Nettobedrag"]));
            Assert.False(refused.Valid);
            // A refusal reports the server's raw JSON body as one error and ends with a summary
            // naming the invoice.
            Assert.Contains("{\"error\":{\"code\":\"400\",\"message\":\"Dagboek 99 bestaat niet\"}}", refused.Errors);
            Assert.Equal("Fout bij aanmaken doorboeken inkoopfactuur IF-2", refused.Errors.Last());
            Assert.False(wrongPassword.Valid);
        }

        [Fact]
        public async Task CreditorsArePutAndARefusalIsInvalid()
        {
            // Here CreateRelationFile stores the creditors on the server, as the Creditors
            // dictionary checks below show.
            var service = (IRelationService)Service(BookingType.Purchase);
            var wrongPassword = (IRelationService)Service(BookingType.Purchase, "fout");

            var result = await service.CreateRelationFile(new List<Relation>
            {
                TestBookings.CreateRelation("CRE001", "Wijngaard Zuid"),
                TestBookings.CreateRelation("CRE002", "Kurkenfabriek Noord")
            });

            Assert.True(result.Valid);
            Assert.Empty(result.Errors);
            Assert.Equal(new[] { "CRE001", "CRE002" }, _server.Creditors.Keys);
            Assert.Equal("Kurkenfabriek Noord", (string)_server.Creditors["CRE002"]["Naam"]);
            Assert.Equal("Dorpsstraat 12", (string)_server.Creditors["CRE002"]["AdresRegel1"]);
            Assert.Equal("NL91ABNA0417164300", (string)_server.Creditors["CRE002"]["Bankrekening"]);
            var refused = await wrongPassword.CreateRelationFile(new List<Relation> { TestBookings.CreateRelation("CRE003", "Flessen BV") });
            Assert.False(refused.Valid);
            // The last error names the refused creditor by its name, not its code.
            Assert.Equal("Fout bij aanmaken crediteur Flessen BV", refused.Errors.Last());
        }

        [Fact]
        public async Task OpenInvoicesAreLookedUp()
        {
            // An open amount of zero still counts as a known invoice and is returned. By contrast,
            // a number the server does not have fails the lookup.
            _server.AddOpenItem("F2026-001", "DEB001", 171.50m);
            _server.AddOpenItem("F2026-002", "DEB002", 0m);
            var service = Service(BookingType.Sales);
            service.OpenInvoiceNumbers = new List<string> { "F2026-001", "F2026-002" };

            var result = await ((IHasOpenInvoices)service).GetOpenInvoices();
            // The same service and list are reused, so the second lookup asks for all three
            // numbers.
            service.OpenInvoiceNumbers.Add("F2026-404");
            var missing = await ((IHasOpenInvoices)service).GetOpenInvoices();

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            Assert.Equal(new[] { "F2026-001", "F2026-002" }, result.Result.Select(i => i.InvoiceNumber));
            Assert.Equal(new[] { 171.50m, 0m }, result.Result.Select(i => i.Open));
            // One unknown number makes the whole lookup invalid, and the last error names that
            // number.
            Assert.False(missing.Valid);
            Assert.Equal("Fout bij opvragen OpenstaandePosten F2026-404", missing.Errors.Last());
        }

        /// <summary>
        /// Appends each log call as a "name;type name;data" line, so a test can search the whole
        /// log as one string. Null data gives empty type and data fields, and every call returns 1
        /// as the log id.
        /// </summary>
        private class RecordingLogger : ILogger
        {
            public string Logged { get; private set; } = string.Empty;

            public int LogData(int? logId, string name, string bookingType, int adminId, object data)
            {
                Logged += $"{name};{data?.GetType().Name};{data}\n";
                return 1;
            }
        }
    }
}
