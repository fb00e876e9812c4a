/*
 * Connection settings for AFAS Online: base URL, application token and administration id, plus the
 * current access token with its expiry moment and its lifetime in seconds. The ledger number
 * setters are internal, so only code in this assembly can assign them.
 */
using System;

namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class AfasOnlineConfig
    {
        public string BaseUrl { get; set; } = "https://customer-environment.example/environment";
        public string ApplicationToken { get; set; } = "<APPLICATION_TOKEN>";
        public string AdministrationId { get; set; } = "<ADMINISTRATION_ID>";
        public string AccessToken { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public int ExpiresIn { get; set; }
        public object Scope { get; set; } = "Test";

        public string SalesLedgerNumber { get; internal set; }
        public string PurchaseLedgerNumber { get; internal set; }
    }
}
