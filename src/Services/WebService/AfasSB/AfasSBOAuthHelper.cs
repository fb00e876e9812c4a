/*
 * Runs the OAuth 2.0 authorization-code flow against URLs the config supplies: it builds the
 * sign-in URL, then trades either a code or the stored refresh token for new tokens. Both token
 * calls go through RequestTokenAsync, which adds the client credentials, posts a form and writes
 * the tokens and expiry back into the same config object. That config object is therefore where
 * callers read the new tokens.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using Newtonsoft.Json.Linq;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// OAuth 2.0 (authorization code) voor AFAS SB: autorisatie URL, code inwisselen en tokens vernieuwen.
    /// De tokens worden in de config bewaard.
    /// </summary>
    public static class AfasSBOAuthHelper
    {
        private static readonly HttpClient HttpClient = new HttpClient();

        public static string GetAuthorizationUrl(AfasSBConfig config, out string state)
        {
            // Format "N" gives 32 hex digits without hyphens. The state is returned through out so
            // the caller can compare it with the state on the callback; this class does not keep
            // it.
            state = Guid.NewGuid().ToString("N");
            return $"{config.GetAuthUrl()}?response_type=code" +
                   $"&client_id={Uri.EscapeDataString(config.ClientId ?? string.Empty)}" +
                   $"&redirect_uri={Uri.EscapeDataString(config.RedirectUri ?? string.Empty)}" +
                   $"&state={state}";
        }

        public static Task ExchangeCodeForTokenAsync(AfasSBConfig config, string code, string state)
        {
            return RequestTokenAsync(config, new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", config.RedirectUri ?? string.Empty }
            });
        }

        public static Task RefreshAccessTokenAsync(AfasSBConfig config)
        {
            return RequestTokenAsync(config, new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", config.RefreshToken }
            });
        }

        private static async Task RequestTokenAsync(AfasSBConfig config, Dictionary<string, string> form)
        {
            // Adding to the dictionary here puts the credentials into every token request.
            // Dictionary.Add throws on a duplicate key, so callers must not add client_id or
            // client_secret themselves.
            form.Add("client_id", config.ClientId);
            form.Add("client_secret", config.ClientSecret);

            var response = await HttpClient.PostAsync(config.GetTokenUrl(), new FormUrlEncodedContent(form));
            var content = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"Token aanvraag geweigerd ({(int)response.StatusCode}): {content}");
            }

            var token = JObject.Parse(content);
            config.AccessToken = (string)token["access_token"];
            // A response without a new refresh token keeps the old one; a missing access_token
            // sets AccessToken to null.
            config.RefreshToken = (string)token["refresh_token"] ?? config.RefreshToken;
            config.ExpiresIn = (int?)token["expires_in"] ?? 0;
            // Expiry is taken from the moment of receipt in UTC: expires_in 3600 received at 10:00
            // UTC gives 11:00 UTC. A missing expires_in gives 0, so ExpiresAt is now.
            config.ExpiresAt = DateTime.UtcNow.AddSeconds(config.ExpiresIn);
        }
    }
}
