/*
 * Sends authenticated JSON GET, POST and PUT requests, and a two-step PDF blob upload, to a REST
 * API whose base URL and OAuth tokens are held in a shared AfasSBConfig. Each public method first
 * calls EnsureValidAccessTokenAsync, which refreshes the token through AfasSBOAuthHelper when the
 * config reports it invalid but refreshable, and throws when it cannot be refreshed. The request
 * is then built with the config's current AccessToken as a Bearer header. GetAsync and the blob
 * upload throw on a non-success status, while PostAsync and PutAsync return an AfasSBApiResponse
 * marked "Failed". Every step is appended to a debug text file, with a fallback file in the temp
 * folder.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Holds no token state of its own: the token, its expiry and the refresh data are read from
    /// and written back into the injected config, so a refresh is visible to everyone sharing that
    /// config instance.
    /// </summary>
    public class AfasSBApiClient : IAfasSBApiClient
    {
        /// <summary>
        /// Injected and only used for SendAsync; this class never disposes it.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Read again on every request after the token check, so a token replaced by a refresh is
        /// picked up without rebuilding the client.
        /// </summary>
        private readonly AfasSBConfig _config;

        // Full path to debug log file
        private static readonly string LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "AfasSB_ApiClient_Debug.txt");

        /// <summary>
        /// Both arguments are required; a null for either throws ArgumentNullException before
        /// anything is logged.
        /// </summary>
        public AfasSBApiClient(HttpClient httpClient, AfasSBConfig config)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _config = config ?? throw new ArgumentNullException(nameof(config));
            LogDebug("AfasSBApiClient aangemaakt");
        }

        /// <summary>
        /// Throws on any non-success status after logging the error body. On success the body is
        /// deserialized into T with default Json.NET settings. Accept-Version is passed through
        /// unchanged as a custom header.
        /// </summary>
        public async Task<T> GetAsync<T>(string endpoint, string acceptVersion, Dictionary<string, string> queryParams = null)
        {
            LogDebug($"=== GetAsync START: Endpoint='{endpoint}', Version='{acceptVersion}' ===");

            await EnsureValidAccessTokenAsync();

            // The endpoint is appended exactly as given, with no separator added, so it must
            // supply whatever joins it to the base URL.
            string url = _config.GetFullBaseUrl() + endpoint;
            if (queryParams != null && queryParams.Count > 0)
            {
                // Only values are escaped, while keys are inserted raw. For example, {"filter":"a
                // b"} becomes "?filter=a%20b". A null value makes Uri.EscapeDataString throw
                // ArgumentNullException.
                string queryString = string.Join("&", queryParams.Select(kvp => $"{kvp.Key}={Uri.EscapeDataString(kvp.Value)}"));
                url += "?" + queryString;
            }

            LogDebug($"Request URL: {url}");
            LogDebug($"AccessToken aanwezig: {!string.IsNullOrEmpty(_config.AccessToken)}");

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                // The token is read after EnsureValidAccessTokenAsync, so a freshly refreshed
                // token is the one that gets sent.
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _config.AccessToken);
                request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.Add("Accept-Version", acceptVersion);

                LogDebug($"Versturen HTTP GET request...");
                var response = await _httpClient.SendAsync(request);
                LogDebug($"Response ontvangen: StatusCode={response.StatusCode} ({(int)response.StatusCode})");

                if (!response.IsSuccessStatusCode)
                {
                    // The error body is read before EnsureSuccessStatusCode, because that call
                    // throws HttpRequestException and the server's message would otherwise never
                    // reach the log.
                    var errorContent = await response.Content.ReadAsStringAsync();
                    LogDebug($"ERROR Response: StatusCode={response.StatusCode}, Content={errorContent}");
                    response.EnsureSuccessStatusCode();
                }

                var content = await response.Content.ReadAsStringAsync();
                LogDebug($"SUCCESS: Content length={content?.Length ?? 0} chars");
                var result = JsonConvert.DeserializeObject<T>(content);
                LogDebug("=== GetAsync END: SUCCESS ===");
                return result;
            }
        }

        /// <summary>
        /// Unlike GetAsync, an HTTP error status does not throw. The caller gets a response with
        /// Result "Failed" and one error. For a 400 that error reads "HTTP BadRequest: " followed
        /// by the raw body. Token and network failures still throw.
        /// </summary>
        public async Task<AfasSBApiResponse> PostAsync<TRequest>(string endpoint, string acceptVersion, TRequest data)
        {
            LogDebug($"=== PostAsync START: Endpoint='{endpoint}', Version='{acceptVersion}' ===");

            await EnsureValidAccessTokenAsync();

            string url = _config.GetFullBaseUrl() + endpoint;
            // Default Json.NET serialization is used, so a null data argument is sent as the
            // literal body "null".
            var json = JsonConvert.SerializeObject(data);

            LogDebug($"Request URL: {url}");
            LogDebug($"Request Body length: {json?.Length ?? 0} chars");
            // Logs the full request payload and, further on, the full response body, so whatever
            // the payload contains ends up in the debug file.
            LogDebug($"Request Body JSON:\n{json}");
            LogDebug($"AccessToken aanwezig: {!string.IsNullOrEmpty(_config.AccessToken)}");

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _config.AccessToken);
                request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.Add("Accept-Version", acceptVersion);
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                LogDebug($"Versturen HTTP POST request...");
                var response = await _httpClient.SendAsync(request);
                // The body is read before the status check so that the success path and the
                // failure path can both log it.
                var content = await response.Content.ReadAsStringAsync();

                LogDebug($"Response ontvangen: StatusCode={response.StatusCode} ({(int)response.StatusCode}), Content length={content?.Length ?? 0}");
                LogDebug($"Response Body JSON:\n{content}");

                if (!response.IsSuccessStatusCode)
                {
                    LogDebug($"ERROR Response: {content}");
                    // Built locally rather than parsed from the body, because an error body may
                    // not match the AfasSBApiResponse shape.
                    var errorResponse = new AfasSBApiResponse { Result = "Failed" };
                    errorResponse.Errors = new List<string>
                    {
                        $"HTTP {response.StatusCode}: {content}"
                    };
                    LogDebug("=== PostAsync END: FAILED ===");
                    return errorResponse;
                }

                var result = JsonConvert.DeserializeObject<AfasSBApiResponse>(content);
                LogDebug($"=== PostAsync END: SUCCESS ===");
                return result;
            }
        }

        /// <summary>
        /// Same flow as PostAsync but with the PUT verb, including returning a "Failed" response
        /// instead of throwing on an HTTP error status.
        /// </summary>
        public async Task<AfasSBApiResponse> PutAsync<TRequest>(string endpoint, string acceptVersion, TRequest data)
        {
            LogDebug($"=== PutAsync START: Endpoint='{endpoint}', Version='{acceptVersion}' ===");

            await EnsureValidAccessTokenAsync();

            string url = _config.GetFullBaseUrl() + endpoint;
            var json = JsonConvert.SerializeObject(data);

            LogDebug($"Request URL: {url}");
            LogDebug($"Request Body length: {json?.Length ?? 0} chars");
            LogDebug($"Request Body JSON:\n{json}");
            LogDebug($"AccessToken aanwezig: {!string.IsNullOrEmpty(_config.AccessToken)}");

            using (var request = new HttpRequestMessage(HttpMethod.Put, url))
            {
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _config.AccessToken);
                request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.Add("Accept-Version", acceptVersion);
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                LogDebug($"Versturen HTTP PUT request...");
                var response = await _httpClient.SendAsync(request);
                var content = await response.Content.ReadAsStringAsync();

                LogDebug($"Response ontvangen: StatusCode={response.StatusCode} ({(int)response.StatusCode}), Content length={content?.Length ?? 0}");
                LogDebug($"Response Body JSON:\n{content}");

                if (!response.IsSuccessStatusCode)
                {
                    LogDebug($"ERROR Response: {content}");
                    var errorResponse = new AfasSBApiResponse { Result = "Failed" };
                    errorResponse.Errors = new List<string>
                    {
                        $"HTTP {response.StatusCode}: {content}"
                    };
                    LogDebug("=== PutAsync END: FAILED ===");
                    return errorResponse;
                }

                var result = JsonConvert.DeserializeObject<AfasSBApiResponse>(content);
                LogDebug("=== PutAsync END: SUCCESS ===");
                return result;
            }
        }

        /// <summary>
        /// Uploads through two PUTs to the same URL: one that reserves space and one that sends the
        /// content. Returns the blob id generated here on the client. The fileSize argument is only
        /// logged; the length declared to the server is the multipart length. The content type is
        /// always declared as PDF.
        /// </summary>
        public async Task<Guid> UploadBlobAsync(string fileName, long fileSize, byte[] content)
        {
            LogDebug($"=== UploadBlobAsync START: FileName='{fileName}', OriginalSize={fileSize} ===");

            // Ensure we have a valid access token
            await EnsureValidAccessTokenAsync();

            // Generate Blob ID first so we can build the reserve URL
            var blobId = Guid.NewGuid();
            // Since the id comes from Guid.NewGuid, each call targets a new blob URL, and a retry
            // after a failure reserves a new blob.
            string url = $"{_config.GetFullBaseUrl()}/api/blob/{blobId}";

            LogDebug($"BlobId: {blobId}");
            LogDebug($"URL: {url}");

            // Prepare multipart form content with the PDF content
            var multipartContent = new MultipartFormDataContent();

            // The PDF content is added as the "file" part of the multipart form
            var byteArrayContent = new ByteArrayContent(content);
            byteArrayContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/pdf");
            multipartContent.Add(byteArrayContent, "file", fileName);

            // Get actual HTTP content length (includes multipart boundary markers)
            long actualContentLength = multipartContent.Headers.ContentLength ?? 0;
            LogDebug($"Original file size: {fileSize}");
            LogDebug($"Actual HTTP content length (with multipart overhead): {actualContentLength}");

            // Step 1: PUT to reserve the blob space
            LogDebug("Step 1: Reserve blob space...");
            // The reservation request carries no body. It sends only the filename, declared length
            // and type in the custom blob-content headers.
            HttpRequestMessage reserveRequest = new HttpRequestMessage(HttpMethod.Put, url);
            HttpResponseMessage reserveResponse;
            try
            {
                reserveRequest.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _config.AccessToken);
                reserveRequest.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                reserveRequest.Headers.Add("blob-content-filename", fileName);
                reserveRequest.Headers.Add("blob-content-length", actualContentLength.ToString());
                reserveRequest.Headers.Add("blob-content-type", "application/pdf");

                reserveResponse = await _httpClient.SendAsync(reserveRequest);
                LogDebug($"Reserve response: StatusCode={reserveResponse.StatusCode}");

                if (!reserveResponse.IsSuccessStatusCode)
                {
                    var errorContent = await reserveResponse.Content.ReadAsStringAsync();
                    LogDebug($"Reserve FAILED: {errorContent}");
                    // This throws HttpRequestException, so a failed reservation stops the method
                    // before the upload; the finally block still disposes the request.
                    reserveResponse.EnsureSuccessStatusCode();
                }
                LogDebug("Reserve SUCCESS");
            }
            finally
            {
                reserveRequest?.Dispose();
            }

            // Step 2: PUT to upload the content
            LogDebug("Step 2: Upload content...");
            // The same variable is reused for the second request. It carries the same blob headers
            // plus blob-upload-type and the multipart body.
            reserveRequest = new HttpRequestMessage(HttpMethod.Put, url);
            try
            {
                reserveRequest.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _config.AccessToken);
                reserveRequest.Headers.Add("blob-content-filename", fileName);
                reserveRequest.Headers.Add("blob-content-length", actualContentLength.ToString());
                reserveRequest.Headers.Add("blob-content-type", "application/pdf");
                reserveRequest.Headers.Add("blob-upload-type", "blob");
                // Disposing the request in the finally block also disposes this multipart content,
                // so it cannot be resent after this step.
                reserveRequest.Content = multipartContent;

                reserveResponse = await _httpClient.SendAsync(reserveRequest);
                LogDebug($"Upload response: StatusCode={reserveResponse.StatusCode}");

                if (!reserveResponse.IsSuccessStatusCode)
                {
                    var errorContent = await reserveResponse.Content.ReadAsStringAsync();
                    LogDebug($"Upload FAILED: {errorContent}");
                    reserveResponse.EnsureSuccessStatusCode();
                }
                LogDebug("Upload SUCCESS");
            }
            finally
            {
                reserveRequest?.Dispose();
            }

            LogDebug($"=== UploadBlobAsync END: BlobId={blobId} ===");
            return blobId;
        }

        /// <summary>
        /// Called at the start of each public method. It returns normally only when the token is
        /// valid or a refresh completed without throwing; otherwise the request is never sent.
        /// </summary>
        private async Task EnsureValidAccessTokenAsync()
        {
            LogDebug("=== EnsureValidAccessTokenAsync START ===");
            // Logs only whether a token exists, never its value, along with the expiry and the
            // current UTC time for comparison.
            LogDebug($"Token status: " +
                $"HasAccessToken={!string.IsNullOrEmpty(_config.AccessToken)}, " +
                $"ExpiresAt={_config.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss") ?? "null"}, " +
                $"CurrentTime={DateTime.UtcNow:yyyy-MM-dd HH:mm:ss} UTC, " +
                $"IsTokenValid={_config.IsAccessTokenValid()}, " +
                $"CanRefresh={_config.CanRefresh()}");

            if (!_config.IsAccessTokenValid())
            {
                LogDebug("Token is NIET geldig");
                if (_config.CanRefresh())
                {
                    LogDebug("Token kan worden gerefreshed, aanroepen AfasSBOAuthHelper.RefreshAccessTokenAsync()...");
                    try
                    {
                        // The helper updates the shared config in place, which is why the new
                        // token and expiry are read back from _config afterwards.
                        await AfasSBOAuthHelper.RefreshAccessTokenAsync(_config);
                        LogDebug($"Token refresh SUCCESS: NewAccessToken aanwezig={!string.IsNullOrEmpty(_config.AccessToken)}, " +
                            $"NewExpiresAt={_config.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss") ?? "null"}, " +
                            $"ExpiresIn={_config.ExpiresIn}s");
                    }
                    catch (Exception ex)
                    {
                        LogDebug($"Token refresh FAILED: {ex.Message}", ex);
                        // Rethrown unchanged after logging, so callers see the helper's original
                        // exception.
                        throw;
                    }
                }
                else
                {
                    LogDebug("Token kan NIET worden gerefreshed - geen refresh token beschikbaar");
                    // Raised when the token is invalid and the config cannot refresh it, meaning
                    // authorization has to be done again outside this client.
                    throw new InvalidOperationException("Access token is verlopen en kan niet worden vernieuwd. Opnieuw autoriseren is vereist.");
                }
            }
            else
            {
                LogDebug("Token is geldig, geen refresh nodig");
            }
            LogDebug("=== EnsureValidAccessTokenAsync END ===");
        }

        /// <summary>
        /// Swallows every exception so that logging can never break an API call. Timestamps use
        /// local time, while the token check logs UTC.
        /// </summary>
        private static void LogDebug(string message, Exception ex = null)
        {
            try
            {
                var logMessage = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";
                if (ex != null)
                {
                    logMessage += $"    Exception Type: {ex.GetType().FullName}{Environment.NewLine}";
                    logMessage += $"    Exception Message: {ex.Message}{Environment.NewLine}";
                    logMessage += $"    Stack Trace: {ex.StackTrace}{Environment.NewLine}";
                    if (ex.InnerException != null)
                    {
                        logMessage += $"    Inner Exception: {ex.InnerException.Message}{Environment.NewLine}";
                        logMessage += $"    Inner Stack Trace: {ex.InnerException.StackTrace}{Environment.NewLine}";
                    }
                }

                var logDir = Path.GetDirectoryName(LogFilePath);
                // Creates the App_Data folder under the application base directory on first use if
                // it does not exist.
                if (!string.IsNullOrEmpty(logDir) && !Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                File.AppendAllText(LogFilePath, logMessage);
            }
            catch (Exception fileEx)
            {
                // Try fallback location
                try
                {
                    // Used only when the primary write fails. It records that failure's message
                    // and then the original line; any exception details passed in are left out of
                    // this fallback entry.
                    var fallbackPath = Path.Combine(Path.GetTempPath(), "AfasSB_ApiClient_Debug.txt");
                    var fallbackMessage = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] LOGGING ERROR (using fallback): {fileEx.Message}{Environment.NewLine}" +
                        $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";
                    File.AppendAllText(fallbackPath, fallbackMessage);
                }
                catch
                {
                    // If all logging fails, there's nothing more we can do
                }
            }
        }
    }
}
