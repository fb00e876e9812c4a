/*
 * Wraps the AFAS Online REST API over one shared HttpClient. It fetches and caches an access
 * token, then sends GET, POST and DELETE requests and a two-step blob upload, each with that token
 * in an AccessToken header. Every public call first awaits GetAccessTokenAsync, which reuses the
 * cached token until the recorded expiry and otherwise posts the configured application token for
 * a new one. GetAsync turns the first query parameter into an AFAS Filter expression and applies
 * any further parameters on the client, by reflection over the returned list. A non-success HTTP
 * status ends each method with an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using System.Reflection;


namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    public class AfasApiClient : IAfasApiClient
    {
        private readonly HttpClient _httpClient;
        private readonly AfasOnlineConfig _settings;
        private readonly ILogger _logger;

        /// <summary>
        /// Cached token and its expiry (UTC). Empty or expired means the next call fetches a new
        /// token.
        /// </summary>
        private string _accessToken = string.Empty;
        private DateTime _tokenExpiry = DateTime.MinValue;

        /// <summary>
        /// Writes camelCase property names and leaves out null properties. Used for the token
        /// request body and the DeleteAsync body.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSettings = new()
        {
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// Used when reading responses. With NullValueHandling.Ignore, a JSON null leaves the
        /// target property at its initializer value instead of setting it to null.
        /// </summary>
        private readonly JsonSerializerSettings _deserializeSettings = new()
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public AfasApiClient(HttpClient httpClient, AfasOnlineConfig settings, ILogger logger = null)
        {
            _httpClient = httpClient;
            _settings = settings;
            _logger = logger;
        }

        /// <summary>
        /// Returns the cached token while UtcNow is before _tokenExpiry. Otherwise it posts
        /// {"token": ApplicationToken} to BaseUrl/authentication/getaccesstoken and stores the new
        /// token.
        /// </summary>
        public async Task<string> GetAccessTokenAsync()
        {
            if (!string.IsNullOrEmpty(_accessToken) && DateTime.UtcNow < _tokenExpiry)
                return _accessToken;

            try
            {
                var request = new
                {
                    token = _settings.ApplicationToken
                };

                var tokenUrl = $"{_settings.BaseUrl}/authentication/getaccesstoken";

                var httpRequest = new HttpRequestMessage(HttpMethod.Post, tokenUrl);
                httpRequest.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var content = new StringContent(JsonConvert.SerializeObject(request, _jsonSettings), null, "application/json");
                httpRequest.Content = content;

                HttpResponseMessage response;
                try
                {
                    // A timeout (TaskCanceledException) or a transport failure is rethrown as a
                    // plain Exception whose message includes the token URL; the original is kept
                    // as the inner exception.
                    response = await _httpClient.SendAsync(httpRequest);
                }
                catch (TaskCanceledException tce)
                {
                    throw new Exception("Token request timed out. Check network connectivity and AFAS URL: " + tokenUrl, tce);
                }
                catch (HttpRequestException hre)
                {
                    throw new Exception("Token request failed. Check AFAS URL and network: " + tokenUrl, hre);
                }

                // A non-success status throws before the body is read, so the cached token stays
                // as it was.
                response.EnsureSuccessStatusCode();
                var responseJson = await response.Content.ReadAsStringAsync();
                // Parsed without the camelCase resolver; the snake_case property names of
                // AccessTokenResponse match the JSON keys directly.
                var tokenResponse = JsonConvert.DeserializeObject<AccessTokenResponse>(responseJson);

                if (tokenResponse?.access_token == null)
                    throw new Exception("Failed to retrieve access token");

                _accessToken = tokenResponse.access_token;
                // expires_in is in seconds. For example, 3600 makes the token reusable for one
                // hour from now, with no safety margin before expiry.
                _tokenExpiry = DateTime.UtcNow.AddSeconds(tokenResponse.expires_in);

                return _accessToken;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// skip and take use 9999 to mean "not given": that exact value adds no query parameter.
        /// queryParams is applied in enumeration order. Only the first entry goes to the server,
        /// and the rest are matched locally.
        /// </summary>
        public async Task<T> GetAsync<T>(
            string endpoint,
            string acceptversion,
            Dictionary<string, string>? queryParams = null,
            int skip = 9999,
            int take = 9999)
        {
            var accessToken = await GetAccessTokenAsync();

            // Build endpoint with proper AFAS filter syntax
            var fullEndpoint = $"{_settings.BaseUrl}{endpoint}";

            if (queryParams != null && queryParams.Any())
            {
                // AFAS expects: Filter=FieldName eq 'value'
                var firstParam = queryParams.First();
                // Numeric values are sent unquoted and others in single quotes. For example,
                // Code=1200 becomes "Code eq 1200" and Name=abc becomes "Name eq 'abc'", before
                // URL escaping.
                string filterValue = decimal.TryParse(firstParam.Value, out _) ? firstParam.Value : $"'{firstParam.Value}'";
                var filter = Uri.EscapeDataString($"{firstParam.Key} eq {filterValue}");
                fullEndpoint = $"{fullEndpoint}?Filter={filter}";
            }

            if (take != 9999)
            {
                // Take is added before Skip. Each uses '&' when a '?' is already in the URL, so
                // ?Filter=…&Take=10&Skip=20 or ?Take=10 are both possible.
                fullEndpoint = $"{fullEndpoint}{(fullEndpoint.Contains("?") ? "&" : "?")}Take={take}";
            }
            if (skip != 9999)
            {
                fullEndpoint = $"{fullEndpoint}{(fullEndpoint.Contains("?") ? "&" : "?")}Skip={skip}";
            }

            var request = new HttpRequestMessage(HttpMethod.Get, fullEndpoint);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            request.Headers.Add("AccessToken", accessToken);
            // The Accept-Version value comes from the caller and is sent as given.
            request.Headers.Add("Accept-Version", acceptversion);

            var response = await _httpClient.SendAsync(request);
            response.EnsureSuccessStatusCode();

            var json = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<T>(json, _deserializeSettings);

            // Client-side filtering for additional filters
            // AFAS basic API only supports single filter with 'eq'
            // So we filter after getting results only if we have extra filters
            if (queryParams != null && queryParams.Count > 1)
            {
                var extraFilters = queryParams.Skip(1).ToList();

                // Use reflection to filter if T is a List with GetProperties
                var resultType = typeof(T);
                // Only a T that is exactly List<X> is filtered. For any other result type, the
                // extra parameters are ignored.
                if (resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var itemType = resultType.GetGenericArguments()[0];
                    var items = (result as System.Collections.IEnumerable);
                    var filteredItems = new List<object>();

                    foreach (var item in items)
                    {
                        bool matches = true;
                        foreach (var filter in extraFilters)
                        {
                            // Looks up the public property whose name matches the key as written.
                            // A missing property counts as a non-match and drops the item.
                            var prop = itemType.GetProperty(filter.Key);
                            if (prop != null)
                            {
                                var val = prop.GetValue(item)?.ToString();
                                // Compares ordinal strings against the property's ToString()
                                // output. For example, a decimal 10.50 only matches the text
                                // "10.50", and a null property value never matches.
                                if (val == filter.Value)
                                {
                                    continue;
                                }
                            }
                            matches = false;
                            break;
                        }
                        if (matches)
                            filteredItems.Add(item);
                    }

                    // Create new typed list
                    var listType = typeof(List<>).MakeGenericType(itemType);
                    // Builds a new List<X> from the kept items so that the cast back to T
                    // succeeds. The deserialized list is not modified.
                    var typedList = (System.Collections.IList)Activator.CreateInstance(listType);
                    foreach (var item in filteredItems)
                        typedList.Add(item);
                    result = (T)typedList;
                }
            }
            return result;
        }

        /// <summary>
        /// The body is serialized with Newtonsoft defaults, so C# property names keep their casing
        /// and nulls are written. This differs from the token and delete bodies. Each call sends a
        /// new GUID as Tracking-Identifier.
        /// </summary>
        public async Task<TResponse> PostAsync<TRequest, TResponse>(string endpoint, string? acceptversion, TRequest data)
        {
            var accessToken = await GetAccessTokenAsync();
            var content = new StringContent(JsonConvert.SerializeObject(data), null, "application/json");

            var fullEndpoint = $"{_settings.BaseUrl}{endpoint}";

            var request = new HttpRequestMessage(HttpMethod.Post, fullEndpoint);
            request.Headers.Add("AccessToken", accessToken);
            request.Headers.Add("Accept-Version", acceptversion);
            request.Headers.Add("Tracking-Identifier", Guid.NewGuid().ToString());
            request.Content = content;

            var response = await _httpClient.SendAsync(request);

            // The body is read before the status check, so the error message can include the
            // server's response text.
            var responseJson = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException($"API request failed with status {response.StatusCode}: {responseJson}");
            }

            // An empty or whitespace-only success body returns default(TResponse), for example
            // null for reference types.
            if (string.IsNullOrWhiteSpace(responseJson))
                return default!;

            return JsonConvert.DeserializeObject<TResponse>(responseJson, _deserializeSettings)!;
        }

        /// <summary>
        /// Sends the endpoint exactly as passed, without prefixing BaseUrl, with a camelCase JSON
        /// body in UTF-8. It returns true only on success; any failing status throws instead.
        /// </summary>
        public async Task<bool> DeleteAsync<TRequest>(string endpoint, TRequest data)
        {
            var accessToken = await GetAccessTokenAsync();
            var content = new StringContent(JsonConvert.SerializeObject(data, _jsonSettings), System.Text.Encoding.UTF8, "application/json");

            var request = new HttpRequestMessage(HttpMethod.Delete, endpoint);
            request.Headers.Add("AccessToken", accessToken);
            request.Content = content;

            var response = await _httpClient.SendAsync(request);
            response.EnsureSuccessStatusCode();

            return true;
        }

        /// <summary>
        /// Uploads a file in two PUTs to the same blob URL and returns the blob id, which is
        /// generated locally. The content type is always sent as application/pdf, and fileSize goes
        /// into the header as supplied by the caller.
        /// </summary>
        public async Task<Guid> UploadAttachmentAsync(string fileName, long fileSize, byte[] fileContent)
        {
            var token = await GetAccessTokenAsync();
            var blobId = Guid.NewGuid();

            // Stap 1: Reserveer blob
            var blobUrl = $"{_settings.BaseUrl}/api/blob/{blobId}";
           
            var reserveRequest = new HttpRequestMessage(HttpMethod.Put, blobUrl);
            reserveRequest.Headers.Add("AccessToken", token);
            reserveRequest.Headers.Add("blob-content-filename", fileName);
            reserveRequest.Headers.Add("blob-content-length", fileSize.ToString());
            reserveRequest.Headers.Add("blob-content-type", "application/pdf");

            // The first PUT has no body and announces the filename, length and type. It must
            // succeed before the second PUT sends the bytes with blob-upload-type set to blob.
            var reserveResponse = await _httpClient.SendAsync(reserveRequest);
            var reserveResult = await reserveResponse.Content.ReadAsStringAsync();

            reserveResponse.EnsureSuccessStatusCode();

            // Stap 2: Upload naar gereserveerde URL
            var uploadRequest = new HttpRequestMessage(HttpMethod.Put, blobUrl);
            uploadRequest.Headers.Add("AccessToken", token);
            uploadRequest.Headers.Add("blob-content-filename", fileName);
            uploadRequest.Headers.Add("blob-content-length", fileSize.ToString());
            uploadRequest.Headers.Add("blob-content-type", "application/pdf");
            uploadRequest.Headers.Add("blob-upload-type", "blob");

            var contentBytes = new ByteArrayContent(fileContent);
            contentBytes.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
            uploadRequest.Content = contentBytes;

            var uploadResponse = await _httpClient.SendAsync(uploadRequest);
            var uploadResult = await uploadResponse.Content.ReadAsStringAsync();

            uploadResponse.EnsureSuccessStatusCode();

            return blobId;
        }

        /// <summary>
        /// Shape of the token endpoint's JSON reply. The property names mirror the JSON keys
        /// exactly.
        /// </summary>
        private class AccessTokenResponse
        {
            public string access_token { get; set; }
            public int expires_in { get; set; }
            public string token_type { get; set; }
        }

    }
}
