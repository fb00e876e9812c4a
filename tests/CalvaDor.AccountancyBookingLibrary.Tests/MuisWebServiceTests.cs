/*
 * Drives the session-based web service against a local server holding administrations, lookup
 * tables and posted journal entries. Each test logs in through ValidateConfigSettings, which makes
 * the server count a keep-alive, and then books, logs out or checks refusals. The services are
 * disposed at the end of the test. The server address is written to the process-wide MUIS_URL
 * variable before any service is built, once per fresh server.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using StandInServers;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class MuisWebServiceTests : IDisposable
    {
        private readonly MuisServer _server = new MuisServer("abcdefghijklmnopqrstuvwxyz");

        public MuisWebServiceTests()
        {
            // Seeds the only valid administration, ledgers 8000 and 8100, journal 70 and debtor
            // DEB001; every other code is unknown to the server.
            _server.AdministrationCodes.Add("ADM-1001");
            _server.AddRecord("GRB", "8000", "Omzet wijn");
            _server.AddRecord("GRB", "8100", "Omzet overig");
            _server.AddRecord("DAGBOEK", "70", "Verkoop");
            _server.AddRecord("DEB", "DEB001", "Wijnhandel De Kurk");
            Environment.SetEnvironmentVariable("MUIS_URL", _server.Url);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private BookingService Service(BookingType bookingType, string administrationCode = "ADM-1001")
        {
            // For this service the factory takes the administration code string itself as its
            // configuration.
            var service = BookingServiceFactory.Create(SoftwareService.Muis_Webservice, administrationCode);
            service.BookingType = bookingType;
            ((IHasPeriod)service).SetPeriod(3);
            ((IHasPeriodYear)service).SetPeriodYear(2026);
            return service;
        }

        private async Task<BookingService> LoggedIn(BookingType bookingType)
        {
            var service = Service(bookingType);
            // The count is read before logging in, so the wait below sees a rise caused by this
            // login only.
            var keepSessions = _server.KeepSessions;
            Assert.True((await service.ValidateConfigSettings()).Valid);
            // The keep-alive can arrive after ValidateConfigSettings returns, so the test polls
            // for up to ten seconds instead of checking once.
            Assert.True(SpinWait.SpinUntil(() => _server.KeepSessions > keepSessions, TimeSpan.FromSeconds(10)), "Geen keep-alive na het inloggen");
            return service;
        }

        [Fact]
        public async Task SettingsAreCheckedByLoggingIn()
        {
            var wrong = Service(BookingType.Sales, "ONBEKEND");

            var refused = await wrong.ValidateConfigSettings();
            var service = await LoggedIn(BookingType.Sales);

            Assert.False(refused.Valid);
            Assert.Equal(new[] { "Een foutieve administratiesleutel ingevuld" }, refused.Errors);
            // One keep-alive in total shows that the refused login started none.
            Assert.Equal(1, _server.KeepSessions);
            ((IDisposable)service).Dispose();
            ((IDisposable)wrong).Dispose();
        }

        [Fact]
        public async Task BookingsWithoutBtwCardBecomeOneJournalPostEachAndAMissingCreditorIsCreated()
        {
            var sales = await LoggedIn(BookingType.Sales);
            var purchase = await LoggedIn(BookingType.Purchase);

            var withoutBtwCard = TestBookings.Create("F2026-001");
            // Clearing every VAT card does not block this booking, and the first row still carries
            // BTW code 2.
            withoutBtwCard.BookingRules.ForEach(r => r.Btw.Card = null);

            var salesResult = await sales.Book(withoutBtwCard);
            var purchaseResult = await purchase.Book(TestBookings.Create("IF-1", "CRE001"));

            Assert.True(salesResult.Valid, string.Join(", ", salesResult.Errors));
            Assert.True(purchaseResult.Valid, string.Join(", ", purchaseResult.Errors));
            // DEB001 already existed, so no debtor is added, while the unknown CRE001 is created
            // from the booking's relation.
            Assert.Equal(new[] { "DEB001" }, _server.Tables["DEB"].Rows.Cast<DataRow>().Select(r => (string)r["NR"]));
            var creditor = _server.Tables["CRE"].Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "CRE001", "Wijnhandel De Kurk", "Utrecht" }, new[] { creditor["NR"], creditor["NAAM"], creditor["PLAATS"] });
            // There is one journal post per booking, and each post holds all of that booking's
            // rules as rows.
            Assert.Equal(2, _server.Journaalposten.Count);
            var first = _server.Journaalposten[0].Rows[0];
            // All values are strings: year 2026, period 3, journal 70, amounts with two decimals
            // and the date as dd-MM-yyyy.
            Assert.Equal(new object[] { "2026", "3", "70", "DEB001", "8000", "2", "100.00", "21.00", "14-03-2026", "F2026-001" },
                new[] { "JR", "PN", "DAGB", "REK", "TEGREK", "BTW", "BEDRBOEK", "BEDRBTW", "DAT", "FACT" }.Select(c => first[c]));
            Assert.Equal(new[] { "8000", "8100" }, _server.Journaalposten[0].Rows.Cast<DataRow>().Select(r => (string)r["TEGREK"]));
            Assert.Equal("CRE001", _server.Journaalposten[1].Rows[0]["REK"]);
            ((IDisposable)sales).Dispose();
            ((IDisposable)purchase).Dispose();
        }

        [Fact]
        public async Task UnknownLedgerAndJournalAreRefused()
        {
            var service = await LoggedIn(BookingType.Sales);
            var booking = TestBookings.Create("F2026-002");
            booking.JournalCode = "99";
            booking.BookingRules[1].Ledger = "4999";

            var result = await service.Book(booking);

            Assert.False(result.Valid);
            // Both unknown codes are reported, ledger before journal, and nothing is posted.
            Assert.Equal(new[] { "grootboek 4999 niet gevonden", "dagboek 99 niet gevonden" }, result.Errors);
            Assert.Empty(_server.Journaalposten);
            ((IDisposable)service).Dispose();
        }

        [Fact]
        public async Task LogoutEndsTheSession()
        {
            var service = await LoggedIn(BookingType.Sales);

            var logout = await ((ILogOut)service).Logout();
            // A booking after logout uses the ended session and fails with the server's session
            // message.
            var afterwards = await service.Book(TestBookings.Create("F2026-003"));
            ((IDisposable)service).Dispose();

            Assert.True(logout.Valid);
            Assert.Equal(1, _server.Logouts);
            Assert.False(afterwards.Valid);
            Assert.Contains("Sessie is ongeldig of verlopen", afterwards.Errors);
        }
    }
}
