/*
 * OAuth 2.0 access and refresh tokens, with expiry as a lifetime (ExpiresIn) and an optional
 * moment (ExpiresAt).
 */
using System;

namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class OAuth2Token
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public int ExpiresIn { get; set; }
    }
}
