using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.TwinfieldApi;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class TwinfieldWebServiceTests
    {
        /// <summary>
        /// A random client id keeps the registrations of separate tests apart.
        /// </summary>
        private readonly string _clientId = "calvador-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// The office code gets a random six-character suffix, so each test books into its own
        /// office.
        /// </summary>
        private readonly TwinfieldOffice _office = TwinfieldOffice.Open("NLA" + Guid.NewGuid().ToString("N").Substring(0, 6));

        public TwinfieldWebServiceTests()
        {
            TwinfieldSignIn.RegisterClient(_clientId, "geheim");
        }

        /// <summary>
        /// With signedIn false, RefreshToken stays null; the OAuth test and the failing validation
        /// case need that state.
        /// </summary>
        private TwinfieldWebServiceConfig Config(bool signedIn = true)
        {
            return new TwinfieldWebServiceConfig
            {
                AdministrationCode = _office.Code,
                DestinySetting = "temporary",
                RaiseWarningSetting = "false",
                OAuthConfig = new OAuthConfig
                {
                    ClientID = _clientId,
                    ClientSecret = "geheim",
                    RefreshToken = signedIn ? TwinfieldSignIn.IssueRefreshToken(_clientId) : null
                }
            };
        }

        /// <summary>
        /// Period 3 and year 2026 are set through the interfaces and end up in the transaction
        /// header as 2026/3.
        /// </summary>
        private static BookingService Service(TwinfieldWebServiceConfig config, BookingType bookingType = BookingType.Sales)
        {
            var service = BookingServiceFactory.Create(SoftwareService.Twinfield_Webservice, config);
            service.BookingType = bookingType;
            ((IHasPeriod)service).SetPeriod(3);
            ((IHasPeriodYear)service).SetPeriodYear(2026);
            return service;
        }

        [Fact]
        public async Task ConnectsThroughOAuthWithTheCallbackOfTheRequest()
        {
            // The request URL becomes the redirect_uri, which the assertion expects URL-encoded in
            // the authorisation URL.
            var request = new HttpRequest("", "https://app.example/twinfield/callback", "state=1");
            var service = (IOAuthService)BookingServiceFactory.Create(SoftwareService.Twinfield_Webservice, Config(signedIn: false), request);
            var code = TwinfieldSignIn.SignIn(_clientId);

            var url = service.GetAuthorisationUrl();
            var tokens = await service.GetRefreshToken(code);
            // The same code is exchanged twice; the second exchange is expected to fail with
            // invalid_grant, so a code works only once.
            var reused = await service.GetRefreshToken(code);

            Assert.StartsWith(TwinfieldSignIn.AuthorizationEndpoint + "?client_id=" + _clientId + "&redirect_uri=https%3A%2F%2Fapp.example%2Ftwinfield%2Fcallback&", url);
            Assert.True(tokens.Valid, string.Join(", ", tokens.Errors));
            Assert.False(string.IsNullOrEmpty(tokens.Result));
            Assert.False(reused.Valid);
            Assert.Equal("Er is iets fout gegaan bij het opvragen van tokens", reused.Errors[0]);
            Assert.StartsWith("invalid_grant", reused.Errors[1]);
        }

        [Fact]
        public async Task SettingsAreCheckedByRefreshingTheToken()
        {
            var noAdministration = Config();
            noAdministration.AdministrationCode = null;
            var service = Service(Config());
            // Counts OauthRefreshToken events; only the valid service is expected to raise one.
            var refreshed = 0;
            ((IOAuthService)service).OauthRefreshToken += (s, e) => refreshed++;

            // A missing administration code yields only its own error, with nothing about
            // authorisation.
            var withoutAdministration = await Service(noAdministration).ValidateConfigSettings();
            var withoutToken = await Service(Config(signedIn: false)).ValidateConfigSettings();
            var valid = await service.ValidateConfigSettings();

            Assert.Equal(new[] { "Geen administratiecode ingevuld" }, withoutAdministration.Errors);
            Assert.False(withoutToken.Valid);
            Assert.Equal("Er is iets foutgegaan met het authoriseren", withoutToken.Errors.First());
            Assert.Equal("Onjuiste inloggegevens ingevuld", withoutToken.Errors.Last());
            Assert.True(valid.Valid, string.Join(", ", valid.Errors));
            Assert.Equal(1, refreshed);
        }

        [Fact]
        public async Task BookingsGoInBatchesOfTwentyFiveAfterTheMissingCustomerIsCreated()
        {
            // DEB001 already exists, so only DEB002 from the last booking should be created.
            _office.AddDimension("DEB", "DEB001", "Wijnhandel De Kurk");
            // 26 bookings make one full batch of 25 plus a batch of 1.
            var bookings = Enumerable.Range(1, 26).Select(i => TestBookings.Create($"F2026-{i:000}", i == 26 ? "DEB002" : "DEB001")).ToList();
            // A booking's own destiny overrides the configured temporary one, so only the first
            // transaction is final.
            bookings[0].TwinfieldDestiny = "final";

            var result = await Service(Config()).Book(bookings);

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            Assert.Equal(new[] { "DEB001", "DEB002" }, _office.Dimensions.Select(d => (string)d.Element("code")));
            Assert.Equal("DEB", (string)_office.Dimensions[1].Element("type"));
            Assert.Equal(new[] { 25, 1 }, _office.Batches);
            Assert.Equal(26, _office.Transactions.Count);
            var first = _office.Transactions[0];
            Assert.Equal(new[] { "final", "temporary" }, _office.Transactions.Take(2).Select(t => (string)t.Attribute("destiny")));
            Assert.Equal("false", (string)first.Attribute("raisewarning"));
            Assert.Equal("2026/3", (string)first.Element("header").Element("period"));
            // InvoiceDate 14 March 2026 is written as yyyyMMdd, giving 20260314.
            Assert.Equal("20260314", (string)first.Element("header").Element("date"));
            // Expected lines: one debit of the full 171.50 on the customer in dim2, then one
            // credit for each rule on its ledger in dim1.
            var lines = first.Element("lines").Elements("line").ToList();
            Assert.Equal(new[] { "DEB001", "", "" }, lines.Select(l => (string)l.Element("dim2")));
            Assert.Equal(new[] { "", "8000", "8100" }, lines.Select(l => (string)l.Element("dim1")));
            Assert.Equal(new[] { "debit", "credit", "credit" }, lines.Select(l => (string)l.Element("debitcredit")));
            Assert.Equal(new[] { "171.50", "100.00", "50.50" }, lines.Select(l => (string)l.Element("value")));
        }

        [Fact]
        public async Task OversizedBookingsAndTwinfieldsErrorsAreReported()
        {
            var oversized = TestBookings.Create("F2026-100", "CRE001");
            // Each call to Create gives a fresh rule, so the list holds 501 separate rules, one
            // more than the 500 allowed.
            oversized.BookingRules = Enumerable.Range(0, 501).Select(_ => TestBookings.Create("x").BookingRules[0]).ToList();
            var unbalanced = TestBookings.Create("F2026-101", "CRE001");
            // 999 no longer matches the 171.50 of lines plus VAT, which is expected to make
            // Twinfield refuse the booking.
            unbalanced.InvoicePrice = 999m;
            var service = Service(Config(), BookingType.Purchase);

            var tooLarge = await service.Book(oversized);
            var refused = await service.Book(unbalanced);

            Assert.Equal(new[] { "Booking F2026-100 has 501 detail lines, max 500 allowed" }, tooLarge.Errors);
            Assert.False(refused.Valid);
            Assert.Equal(new[] { "Boeking F2026-101 is niet in balans: 999 tegen 171.50" }, refused.Errors);
            // A purchase booking creates the relation as a CRD dimension, and both bookings share
            // a single CRE001 dimension.
            Assert.Equal("CRD", (string)_office.Dimensions.Single().Element("type"));
            Assert.Empty(_office.Transactions);
        }
    }
}
