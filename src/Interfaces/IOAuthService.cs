/*
 * OAuth contract built around a refresh-token string: authorisation URL, code exchange, reading
 * and revoking the token, plus an OauthRefreshToken event.
 */
using System;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IOAuthService
    {
        event EventHandler OauthRefreshToken;
        string GetAuthorisationUrl();
        Task<CalvadorResult<string>> GetRefreshToken(string code);
        string GetRefreshToken();
        Task<Result> RevokeToken();
    }
}
