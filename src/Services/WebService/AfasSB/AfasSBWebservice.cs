/*
 * Connects the accountancy booking flow to the AFAS SB web API. It handles the OAuth2 code
 * exchange, exposes the tokens kept on the shared AfasSBConfig, checks that the configured
 * administration exists remotely, and posts sales or purchase journal entries. A booking runs
 * through DoBookingService in a fixed order: resolve or create the relation, replace each rule's
 * ledger code with a remote ledger ID, upload an optional attachment, then post the journal entry
 * that matches BookingType. Relation and ledger lookups are cached per instance in dictionaries
 * keyed by code, so repeated bookings on one instance skip repeat calls. Each step writes a line
 * to a debug text file through LogDebug.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// One object implements the booking, OAuth, OAuth2 and relation interfaces. Every collaborator
    /// created in the constructor receives the same _settings instance, so token fields written
    /// during the code exchange live on the object the other services were given.
    /// </summary>
    internal class AfasSBWebservice : BookingService, IWebService, IHasBookDate, IHasSendAttachment, IOAuth2Service, IOAuthService, IRelationService
    {
        /// <summary>
        /// Holds both the connection data and the current tokens; the token methods below read and
        /// clear its fields directly instead of keeping their own copies.
        /// </summary>
        private readonly AfasSBConfig _settings;
        private readonly IAfasSBApiClient _apiClient;
        private readonly IAfasSBConvertService _convertService;
        private readonly IAfasSBLookupService _lookupService;
        private readonly IAfasSBRelationService _relationService;

        /// <summary>
        /// Assigned only through SetBookDate; stays null until a date is given.
        /// </summary>
        private DateTime? BookDate;

        /// <summary>
        /// Both events fire together, one after the other, after a successful exchange in
        /// GetFirstTokenRequest. The arguments are EventArgs.Empty, so handlers must read the new
        /// tokens from this object, for example through GetRefreshTokens.
        /// </summary>
        public event EventHandler OauthRefreshToken;
        public event EventHandler Oauth2RefreshToken;

        // Debug logging
        private static readonly string LogFilePath = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "App_Data",
            "AfasSB_WebService_Debug.txt");

        /// <summary>
        /// Voegt debug informatie toe aan het logbestand
        /// </summary>
        private static void LogDebug(string message, Exception ex = null)
        {
            // Every failure is caught so that logging cannot interrupt the calling step: a failed
            // primary write falls back to a temp file, and a failing fallback is swallowed with no
            // trace.
            try
            {
                // Timestamps use local machine time to the millisecond, unlike the UTC CurrentTime
                // that ValidateConfigSettings logs.
                var logEntry = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";

                if (ex != null)
                {
                    logEntry += $"    Exception Type: {ex.GetType().FullName}{Environment.NewLine}";
                    logEntry += $"    Exception Message: {ex.Message}{Environment.NewLine}";
                    logEntry += $"    Stack Trace: {ex.StackTrace}{Environment.NewLine}";

                    // Only one level of inner exception is written; causes nested deeper than that
                    // are not recorded.
                    if (ex.InnerException != null)
                    {
                        logEntry += $"    Inner Exception: {ex.InnerException.Message}{Environment.NewLine}";
                        logEntry += $"    Inner Stack Trace: {ex.InnerException.StackTrace}{Environment.NewLine}";
                    }
                }

                // App_Data may not exist under the base directory on first use, so it is created
                // before the append.
                var directory = Path.GetDirectoryName(LogFilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // AppendAllText opens, writes and closes the file on each call, so earlier entries
                // are kept and each entry is a separate file operation.
                File.AppendAllText(LogFilePath, logEntry);
            }
            catch (Exception logException)
            {
                try
                {
                    // The fallback entry records why the primary write failed and then the
                    // original message, without the exception details that the primary entry would
                    // have carried.
                    var fallbackPath = Path.Combine(Path.GetTempPath(), "AfasSB_WebService_Debug.txt");
                    var fallbackEntry = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] LOGGING ERROR (using fallback): {logException.Message}{Environment.NewLine}";
                    fallbackEntry += $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";
                    File.AppendAllText(fallbackPath, fallbackEntry);
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the collaborators in dependency order: the convert service and the API client
        /// must exist first, because the lookup and relation services take them as constructor
        /// arguments. Each instance creates its own HttpClient. A null config throws after only the
        /// start marker has been logged.
        /// </summary>
        public AfasSBWebservice(AfasSBConfig config)
        {
            LogDebug("=== CONSTRUCTOR START ===");

            _settings = config ?? throw new ArgumentNullException(nameof(config));
            // Token values are never logged, only whether they are present; ClientId and the
            // administration GUID are written in full.
            LogDebug($"Config: ClientId='{_settings.ClientId}', AdminGuid='{_settings.AdministrationGuid}', BaseUrl='{_settings.GetFullBaseUrl()}', " +
                     $"HasAccessToken={!string.IsNullOrEmpty(_settings.AccessToken)}, " +
                     $"HasRefreshToken={!string.IsNullOrEmpty(_settings.RefreshToken)}, " +
                     $"TokenExpiry={_settings.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss") ?? "null"}, " +
                     $"IsTokenValid={_settings.IsAccessTokenValid()}, " +
                     $"CanRefresh={_settings.CanRefresh()}");

            _convertService = new AfasSBConvertService();
            _apiClient = new AfasSBApiClient(new System.Net.Http.HttpClient(), _settings);
            _lookupService = new AfasSBLookupService(_apiClient, _settings);
            _relationService = new AfasSBRelationService(_apiClient, _convertService, _settings);

            // Name and Validation are inherited from BookingService; they are set only after all
            // collaborators exist.
            Name = SoftwareService.AfasSB_WebService;
            Validation.EnableBtwCode();

            LogDebug("=== CONSTRUCTOR END ===");
        }

        /// <summary>
        /// The HttpRequest argument is not read; all setup happens in the config-only constructor.
        /// </summary>
        public AfasSBWebservice(AfasSBConfig config, HttpRequest request) : this(config)
        {
        }

        public string GetAuthorisationUrl()
        {
            LogDebug("GetAuthorisationUrl aangeroepen");
            // The helper's out value is discarded, so only the URL leaves this method.
            var url = AfasSBOAuthHelper.GetAuthorizationUrl(_settings, out _);
            LogDebug($"Authorization URL gegenereerd: {url}");
            return url;
        }

        /// <summary>
        /// Runs the full code exchange with a null state and returns only the refresh token. On
        /// failure the error list from GetFirstTokenRequest is passed back as is.
        /// </summary>
        public async Task<CalvadorResult<string>> GetRefreshToken(string code)
        {
            LogDebug($"GetRefreshToken aangeroepen: HasCode={!string.IsNullOrEmpty(code)}");

            var result = await GetFirstTokenRequest(code, null);
            if (result.Valid == false)
            {
                LogDebug($"GetRefreshToken FAILED: {string.Join(", ", result.Errors)}");
                return new CalvadorResult<string> { Valid = false, Errors = result.Errors };
            }

            LogDebug("GetRefreshToken SUCCESS: RefreshToken ontvangen");
            return new CalvadorResult<string> { Valid = true, Result = result.Result.RefreshToken };
        }

        /// <summary>
        /// Reads the refresh token currently held in _settings with no remote call; the result is
        /// whatever is stored there, null included.
        /// </summary>
        public string GetRefreshToken()
        {
            var hasToken = !string.IsNullOrEmpty(_settings.RefreshToken);
            LogDebug($"GetRefreshToken() aangeroepen: HasToken={hasToken}");
            return _settings.RefreshToken;
        }

        /// <summary>
        /// Clears the tokens only in the local _settings; nothing is sent to AFAS SB and nothing is
        /// awaited, so the returned task is already complete.
        /// </summary>
        public async Task<Result> RevokeToken()
        {
            LogDebug("RevokeToken aangeroepen");

            var response = new Result { Valid = true };
            try
            {
                _settings.AccessToken = null;
                _settings.RefreshToken = null;
                _settings.ExpiresAt = null;
                _settings.ExpiresIn = 0;

                LogDebug("RevokeToken SUCCESS: Tokens verwijderd");
            }
            catch (Exception ex)
            {
                response.Valid = false;
                response.Errors.Add($"Token revoke failed: {ex.Message}");
                LogDebug($"RevokeToken FAILED: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// Delegates the exchange to AfasSBOAuthHelper and then builds the returned token from the
        /// fields of _settings, not from a value returned by the helper, so the result reflects the
        /// shared config after the call.
        /// </summary>
        public async Task<CalvadorResult<OAuth2Token>> GetFirstTokenRequest(string code, string state)
        {
            LogDebug($"GetFirstTokenRequest aangeroepen: HasCode={!string.IsNullOrEmpty(code)}, State='{state}'");

            var result = new CalvadorResult<OAuth2Token> { Valid = true };

            try
            {
                LogDebug("Aanroepen AfaaSBOAuthHelper.ExchangeCodeForTokenAsync...");
                await AfasSBOAuthHelper.ExchangeCodeForTokenAsync(_settings, code, state);

                LogDebug($"Token exchange SUCCESS: " +
                        $"AccessToken ontvangen={!string.IsNullOrEmpty(_settings.AccessToken)}, " +
                        $"RefreshToken ontvangen={!string.IsNullOrEmpty(_settings.RefreshToken)}, " +
                        $"ExpiresIn={_settings.ExpiresIn}s, " +
                        $"ExpiresAt={_settings.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss")}");

                result.Result = new OAuth2Token
                {
                    AccessToken = _settings.AccessToken,
                    RefreshToken = _settings.RefreshToken,
                    ExpiresAt = _settings.ExpiresAt,
                    ExpiresIn = _settings.ExpiresIn
                };

                // The events fire after the result is filled. A handler that throws lands in the
                // catch below and marks the result invalid, even though the exchange itself
                // returned.
                OauthRefreshToken?.Invoke(this, EventArgs.Empty);
                Oauth2RefreshToken?.Invoke(this, EventArgs.Empty);

                LogDebug("Events OauthRefreshToken en Oauth2RefreshToken aangeroepen");
            }
            catch (Exception ex)
            {
                result.Valid = false;
                result.Errors.Add($"OAuth token exchange failed: {ex.Message}");
                LogDebug($"GetFirstTokenRequest EXCEPTION: {ex.Message}", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns a snapshot of the token fields in _settings at call time; no remote call or
        /// refresh happens here.
        /// </summary>
        public OAuth2Token GetRefreshTokens()
        {
            LogDebug($"GetRefreshTokens aangeroepen: " +
                    $"HasAccessToken={!string.IsNullOrEmpty(_settings.AccessToken)}, " +
                    $"HasRefreshToken={!string.IsNullOrEmpty(_settings.RefreshToken)}, " +
                    $"ExpiresAt={_settings.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss") ?? "null"}");

            return new OAuth2Token
            {
                AccessToken = _settings.AccessToken,
                RefreshToken = _settings.RefreshToken,
                ExpiresAt = _settings.ExpiresAt,
                ExpiresIn = _settings.ExpiresIn
            };
        }

        /// <summary>
        /// Validation runs in two stages. Local field checks through IsValid come first and return
        /// early on failure; only if they pass is a live call made that lists the administrations
        /// to confirm that AdministrationGuid exists.
        /// </summary>
        public override async Task<Result> ValidateConfigSettings()
        {
            LogDebug("=== ValidateConfigSettings START ===");

            var response = new Result { Valid = true };

            LogDebug($"Config validatie: " +
                    $"ClientId='{_settings.ClientId}', " +
                    $"AdminGuid='{_settings.AdministrationGuid}', " +
                    $"BaseUrl='{_settings.GetFullBaseUrl()}', " +
                    $"HasAccessToken={!string.IsNullOrEmpty(_settings.AccessToken)}, " +
                    $"HasRefreshToken={!string.IsNullOrEmpty(_settings.RefreshToken)}, " +
                    $"ExpiresAt={_settings.ExpiresAt?.ToString("yyyy-MM-dd HH:mm:ss") ?? "null"}, " +
                    $"CurrentTime={DateTime.UtcNow:yyyy-MM-dd HH:mm:ss} UTC, " +
                    $"IsTokenValid={_settings.IsAccessTokenValid()}, " +
                    $"CanRefresh={_settings.CanRefresh()}");

            List<string> validationErrors;
            if (!_settings.IsValid(out validationErrors))
            {
                response.Valid = false;
                response.Errors.AddRange(validationErrors);
                LogDebug($"Config INVALID: {string.Join(", ", validationErrors)}");
                return response;
            }

            LogDebug("Config is geldig, ophalen administraties...");

            try
            {
                LogDebug("Aanroepen _lookupService.GetAdministrationsAsync()...");
                var administrations = await _lookupService.GetAdministrationsAsync();
                // Count() walks the sequence. When the service returns null, the log shows Count=0
                // instead of throwing.
                LogDebug($"Administraties ontvangen: Count={administrations?.Count() ?? 0}");

                if (administrations != null)
                {
                    foreach (var admin in administrations)
                    {
                        LogDebug($"  - Admin: Id='{admin.Id}', Naam='{admin.Description}'");
                    }
                }

                // A null list and a list with no matching Id both lead to the same not-found error
                // below.
                var administration = administrations?.FirstOrDefault(a => a.Id == _settings.AdministrationGuid);

                if (administration == null)
                {
                    response.Valid = false;
                    response.Errors.Add($"Kan administratie met ID '{_settings.AdministrationGuid}' niet vinden in AFAS SB.");
                    LogDebug($"Administratie met ID '{_settings.AdministrationGuid}' NIET gevonden");
                }
                else
                {
                    LogDebug($"Administratie gevonden: Id='{administration.Id}', Naam='{administration.Description}'");
                }
            }
            catch (Exception ex)
            {
                // Network or API failures during the lookup become one validation error instead of
                // propagating to the caller.
                response.Valid = false;
                response.Errors.Add($"Fout bij valideren AFAS SB configuratie: {ex.Message}");
                LogDebug($"ValidateConfigSettings EXCEPTION: {ex.Message}", ex);
            }

            LogDebug($"=== ValidateConfigSettings END: Valid={response.Valid} ===");
            return response;
        }

        /// <summary>
        /// Stores the date in BookDate on this instance; passing null clears it.
        /// </summary>
        public void SetBookDate(DateTime? bookDate)
        {
            LogDebug($"SetBookDate aangeroepen: {bookDate?.ToString("yyyy-MM-dd") ?? "null"}");
            BookDate = bookDate;
        }

        /// <summary>
        /// Each relation is handled on its own: a failure adds an error and the loop moves on, so
        /// Valid ends false if any relation failed while the others are still created. This path
        /// calls the relation service directly and does not read or fill CheckedRelations.
        /// </summary>
        public async Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            LogDebug($"=== CreateRelationFile START: {relations?.Count ?? 0} relaties ===");

            var response = new FileResult { Valid = true };

            foreach (var relation in relations)
            {
                try
                {
                    LogDebug($"Verwerken relatie: Code='{relation.Code}', Naam='{relation.Name}'");

                    var relationId = await _relationService.GetOrCreateRelationAsync(relation);
                    // An empty ID counts as a failure, the same as an exception, but is reported
                    // with the relation code as well as the name.
                    if (string.IsNullOrEmpty(relationId))
                    {
                        response.Valid = false;
                        response.Errors.Add($"Er is iets misgegaan bij vinden of aanmaken van relatie: {relation.Name} met code {relation.Code}");
                        LogDebug($"FAILED: Relatie kon niet worden gevonden/aangemaakt");
                        continue;
                    }

                    LogDebug($"SUCCESS: Relatie ID='{relationId}'");
                }
                catch (Exception ex)
                {
                    response.Valid = false;
                    response.Errors.Add($"Er is iets misgegaan bij vinden of aanmaken van relatie '{relation.Name}': {ex.Message}");
                    LogDebug($"EXCEPTION bij relatie '{relation.Name}': {ex.Message}", ex);
                }
            }

            LogDebug($"=== CreateRelationFile END: Valid={response.Valid} ===");
            return response;
        }

        /// <summary>
        /// The steps run in order and each failure returns early. A journal entry is therefore
        /// posted only after the relation and every ledger have resolved. BookingType comes from
        /// the base class.
        /// </summary>
        protected override async Task<Result> DoBookingService(Booking booking)
        {
            LogDebug($"=== DoBookingService START: Type={BookingType}, Invoice='{booking.InvoiceNumber}' ===");

            var bookingResult = new Result { Valid = true };

            try
            {
                // A null Relation throws here, and the outer catch reports it as an unexpected
                // error.
                LogDebug($"Relatie: Code='{booking.Relation.Code}', Naam='{booking.Relation.Name}'");

                var relationId = await GetOrCreateRelationAsync(booking.Relation);
                if (string.IsNullOrEmpty(relationId))
                {
                    bookingResult.Valid = false;
                    bookingResult.Errors.Add($"Relatie '{booking.Relation.Name}' kon niet worden gevonden of aangemaakt");
                    LogDebug($"FAILED: Relatie niet gevonden/aangemaakt");
                    return bookingResult;
                }

                LogDebug($"Relatie gevonden/aangemaakt: ID='{relationId}'");

                LogDebug($"Converteren grootboekrekeningen ({booking.BookingRules.Count} regels)...");
                // Rewrites rule.Ledger in place, from code to remote ID. The returned string is
                // empty on success and holds the first error otherwise.
                var ledgerConversionError = await ConvertLedgerCodesToIds(booking.BookingRules);
                if (!string.IsNullOrEmpty(ledgerConversionError))
                {
                    bookingResult.Valid = false;
                    bookingResult.Errors.Add(ledgerConversionError);
                    LogDebug($"FAILED: {ledgerConversionError}");
                    return bookingResult;
                }

                string attachmentId = null;
                // A null or zero-length attachment is skipped. UploadAttachment returns null when
                // the upload fails, so the booking then goes on without an attachment instead of
                // stopping.
                if (booking.Attachment != null && booking.Attachment.Length > 0)
                {
                    LogDebug($"Uploaden bijlage: Size={booking.Attachment.Length} bytes");
                    attachmentId = await UploadAttachment(booking);
                    LogDebug($"Bijlage geupload: ID='{attachmentId}'");
                }

                // bookingResult is replaced by the entry method's result, which discards the
                // Valid=true placeholder set above.
                switch (BookingType)
                {
                    case BookingType.Sales:
                        LogDebug($"Aanmaken verkoop journaalpost...");
                        bookingResult = await CreateSalesJournalEntry(booking, relationId, attachmentId);
                        break;
                    case BookingType.Purchase:
                        LogDebug($"Aanmaken inkoop journaalpost...");
                        bookingResult = await CreatePurchaseJournalEntry(booking, relationId, attachmentId);
                        break;
                    default:
                        bookingResult.Valid = false;
                        bookingResult.Errors.Add($"Onbekend boekingstype: {BookingType}");
                        LogDebug($"FAILED: Onbekend boekingstype {BookingType}");
                        break;
                }
            }
            catch (Exception ex)
            {
                bookingResult.Valid = false;
                bookingResult.Errors.Add($"Onverwachte fout bij verwerken boeking: {ex.Message}");
                // Only the immediate inner exception message is added to the errors; the full
                // chain goes to the log.
                if (ex.InnerException != null)
                {
                    bookingResult.Errors.Add($"Inner exception: {ex.InnerException.Message}");
                }
                LogDebug($"DoBookingService EXCEPTION: {ex.Message}", ex);
            }

            LogDebug($"=== DoBookingService END: Valid={bookingResult.Valid} ===");
            return bookingResult;
        }

        /// <summary>
        /// Converts the booking into the sales request. It then overrides RelationId with the
        /// resolved ID and links the uploaded blob, if there is one, before posting.
        /// </summary>
        private async Task<Result> CreateSalesJournalEntry(Booking booking, string relationId, string attachmentId)
        {
            LogDebug($"CreateSalesJournalEntry: RelationId='{relationId}', AttachmentId='{attachmentId}'");

            var result = new Result { Valid = true };

            try
            {
                var request = _convertService.ConvertToSalesJournalEntry(_settings.AdministrationGuid, booking);
                request.RelationId = relationId;

                if (!string.IsNullOrEmpty(attachmentId))
                {
                    request.Attachments.Add(new AfasSBAttachment { AttachmentId = attachmentId });
                }

                LogDebug($"POST /api/salesjournalentry (version 3.0)");
                // Posted with accept version 3.0. Success needs all three checks below: a
                // successful response, non-null Data, and a SalesJournalEntryId key.
                var response = await _apiClient.PostAsync<AfasSBSalesJournalEntryRequest>(
                    $"/api/salesjournalentry",
                    acceptVersion: "3.0",
                    request);

                if (response.IsSuccess && response.Data != null && response.Data.ContainsKey("SalesJournalEntryId"))
                {
                    var journalId = response.Data["SalesJournalEntryId"]?.ToString();
                    // The success message with the new ID goes into Errors while Valid stays true,
                    // so callers find it in the error list.
                    result.Errors.Add($"Verkoop journaalpost succesvol aangemaakt met ID: {journalId}");
                    LogDebug($"SUCCESS: SalesJournalEntryId='{journalId}'");
                }
                else
                {
                    result.Valid = false;
                    result.Errors.Add("Het aanmaken van een verkoop journaalpost is niet gelukt");
                    // Remote error messages are appended after the generic line, so the generic
                    // line always comes first.
                    if (response.Errors != null && response.Errors.Any())
                    {
                        result.Errors.AddRange(response.Errors);
                    }
                    LogDebug($"FAILED: Response.IsSuccess={response.IsSuccess}, Errors={string.Join(", ", response.Errors ?? new List<string>())}");
                }
            }
            catch (Exception ex)
            {
                result.Valid = false;
                result.Errors.Add($"Er is een fout opgetreden bij het aanmaken van een verkoop journaalpost: {ex.Message}");
                LogDebug($"CreateSalesJournalEntry EXCEPTION: {ex.Message}", ex);
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as CreateSalesJournalEntry. Only the converter, the endpoint and
        /// the PurchaseJournalEntryId key in the response differ.
        /// </summary>
        private async Task<Result> CreatePurchaseJournalEntry(Booking booking, string relationId, string attachmentId)
        {
            LogDebug($"CreatePurchaseJournalEntry: RelationId='{relationId}', AttachmentId='{attachmentId}'");

            var result = new Result { Valid = true };

            try
            {
                var request = _convertService.ConvertToPurchaseJournalEntry(_settings.AdministrationGuid, booking);
                request.RelationId = relationId;

                if (!string.IsNullOrEmpty(attachmentId))
                {
                    request.Attachments.Add(new AfasSBAttachment { AttachmentId = attachmentId });
                }

                LogDebug($"POST /api/purchasejournalentry (version 3.0)");
                var response = await _apiClient.PostAsync<AfasSBPurchaseJournalEntryRequest>(
                    $"/api/purchasejournalentry",
                    acceptVersion: "3.0",
                    request);

                if (response.IsSuccess && response.Data != null && response.Data.ContainsKey("PurchaseJournalEntryId"))
                {
                    var journalId = response.Data["PurchaseJournalEntryId"]?.ToString();
                    // As in the sales path, the success text with the ID is placed in Errors while
                    // Valid stays true.
                    result.Errors.Add($"Inkoop journaalpost succesvol aangemaakt met ID: {journalId}");
                    LogDebug($"SUCCESS: PurchaseJournalEntryId='{journalId}'");
                }
                else
                {
                    result.Valid = false;
                    result.Errors.Add("Het aanmaken van een inkoop journaalpost is niet gelukt");
                    if (response.Errors != null && response.Errors.Any())
                    {
                        result.Errors.AddRange(response.Errors);
                    }
                    LogDebug($"FAILED: Response.IsSuccess={response.IsSuccess}, Errors={string.Join(", ", response.Errors ?? new List<string>())}");
                }
            }
            catch (Exception ex)
            {
                result.Valid = false;
                result.Errors.Add($"Er is een fout opgetreden bij het aanmaken van een inkoop journaalpost: {ex.Message}");
                LogDebug($"CreatePurchaseJournalEntry EXCEPTION: {ex.Message}", ex);
            }

            return result;
        }
        #region Helper Methods

        /// <summary>
        /// Maps a relation code to the AFAS SB relation ID for the life of this instance. Relations
        /// with an empty code are never cached, so they are looked up again on every booking.
        /// </summary>
        private readonly Dictionary<string, string> CheckedRelations = new Dictionary<string, string>();

        /// <summary>
        /// Example: two bookings for code "C1" call the relation service once, and the second gets
        /// the cached ID. An empty result is not cached, so the next booking with that code tries
        /// again.
        /// </summary>
        private async Task<string> GetOrCreateRelationAsync(Relation relation)
        {
            LogDebug($"GetOrCreateRelationAsync: Code='{relation.Code}', Naam='{relation.Name}'");

            if (!string.IsNullOrEmpty(relation.Code) && CheckedRelations.ContainsKey(relation.Code))
            {
                LogDebug($"Relatie uit cache: ID='{CheckedRelations[relation.Code]}'");
                return CheckedRelations[relation.Code];
            }

            var relationId = await _relationService.GetOrCreateRelationAsync(relation);

            if (!string.IsNullOrEmpty(relationId) && !string.IsNullOrEmpty(relation.Code))
            {
                CheckedRelations[relation.Code] = relationId;
                LogDebug($"Relatie toegevoegd aan cache: Code='{relation.Code}', ID='{relationId}'");
            }

            return relationId;
        }

        /// <summary>
        /// Maps a ledger code to its remote ledger ID. Only ConvertLedgerCodesToIds fills it, and
        /// entries last for the life of the instance.
        /// </summary>
        private readonly Dictionary<string, string> CheckedLedgerAccounts = new Dictionary<string, string>();

        /// <summary>
        /// Replaces each non-empty rule.Ledger with its remote ID, checking the cache first. It
        /// stops at the first unknown ledger or lookup exception and returns that message; rules
        /// before that point are already rewritten, and rules after it keep their codes. Empty
        /// ledgers are left untouched and produce no error.
        /// </summary>
        private async Task<string> ConvertLedgerCodesToIds(List<BookingRule> bookingRules)
        {
            LogDebug($"ConvertLedgerCodesToIds: {bookingRules.Count} regels");

            string errorText = string.Empty;

            foreach (var rule in bookingRules)
            {
                if (!string.IsNullOrEmpty(rule.Ledger))
                {
                    if (CheckedLedgerAccounts.ContainsKey(rule.Ledger))
                    {
                        LogDebug($"Grootboek uit cache: Code='{rule.Ledger}' -> ID='{CheckedLedgerAccounts[rule.Ledger]}'");
                        // Example: a rule with ledger "X" and a cache entry "X" -> "Y" becomes "Y"
                        // with no remote call.
                        rule.Ledger = CheckedLedgerAccounts[rule.Ledger];
                    }
                    else
                    {
                        try
                        {
                            LogDebug($"Opzoeken grootboek: Code='{rule.Ledger}'");
                            var id = await _lookupService.GetLedgerAccountIdAsync(rule.Ledger);
                            if (!string.IsNullOrEmpty(id))
                            {
                                // The cache is keyed by the code, so it is written before
                                // rule.Ledger is overwritten with the ID.
                                CheckedLedgerAccounts[rule.Ledger] = id;
                                LogDebug($"Grootboek gevonden en gecached: Code='{rule.Ledger}' -> ID='{id}'");
                                rule.Ledger = id;
                            }
                            else
                            {
                                LogDebug($"WAARSCHUWING: Grootboek niet gevonden: Code='{rule.Ledger}'");
                                // rule.Ledger still holds the code here, so the message names the
                                // code that could not be found.
                                errorText = $"Grootboek '{rule.Ledger}' niet gevonden in AFAS SB.";
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogDebug($"EXCEPTION bij grootboek '{rule.Ledger}': {ex.Message}");
                            // The exception also ends the loop, so later rules are not looked up.
                            errorText = $"Er is iets mis gegaan bij opzoeken van grootboek '{rule.Ledger}' in AFAS SB: {ex.Message}";
                            break;
                        }
                    }
                }
            }

            return errorText;
        }

        /// <summary>
        /// Uploads the attachment as a PDF named after the invoice number, or "invoice.pdf" when
        /// that is null. Any exception is logged and turned into a null ID, which the caller treats
        /// as no attachment.
        /// </summary>
        private async Task<string> UploadAttachment(Booking booking)
        {
            try
            {
                var fileName = $"{booking.InvoiceNumber ?? "invoice"}.pdf";
                LogDebug($"UploadAttachment: FileName='{fileName}', Size={booking.Attachment.Length} bytes");

                // The byte length is passed as a separate argument next to the content itself.
                var blobId = await _apiClient.UploadBlobAsync(fileName, booking.Attachment.Length, booking.Attachment);

                LogDebug($"UploadAttachment SUCCESS: BlobId='{blobId}'");
                return blobId.ToString();
            }
            catch (Exception ex)
            {
                LogDebug($"UploadAttachment EXCEPTION: {ex.Message}", ex);
                return null;
            }
        }
        #endregion
    }
}
