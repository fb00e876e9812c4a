/*
 * Tests the SnelStart web-service booking service against an in-memory SnelStartAdministration
 * opened under a random koppelsleutel. The constructor registers one country and two ledgers, and
 * bookings must refer to them. Service builds a configured BookingService through
 * BookingServiceFactory. Booking adds a VAT number to the shared fixture from TestBookings. Each
 * test books through the service and then reads what the administration holds: relations, sales or
 * purchase bookings and attachments.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using SnelStart.B2B.V2.Client;
using SnelStart.B2B.V2.Client.Operations;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class SnelStartWebServiceTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own key and its own
        /// empty administration.
        /// </summary>
        private readonly string _koppelsleutel = Guid.NewGuid().ToString("N");
        private readonly SnelStartAdministration _administration;
        private readonly Guid _nederland;
        private readonly Guid _ledger8000;
        private readonly Guid _ledger8100;

        public SnelStartWebServiceTests()
        {
            _administration = SnelStartAdministration.Open(_koppelsleutel);
            // The Guid is kept so tests can check that a created relation points at this country
            // record.
            _nederland = _administration.AddLand("NL");
            _ledger8000 = _administration.AddGrootboek(8000, "Omzet wijn");
            _ledger8100 = _administration.AddGrootboek(8100, "Omzet overig");
        }

        /// <summary>
        /// The optional key lets a test connect with a key the administration does not know, while
        /// the default reaches the administration opened in the constructor.
        /// </summary>
        private BookingService Service(BookingType bookingType, string koppelsleutel = null)
        {
            var service = BookingServiceFactory.Create(SoftwareService.snelstart_WebService, koppelsleutel ?? _koppelsleutel);
            service.BookingType = bookingType;
            return service;
        }

        /// <summary>
        /// Sets a formatted VAT number on the relation; the sales test expects it stored as
        /// NL800123456B01, with the dots removed.
        /// </summary>
        private static Booking Booking(string invoiceNumber, string relationCode)
        {
            var booking = TestBookings.Create(invoiceNumber, relationCode);
            booking.Relation.VatNumber = "NL8001.23.456.B01";
            return booking;
        }

        [Fact]
        public async Task SettingsAreCheckedByAuthorizing()
        {
            Assert.True((await Service(BookingType.Sales).ValidateConfigSettings()).Valid);
            // An unknown key is expected to throw UnauthorizedAccessException rather than return
            // an invalid result.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => Service(BookingType.Sales, "onbekende-sleutel").ValidateConfigSettings());
        }

        [Fact]
        public async Task SalesBookingCreatesTheCustomerAndTheBookingWithItsAttachment()
        {
            var booking = Booking("F2026-001", "1001");
            booking.Attachment = new byte[] { 37, 80, 68, 70 };

            var result = await Service(BookingType.Sales).Book(booking);

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            // Single asserts that exactly one relation was created for this booking.
            var klant = _administration.Relaties.Single();
            Assert.Equal(1001, klant.Relatiecode);
            Assert.Equal(new[] { "Klant" }, klant.RelatieSoort);
            Assert.Equal(_nederland, klant.VestigingsAdres.Land.Id);
            Assert.Equal("NL800123456B01", klant.BtwNummer);
            var boeking = _administration.Verkoopboekingen.Single();
            Assert.Equal(klant.Id, boeking.Klant.Id);
            // 171.50 is the fixture's InvoicePrice, which is 100.00 + 50.50 net plus 21.00 VAT.
            Assert.Equal(171.50m, boeking.Factuurbedrag);
            Assert.Equal(new[] { _ledger8000, _ledger8100 }, boeking.Boekingsregels.Select(r => r.Grootboek.Id));
            Assert.Equal(new[] { 100.00m, 50.50m }, boeking.Boekingsregels.Select(r => r.Bedrag));
            // The 21% rule maps to Hoog and the 0% rule to Geen, in rule order.
            Assert.Equal(new[] { BtwSoortModel.Hoog, BtwSoortModel.Geen }, boeking.Boekingsregels.Select(r => r.BtwSoort).ToArray());
            Assert.Equal(new[] { 21.00m, 0m }, boeking.Btw.Select(b => b.BtwBedrag));
            Assert.Equal(booking.Attachment, _administration.Bijlagen[boeking.Id]);

            // This booking uses the fixture without a VAT number, so the created consumer is
            // expected to have a null BtwNummer.
            var consumer = await Service(BookingType.Sales).Book(TestBookings.Create("F2026-004", "1004"));

            Assert.True(consumer.Valid, string.Join(", ", consumer.Errors));
            var consument = _administration.Relaties.Single(r => r.Relatiecode == 1004);
            Assert.Null(consument.BtwNummer);
            Assert.Equal(consument.Id, _administration.Verkoopboekingen.Last().Klant.Id);
        }

        [Fact]
        public async Task PurchaseBookingsFindTheSupplierOnceCreated()
        {
            var service = Service(BookingType.Purchase);

            // Both bookings use relation code 2001, so the second must find the supplier the first
            // one created.
            var first = await service.Book(Booking("IF-1", "2001"));
            var second = await service.Book(Booking("IF-2", "2001"));

            Assert.True(first.Valid, string.Join(", ", first.Errors));
            Assert.True(second.Valid, string.Join(", ", second.Errors));
            var leverancier = _administration.Relaties.Single();
            Assert.Equal(new[] { "Leverancier" }, leverancier.RelatieSoort);
            Assert.Equal(new[] { leverancier.Id, leverancier.Id }, _administration.Inkoopboekingen.Select(b => b.Leverancier.Id));
            // Purchase VAT uses BtwBoekingSoortModel rather than the BtwSoortModel used in sales.
            Assert.Equal(new[] { BtwBoekingSoortModel.Hoog, BtwBoekingSoortModel.Geen }, _administration.Inkoopboekingen[0].Btw.Select(b => b.BtwSoort).ToArray());
        }

        [Fact]
        public async Task UnknownCountryAndLedgerAreRefused()
        {
            var unknownCountry = Booking("F2026-002", "1002");
            // XX is not registered as a country, so creating the customer fails.
            unknownCountry.Relation.Country = "XX";
            var unknownLedger = Booking("F2026-003", "1003");
            // 4999 is not one of the two ledgers registered in the constructor.
            unknownLedger.BookingRules[1].Ledger = "4999";
            var service = Service(BookingType.Sales);

            var countryResult = await service.Book(unknownCountry);
            var ledgerResult = await service.Book(unknownLedger);

            // The errors come in order: the customer lookup fails first, then creating the
            // customer fails on the country code.
            Assert.Equal(new[] { "Klant bestaat niet", "Fout bij webservice aanmaken klant ongeldige landcode" }, countryResult.Errors);
            Assert.False(ledgerResult.Valid);
            Assert.Contains("4999 Grootboek bestaat niet", ledgerResult.Errors);
            // Neither refused booking may leave a sales booking behind.
            Assert.Empty(_administration.Verkoopboekingen);
        }
    }
}
