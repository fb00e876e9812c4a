/*
 * OAuth state shared by web service configs: client id and secret, refresh and access tokens, the
 * token's expiry moment and lifetime in seconds, and an administration code and GUID.
 */
using System;

namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class OAuthConfig
    {
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string RefreshToken { get; set; }
        public string AccessToken { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public int ExpiresIn { get; set; }
        public string AdministrationCode { get; set; }
        public string AdministrationGuid { get; set; }
    }
}
