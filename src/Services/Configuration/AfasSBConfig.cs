using System;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    /// <summary>
    /// AFAS SB
    /// </summary>
    public class AfasSBConfig
    {
        // Basis / omgeving
        /// <summary>
        /// Basis URL van de omgeving
        /// </summary>
        public string BaseUrl { get; set; } = string.Empty;

        /// <summary>
        /// DNS omgeving
        /// </summary>
        public string Domain { get; set; } = string.Empty;

        /// <summary>
        /// AFAS administratie Id (Connector administratie)
        /// </summary>
        public string AdministrationId { get; set; } = string.Empty;

        // OAuth / Config Connector
        public string ClientId { get; set; } = string.Empty;      // App connection name
        /// <summary>
        /// Both CanRefresh and IsValid require ClientId and ClientSecret.
        /// </summary>
        public string ClientSecret { get; set; } = string.Empty;  // App secret
        public string RedirectUri { get; set; } = string.Empty;   // Geregistreerde callback URL

        public string RefreshToken { get; set; }

        public string CustomerEnvironment { get; set; }

        /// <summary>
        /// Access token string from the token endpoint
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Expiration, UTC
        /// </summary>
        public DateTime? ExpiresAt { get; set; }

        /// <summary>
        /// Seconds, zoals in response.expires_in
        /// </summary>
        public int ExpiresIn { get; set; }
        /// <summary>
        /// IsValid checks AdministrationGuid, not AdministrationId.
        /// </summary>
        public string AdministrationGuid { get; set; }

        // Boekhoud specifieke settings
        /// <summary>
        /// Verkoopdagboek nummer (ledgerNumber)
        /// </summary>
        public string SalesLedgerNumber { get; set; }

        /// <summary>
        /// Inkoopdagboek nummer, optioneel
        /// </summary>
        public string PurchaseLedgerNumber { get; set; }

        public string GetFullBaseUrl()
        {
            // Gebruik bij voorkeur expliciete BaseUrl, zo niet dan zelf samenstellen
            if (!string.IsNullOrEmpty(BaseUrl))
                return BaseUrl;

            if (!string.IsNullOrEmpty(Domain) && !string.IsNullOrEmpty(CustomerEnvironment))
                return $"https://{Domain}.afasfocus.nl/{CustomerEnvironment}";

            return string.Empty;
        }

        /// <summary>
        /// Appends directly to the base URL, so a BaseUrl ending in a slash yields a double slash.
        /// Returns empty when no base URL can be built.
        /// </summary>
        public string GetAuthUrl()
        {
            var baseUrl = GetFullBaseUrl();
            return string.IsNullOrEmpty(baseUrl)
                ? string.Empty
                : baseUrl + "/app/auth";
        }

        /// <summary>
        /// Same rules as GetAuthUrl: empty when no base URL is available, and no slash trimming is
        /// done.
        /// </summary>
        public string GetTokenUrl()
        {
            var baseUrl = GetFullBaseUrl();
            return string.IsNullOrEmpty(baseUrl)
                ? string.Empty
                : baseUrl + "/app/token";
        }

        /// <summary>
        /// Eenvoudige check die je in de useradmin kunt gebruiken
        /// om te bepalen of de config compleet is.
        /// </summary>
        public bool IsValid(out List<string> errors)
        {
            // Collects every missing setting instead of stopping at the first one, so the caller
            // can show them all together.
            errors = new List<string>();

            if (string.IsNullOrEmpty(GetFullBaseUrl()))
                errors.Add("BaseUrl is niet ingesteld.");

            if (string.IsNullOrEmpty(ClientId))
                errors.Add("ClientId is niet ingesteld.");

            if (string.IsNullOrEmpty(ClientSecret))
                errors.Add("ClientSecret is niet ingesteld.");

            if (string.IsNullOrEmpty(AdministrationGuid))
                errors.Add("AdministrationGuid is niet ingesteld.");

            return errors.Count == 0;
        }

        /// <summary>
        /// Kijkt of de huidige token nog enigszins geldig is.
        /// </summary>
        public bool IsAccessTokenValid()
        {
            // ExpiresAt is compared with DateTime.UtcNow, so it must hold UTC. A token with 4
            // minutes left already counts as invalid.
            if (string.IsNullOrEmpty(AccessToken))
                return false;

            if (!ExpiresAt.HasValue)
                return false;

            // 5 minuten marge
            return ExpiresAt.Value > DateTime.UtcNow.AddMinutes(5);
        }

        /// <summary>
        /// Says nothing about whether the refresh token is still accepted; it only checks that the
        /// three values are present.
        /// </summary>
        public bool CanRefresh()
        {
            return !string.IsNullOrEmpty(RefreshToken)
                   && !string.IsNullOrEmpty(ClientId)
                   && !string.IsNullOrEmpty(ClientSecret);
        }
    }
}
