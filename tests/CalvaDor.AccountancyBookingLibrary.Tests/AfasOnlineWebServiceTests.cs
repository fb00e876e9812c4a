/*
 * Runs the AFAS Online booking service end to end against an in-memory AfasOnlineServer. Each test
 * builds a service through BookingServiceFactory, books invoices or sends relations, and then
 * reads what the server kept (organisations, journal entries, blobs) to check the payload field by
 * field. xUnit makes a new class instance for every test, so each test gets its own server, which
 * Dispose closes. The constructor seeds the ledger accounts and VAT types that the bookings refer
 * to, and keeps the ids the server hands back so the asserts can compare against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using StandInServers;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class AfasOnlineWebServiceTests : IDisposable
    {
        private const string AdministrationId = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private readonly AfasOnlineServer _server = new AfasOnlineServer("app-token");
        private readonly string _ledger8000;
        private readonly string _ledger8100;
        private readonly string _vatHigh;
        private readonly string _vatZero;

        public AfasOnlineWebServiceTests()
        {
            // The server returns the ids, so the line asserts compare LedgerAccountId against
            // these fields, not against the codes 8000 and 8100.
            _ledger8000 = _server.AddLedgerAccount(AdministrationId, "8000");
            _ledger8100 = _server.AddLedgerAccount(AdministrationId, "8100");
            // This is an 8100 in a different administration. The line asserts expect _ledger8100,
            // the id registered under AdministrationId, not whatever this call returns.
            _server.AddLedgerAccount("another-administration", "8100");
            // The sales asserts expect these returned ids on the invoice lines, in booking-line
            // order: the "2" type on the first line and the "0" type on the second.
            _vatHigh = _server.AddVatType("2");
            _vatZero = _server.AddVatType("0");
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Every call builds a new service, so a test that needs relations and bookings gets
        /// separate instances that share only the server. BookingType is set after the factory
        /// returns.
        /// </summary>
        private BookingService Service(BookingType bookingType)
        {
            var service = BookingServiceFactory.Create(SoftwareService.AfasOnline_WebService, new AfasOnlineConfig
            {
                BaseUrl = _server.BaseUrl,
                ApplicationToken = "app-token",
                AdministrationId = AdministrationId
            });
            service.BookingType = bookingType;
            return service;
        }

        [Fact]
        public async Task SalesBookingBecomesASalesJournalEntryForANewCustomer()
        {
            var service = Service(BookingType.Sales);
            var booking = TestBookings.Create("F2026-001");
            booking.Attachment = new byte[] { 37, 80, 68, 70 };

            Assert.True((await service.ValidateConfigSettings()).Valid);
            var result = await service.Book(booking);
            // This second invoice has no attachment. Its entry's first line must then carry no
            // Attachments value, as the last assert checks.
            var withoutAttachment = await service.Book(TestBookings.Create("F2026-004"));

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            Assert.True(withoutAttachment.Valid, string.Join(", ", withoutAttachment.Errors));
            // Single() after two bookings requires that both bookings together leave exactly one
            // organisation, so the second booking has to reuse the customer the first one created.
            var customer = _server.Organisations.Single();
            Assert.Equal("DEB001", (string)customer["ExternalId"]);
            Assert.Equal("Wijnhandel De Kurk", (string)customer["Name"]);
            var entry = _server.SalesJournalEntries[0];
            Assert.Equal((string)customer["RelationId"], (string)entry["RelationId"]);
            Assert.Equal("organisation", (string)entry["RelationType"]);
            Assert.Equal("F2026-001", (string)entry["InvoiceNumber"]);
            Assert.Equal("2026-03-14", (string)entry["InvoiceDate"]);
            var items = entry["InvoiceLine"].ToList();
            Assert.Equal(new[] { _ledger8000, _ledger8100 }, items.Select(i => (string)i["LedgerAccountId"]));
            Assert.Equal(new[] { _vatHigh, _vatZero }, items.Select(i => (string)i["VatType"]));
            Assert.Equal(new[] { 100.00m, 50.50m }, items.Select(i => (decimal)i["Amount"]));
            // Worked amounts: the 21.00 on the 100.00 line is 21 percent, and the 50.50 line
            // carries no VAT.
            Assert.Equal(new[] { 21.00m, 0m }, items.Select(i => (decimal)i["VatAmount"]));
            // In this payload the attachment hangs on the invoice line. Its Attachments value is a
            // blob id, and looking that id up in the server's Blobs must give back the booking's
            // bytes unchanged.
            Assert.Equal(booking.Attachment, _server.Blobs[(string)items[0]["Attachments"]]);
            Assert.Null((string)_server.SalesJournalEntries[1]["InvoiceLine"][0]["Attachments"]);
        }

        [Fact]
        public async Task PurchaseBookingBecomesAPurchaseJournalEntryForAKnownSupplier()
        {
            // The supplier is sent first through the relation interface of a separate service.
            // Book must then find it rather than create it, which the Organisations.Single below
            // checks.
            var relations = await ((IRelationService)Service(BookingType.Purchase)).CreateRelationFile(new List<Relation> { TestBookings.CreateRelation("CRE001", "Wijngaard Zuid") });
            var service = Service(BookingType.Purchase);

            var booking = TestBookings.Create("IF2026-7", "CRE001");
            // The first line is set to 0.21 and a third line at 0.09 is added, whose Btw.Price of
            // 0.90 is 9 percent of its 10.00. The three lines then cover a high rate, the
            // untouched second line's rate and a low rate.
            booking.BookingRules[0].Btw.Percentage = 0.21m;
            booking.BookingRules.Add(new BookingRule { Ledger = "8100", PriceExclusive = 10.00m, Amount = 1, Btw = new Btw { Card = "1520", Code = "1", Price = 0.90m, Percentage = 0.09m } });
            var result = await service.Book(booking);

            Assert.True(relations.Valid);
            Assert.True(result.Valid, string.Join(", ", result.Errors));
            var supplier = _server.Organisations.Single();
            var entry = _server.PurchaseJournalEntries.Single();
            Assert.Equal((string)supplier["RelationId"], (string)entry["RelationId"]);
            Assert.Equal("IF2026-7", (string)entry["InvoiceNumber"]);
            Assert.Equal("2026-04-13", (string)entry["DueDate"]);
            var lines = entry["InvoiceLine"].ToList();
            Assert.Equal(new[] { _ledger8000, _ledger8100, _ledger8100 }, lines.Select(l => (string)l["LedgerAccountId"]));
            Assert.Equal(new[] { 100.00m, 50.50m, 10.00m }, lines.Select(l => (decimal)l["AmountExcludingVat"]));
            // The sales entry carries the ids returned by AddVatType, but the purchase lines are
            // expected to carry named rates: 0.21 gives high, the untouched second line gives
            // none, and 0.09 gives low.
            Assert.Equal(new[] { "high", "none", "low" }, lines.Select(l => (string)l["VatType"]));
        }

        [Fact]
        public async Task BookingWithAnUnknownLedgerIsRefused()
        {
            var booking = TestBookings.Create("F2026-002");
            booking.BookingRules[1].Ledger = "9999";

            var result = await Service(BookingType.Sales).Book(booking);

            Assert.False(result.Valid);
            // The expected error joins a Dutch prefix with a message naming code 9999.
            // SalesJournalEntries stays empty, so one unknown ledger on the second line blocks the
            // whole booking.
            Assert.Contains("Er is een fout opgetreden bij het aanmaken van een verkoop journaalpost: Ledger account with code '9999' not found", result.Errors.Single());
            Assert.Empty(_server.SalesJournalEntries);
        }

        [Fact]
        public async Task RelationsAreFoundOrCreatedAndAFailingOneIsReported()
        {
            var service = (IRelationService)Service(BookingType.Sales);
            // DEB001 is created first, so the next call meets one existing relation, one new one
            // and one with a null name.
            await service.CreateRelationFile(new List<Relation> { TestBookings.CreateRelation("DEB001", "Wijnhandel De Kurk") });

            var result = await service.CreateRelationFile(new List<Relation>
            {
                TestBookings.CreateRelation("DEB001", "Wijnhandel De Kurk"),
                TestBookings.CreateRelation("DEB002", "Slijterij Het Vat"),
                TestBookings.CreateRelation("DEB003", null)
            });

            // One failing relation makes the result invalid but does not stop the others. DEB002
            // is still created, DEB001 is not duplicated, and exactly one error is reported.
            Assert.False(result.Valid);
            Assert.Equal(new[] { "DEB001", "DEB002" }, _server.Organisations.Select(o => (string)o["ExternalId"]));
            // The created organisation is expected to carry the relation's email address and,
            // under bankAccount, its IBAN.
            Assert.Equal("info@example.nl", (string)_server.Organisations[1]["EmailAddress"]);
            Assert.Equal("NL91ABNA0417164300", (string)_server.Organisations[1]["bankAccount"]["iban"]);
            Assert.StartsWith("Er is iets misgegaan bij vinden of aanmaken van relatie, reden:", result.Errors.Single());

            // With lookups failing, the result is invalid and the organisation count stays at two,
            // so DEB004 is not created when the search cannot be done.
            _server.LookupsFail = true;
            var lookupFailed = await service.CreateRelationFile(new List<Relation> { TestBookings.CreateRelation("DEB004", "Wijnkelder Oost") });
            Assert.False(lookupFailed.Valid);
            Assert.Equal(2, _server.Organisations.Count);
        }

        [Fact]
        public async Task EmptyJournalCodeIsRefusedBeforeAnythingIsSent()
        {
            var booking = TestBookings.Create("F2026-003");
            booking.JournalCode = "";

            var result = await Service(BookingType.Sales).Book(booking);

            // An empty journal code gives exactly one error naming the invoice. No organisation
            // exists afterwards, so this check comes before the customer is looked up or created.
            Assert.Equal(new[] { "Geen dagboekcode ingevuld bij factuur F2026-003" }, result.Errors);
            Assert.Empty(_server.Organisations);
        }
    }
}
