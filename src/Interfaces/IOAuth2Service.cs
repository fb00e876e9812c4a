/*
 * OAuth 2.0 contract: trade a code and state for a first token, read the refresh tokens, and
 * subscribe to Oauth2RefreshToken.
 */
using System;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IOAuth2Service
    {
        event EventHandler Oauth2RefreshToken;
        Task<CalvadorResult<OAuth2Token>> GetFirstTokenRequest(string code, string state);
        OAuth2Token GetRefreshTokens();
    }
}
