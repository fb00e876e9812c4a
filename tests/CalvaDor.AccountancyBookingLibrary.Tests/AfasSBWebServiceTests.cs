/*
 * Runs the AFAS SB booking service against an in-memory AfasSBServer that serves both the OAuth
 * endpoints and the bookkeeping API. The tests cover the authorisation-code sign-in and token
 * refresh, the configuration checks, sales and purchase bookings with their ledger lookups, and
 * creating relations as organisation or person. Config builds the settings and, unless told not
 * to, takes a refresh token straight from the server, so most tests skip the sign-in. Each test
 * gets its own server, seeded with one administration and two ledger accounts, and reads the
 * server's stored objects to check what the service sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using StandInServers;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class AfasSBWebServiceTests : IDisposable
    {
        private const string AdministrationGuid = "7d3c1c7e-2b7b-4f8e-9d43-0c9a54b1e001";
        private readonly AfasSBServer _server = new AfasSBServer("calvador", "geheim");
        private readonly string _ledger8000;
        private readonly string _ledger8100;

        public AfasSBWebServiceTests()
        {
            // Only this administration is registered, so a config that points at any other id must
            // fail validation.
            _server.AddAdministration(AdministrationGuid, "Wijnhandel BV");
            _ledger8000 = _server.AddLedgerAccount(AdministrationGuid, "8000");
            _ledger8100 = _server.AddLedgerAccount(AdministrationGuid, "8100");
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// With connected false, RefreshToken stays null, which is the state before the first
        /// sign-in. Otherwise IssueRefreshToken is called anew on every Config() call.
        /// </summary>
        private AfasSBConfig Config(bool connected = true)
        {
            return new AfasSBConfig
            {
                BaseUrl = _server.BaseUrl,
                ClientId = "calvador",
                ClientSecret = "geheim",
                RedirectUri = "https://app.example/afas/callback",
                AdministrationGuid = AdministrationGuid,
                RefreshToken = connected ? _server.IssueRefreshToken() : null
            };
        }

        /// <summary>
        /// The booking type defaults to sales and is set on the service after the factory builds
        /// it.
        /// </summary>
        private static BookingService Service(AfasSBConfig config, BookingType bookingType = BookingType.Sales)
        {
            var service = BookingServiceFactory.Create(SoftwareService.AfasSB_WebService, config);
            service.BookingType = bookingType;
            return service;
        }

        [Fact]
        public async Task ConnectsThroughOAuthAndRefreshesAnExpiredToken()
        {
            var config = Config(connected: false);
            var service = Service(config);
            // Both events are subscribed through their own interfaces. The assert after the token
            // exchange expects each to fire once, oauth before oauth2.
            var raised = new List<string>();
            ((IOAuthService)service).OauthRefreshToken += (s, e) => raised.Add("oauth");
            ((IOAuth2Service)service).Oauth2RefreshToken += (s, e) => raised.Add("oauth2");

            var url = ((IOAuthService)service).GetAuthorisationUrl();
            // The redirect URI is expected URL-encoded in the query, after response_type=code and
            // client_id.
            Assert.StartsWith(_server.BaseUrl + "/app/auth?response_type=code&client_id=calvador&redirect_uri=https%3A%2F%2Fapp.example%2Fafas%2Fcallback", url);
            // Redirects are switched off so the reply to the sign-in URL can be read directly. Its
            // Location header carries the code and state that are handed to GetFirstTokenRequest.
            var signIn = await new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync(url);
            var callback = HttpUtility.ParseQueryString(signIn.Headers.Location.Query);
            var tokens = await ((IOAuth2Service)service).GetFirstTokenRequest(callback["code"], callback["state"]);

            Assert.True(tokens.Valid, string.Join(", ", tokens.Errors));
            // After the exchange, the config object given to the factory holds the server's
            // current access token and the refresh token reported in the result. The service
            // therefore writes its tokens back into the config it was given.
            Assert.Equal(_server.AccessToken, config.AccessToken);
            Assert.Equal(config.RefreshToken, tokens.Result.RefreshToken);
            Assert.Equal(new[] { "oauth", "oauth2" }, raised);

            // With ExpiresAt a minute in the past, validation must refresh first. TokensIssued
            // goes from 1 (the code exchange) to 2, and AccessToken again matches the server's
            // latest token.
            config.ExpiresAt = DateTime.UtcNow.AddMinutes(-1);
            Assert.True((await service.ValidateConfigSettings()).Valid);
            Assert.Equal(2, _server.TokensIssued);
            Assert.Equal(_server.AccessToken, config.AccessToken);

            // Revoking clears both tokens from the config. After that, the old authorisation code
            // cannot be exchanged again, and the expected message wraps the server's refusal and
            // its 400 status.
            Assert.True((await ((IOAuthService)service).RevokeToken()).Valid);
            Assert.Null(config.AccessToken);
            Assert.Null(config.RefreshToken);
            var refused = await ((IOAuthService)service).GetRefreshToken(callback["code"]);
            Assert.False(refused.Valid);
            Assert.StartsWith("OAuth token exchange failed: Token aanvraag geweigerd (400)", refused.Errors.Single());
        }

        [Fact]
        public async Task SettingsAreCheckedAgainstTheAdministrations()
        {
            // A config with only AdministrationGuid set gives exactly these three errors, in this
            // order. A missing RedirectUri or RefreshToken is not among them.
            var incomplete = await Service(new AfasSBConfig { AdministrationGuid = AdministrationGuid }).ValidateConfigSettings();
            var unknown = Config();
            // This config differs from a working one only in AdministrationGuid, so its single
            // error comes from the administration lookup.
            unknown.AdministrationGuid = "00000000-0000-0000-0000-000000000000";
            var unknownResult = await Service(unknown).ValidateConfigSettings();

            Assert.Equal(new[] { "BaseUrl is niet ingesteld.", "ClientId is niet ingesteld.", "ClientSecret is niet ingesteld." }, incomplete.Errors);
            Assert.Equal(new[] { "Kan administratie met ID '00000000-0000-0000-0000-000000000000' niet vinden in AFAS SB." }, unknownResult.Errors);
            // This Config() call issues another refresh token, and a complete config with the
            // registered administration passes.
            Assert.True((await Service(Config()).ValidateConfigSettings()).Valid);
        }

        [Fact]
        public async Task SalesBookingIsPostedWithItsAttachment()
        {
            var booking = TestBookings.Create("F2026-001");
            // The blob assert below compares all eight bytes, including the 0 and the 255, one for
            // one.
            booking.Attachment = new byte[] { 37, 80, 68, 70, 13, 10, 0, 255 };

            var result = await Service(Config()).Book(booking);

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            var customer = _server.Organisations.Single();
            Assert.Equal("DEB001", (string)customer["ExternalId"]);
            var entry = _server.SalesJournalEntries.Single();
            Assert.Equal((string)customer["RelationId"], (string)entry["RelationId"]);
            // Unlike AFAS Online, the entry names its administration and keeps its attachments in
            // an array on the entry itself. Each item has an AttachmentId that keys the server's
            // Blobs.
            Assert.Equal(AdministrationGuid, (string)entry["AdministrationId"]);
            Assert.Equal("F2026-001", (string)entry["InvoiceNumber"]);
            var lines = entry["InvoiceLine"].ToList();
            Assert.Equal(new[] { _ledger8000, _ledger8100 }, lines.Select(l => (string)l["LedgerAccountId"]));
            Assert.Equal(new[] { 100.00m, 50.50m }, lines.Select(l => (decimal)l["AmountExcludingVat"]));
            // The 21.00 AmountVat is 21 percent of the 100.00 line, and the 50.50 line has none.
            Assert.Equal(new[] { 21.00m, 0m }, lines.Select(l => (decimal)l["AmountVat"]));
            Assert.Equal(booking.Attachment, _server.Blobs[(string)entry["Attachments"][0]["AttachmentId"]]);
        }

        [Fact]
        public async Task PurchaseBookingIsPostedAndAnUnknownLedgerIsRefused()
        {
            var unknownLedger = TestBookings.Create("IF-2", "CRE001");
            unknownLedger.BookingRules[0].Ledger = "4999";
            // One service books three times: a valid invoice, one whose first line uses the
            // unknown ledger 4999, and that same invoice again while lookups fail.
            var service = Service(Config(), BookingType.Purchase);

            var result = await service.Book(TestBookings.Create("IF-1", "CRE001"));
            var refused = await service.Book(unknownLedger);
            _server.LookupsFail = true;
            var lookupFailed = await service.Book(unknownLedger);

            Assert.True(result.Valid, string.Join(", ", result.Errors));
            var entry = _server.PurchaseJournalEntries.Single();
            Assert.Equal((string)_server.Organisations.Single()["RelationId"], (string)entry["RelationId"]);
            Assert.Equal(new[] { _ledger8000, _ledger8100 }, entry["InvoiceLine"].Select(l => (string)l["LedgerAccountId"]));
            Assert.Equal(new[] { 100.00m, 50.50m }, entry["InvoiceLine"].Select(l => (decimal)l["AmountExcludingVat"]));
            Assert.False(refused.Valid);
            // An unknown ledger and a failed lookup give different messages. Neither posts an
            // entry, so only IF-1 is stored, and the supplier exists once across all three Book
            // calls.
            Assert.Equal(new[] { "Grootboek '4999' niet gevonden in AFAS SB." }, refused.Errors);
            Assert.StartsWith("Er is iets mis gegaan bij opzoeken van grootboek '4999' in AFAS SB:", lookupFailed.Errors.Single());
            Assert.Single(_server.PurchaseJournalEntries);
        }

        [Fact]
        public async Task RelationsAreFoundOrCreatedAsOrganisationOrPerson()
        {
            var service = (IRelationService)Service(Config());
            var person = TestBookings.CreateRelation("DEB003", "Jan de Vries");
            // The asserts expect this relation, the one with ContactPerson set, to be created as a
            // person rather than an organisation.
            person.ContactPerson = "Jan de Vries";
            var relations = new List<Relation> { TestBookings.CreateRelation("DEB001", "Wijnhandel De Kurk"), person };
            // The house number 12A is expected to arrive split into the number 12 and the addition
            // A.
            relations[0].HouseNumber = "12A";

            var first = await service.CreateRelationFile(relations);
            // Sending the same list a second time must succeed and create nothing new:
            // Organisations and Persons each hold one entry afterwards.
            var second = await service.CreateRelationFile(relations);

            Assert.True(first.Valid, string.Join(", ", first.Errors));
            Assert.True(second.Valid, string.Join(", ", second.Errors));
            var organisation = _server.Organisations.Single();
            Assert.Equal("Wijnhandel De Kurk", (string)organisation["Name"]);
            Assert.Equal("1234AB", (string)organisation["Addresses"][0]["PostalZone"]);
            Assert.Equal(new[] { "12", "A" }, new[] { (string)organisation["Addresses"][0]["HouseNumber"], (string)organisation["Addresses"][0]["HouseNumberAddition"] });
            var created = _server.Persons.Single();
            Assert.Equal("DEB003", (string)created["ExternalId"]);
            // For this contact name, the expected LastName is its last word only.
            Assert.Equal("Vries", (string)created["LastName"]);

            // With lookups failing, each of the two relations gives one error, one of them having
            // no code at all. The organisation count stays at one.
            _server.LookupsFail = true;
            var withoutCode = TestBookings.CreateRelation(null, "Slijterij Het Vat");
            var lookupFailed = await service.CreateRelationFile(new List<Relation> { TestBookings.CreateRelation("DEB004", "Wijnkelder Oost"), withoutCode });
            Assert.Equal(2, lookupFailed.Errors.Count);
            Assert.Single(_server.Organisations);
        }
    }
}
