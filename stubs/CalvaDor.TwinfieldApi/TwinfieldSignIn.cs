// Plain stand-in for Twinfield's sign-in service (OpenID Connect), in memory: registered clients, the code a
// user gets after signing in at the authorization page, codes and refresh tokens traded for access tokens.
using System;
using System.Collections.Generic;
using CalvaDor.TwinfieldApi.Dto.OAuth;

namespace CalvaDor.TwinfieldApi
{
    public static class TwinfieldSignIn
    {
        public const string AuthorizationEndpoint = "https://login.twinfield.com/auth/authentication/connect/authorize";

        private static readonly Dictionary<string, string> Clients = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> RefreshTokens = new Dictionary<string, string>();
        private static readonly HashSet<string> AccessTokens = new HashSet<string>();

        public static void RegisterClient(string id, string secret)
        {
            lock (Clients)
            {
                Clients[id] = secret;
            }
        }

        public static string SignIn(string clientId)
        {
            lock (Clients)
            {
                var code = Guid.NewGuid().ToString("N");
                Codes[code] = clientId;
                return code;
            }
        }

        public static string IssueRefreshToken(string clientId)
        {
            lock (Clients)
            {
                var refreshToken = Guid.NewGuid().ToString("N");
                RefreshTokens[refreshToken] = clientId;
                return refreshToken;
            }
        }

        internal static OAuthToken ExchangeCode(OAuthClientSettings client, string code)
        {
            lock (Clients)
            {
                CheckClient(client);
                if (code == null || !Codes.TryGetValue(code, out var clientId) || clientId != client.Id)
                {
                    throw new InvalidOperationException("invalid_grant: de autorisatiecode is onbekend of al gebruikt");
                }
                Codes.Remove(code);
                return NewToken(client.Id, IssueRefreshToken(client.Id));
            }
        }

        internal static OAuthToken Refresh(OAuthClientSettings client, string refreshToken)
        {
            lock (Clients)
            {
                CheckClient(client);
                if (string.IsNullOrEmpty(refreshToken) || !RefreshTokens.TryGetValue(refreshToken, out var clientId) || clientId != client.Id)
                {
                    throw new InvalidOperationException("invalid_grant: het refresh token is ongeldig");
                }
                return NewToken(client.Id, refreshToken);
            }
        }

        internal static bool IsValidAccessToken(string accessToken)
        {
            lock (Clients)
            {
                // An access token stays accepted here after its ExpiresAt has passed, because only
                // its presence in AccessTokens is checked, whereas an OAuth server refuses an
                // access token once its lifetime is over.
                return accessToken != null && AccessTokens.Contains(accessToken);
            }
        }

        private static void CheckClient(OAuthClientSettings client)
        {
            if (client?.Id == null || !Clients.TryGetValue(client.Id, out var secret) || secret != client.Secret)
            {
                throw new InvalidOperationException("invalid_client: onbekende client of onjuist secret");
            }
        }

        private static OAuthToken NewToken(string clientId, string refreshToken)
        {
            var accessToken = Guid.NewGuid().ToString("N");
            AccessTokens.Add(accessToken);
            return new OAuthToken { AccessToken = accessToken, RefreshToken = refreshToken, ExpiresAt = DateTime.UtcNow.AddHours(1) };
        }
    }
}
