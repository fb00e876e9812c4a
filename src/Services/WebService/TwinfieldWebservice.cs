/*
 * Sends accounting bookings to Twinfield as XML transactions over its web services, and handles
 * the OAuth tokens needed to do so. A booking run first refreshes the access token. It then looks
 * up the existing debtor or creditor codes in the office and creates any relation that is missing.
 * Finally it posts the bookings in batches of at most 25 transactions, with a pause between
 * batches. The XML builders read the shared configuration, the booking type and the period fields,
 * so SetPeriod and SetPeriodYear should be called before a run. Every step writes progress and
 * exceptions to a debug text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Utilities;
using CalvaDor.TwinfieldApi;
using CalvaDor.TwinfieldApi.Dto.OAuth;
using CalvaDor.TwinfieldApi.TwinfieldFinderService;
using CalvaDor.TwinfieldApi.TwinfieldProcessXmlService;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// One instance holds a single TwinfieldApi client. Each API call made by this class goes
    /// through that client, and its token is updated in place by a refresh or a code exchange.
    /// </summary>
    internal class TwinfieldWebservice : BookingService, IWebService, IHasPeriod, IHasPeriodYear, IOAuthService
    {
        /// <summary>
        /// Supplies the office (administration code), the OAuth client id, secret and stored
        /// refresh token, and the default destiny and raisewarning values used when a booking
        /// leaves them null.
        /// </summary>
        private readonly TwinfieldWebServiceConfig _config;
        /// <summary>
        /// Written only by SetPeriod and SetPeriodYear and read only by CreateHeader; a null value
        /// is written as empty text in the period element.
        /// </summary>
        private int? _period;
        private int? _periodYear;
        /// <summary>
        /// Assigned only by the constructor that takes an HttpRequest; with the other constructor
        /// it stays null when passed to the authorization URL and the code exchange.
        /// </summary>
        private readonly string _redirectUrl;
        /// <summary>
        /// The refresh token from the configuration seeds its Token. RefreshTokenAsync and
        /// SetAccessTokenByAuthorizationCodeAsync then update that token, and GetRefreshToken(code)
        /// reads the new refresh token back from here.
        /// </summary>
        private readonly TwinfieldApi.TwinfieldApi _twinfieldApi;

        /// <summary>
        /// Raised by AuthorizeRequest only after a token refresh has succeeded, so subscribers can
        /// store tokens that may have changed.
        /// </summary>
        public event EventHandler OauthRefreshToken;

        /// <summary>
        /// Static, so every instance in the application domain appends to the same file under
        /// App_Data in the application base directory.
        /// </summary>
        private static readonly string LogFilePath = System.IO.Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "App_Data",
            "TwinfieldWebservice_Debug.txt");

        /// <summary>
        /// Appends one timestamped line, plus exception details when given, to the debug file. Any
        /// failure while writing falls back to a file in the temp folder, and a failure there is
        /// swallowed, so logging never interrupts a booking run.
        /// </summary>
        private static void LogDebug(string message, Exception ex = null)
        {
            try
            {
                // Uses local time with milliseconds, for example "[2024-03-15 14:02:07.123]
                // message".
                string logContent = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";
                if (ex != null)
                {
                    logContent += $"    Exception Type: {ex.GetType().FullName}{Environment.NewLine}";
                    logContent += $"    Exception Message: {ex.Message}{Environment.NewLine}";
                    logContent += $"    Stack Trace: {ex.StackTrace}{Environment.NewLine}";

                    // Only the first level of inner exception is written; deeper inner exceptions
                    // are not logged.
                    if (ex.InnerException != null)
                    {
                        logContent += $"    Inner Exception: {ex.InnerException.Message}{Environment.NewLine}";
                        logContent += $"    Inner Stack Trace: {ex.InnerException.StackTrace}{Environment.NewLine}";
                    }
                }

                var dir = System.IO.Path.GetDirectoryName(LogFilePath);
                // Creates App_Data the first time it is missing, because AppendAllText would fail
                // if the folder did not exist.
                if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
                {
                    System.IO.Directory.CreateDirectory(dir);
                }

                System.IO.File.AppendAllText(LogFilePath, logContent);
            }
            catch (Exception logEx)
            {
                try
                {
                    // The fallback entry records the reason the main log failed together with the
                    // original message, but leaves out the exception details.
                    string fallbackPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TwinfieldWebservice_Debug.txt");
                    System.IO.File.AppendAllText(fallbackPath,
                        $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] LOGGING ERROR (using fallback): {logEx.Message}{Environment.NewLine}" +
                        $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}");
                }
                catch { }
            }
        }

        /// <summary>
        /// Used when no HTTP request is at hand, for example to run bookings with a stored refresh
        /// token. Only the refresh token is set, so an access token exists only after
        /// AuthorizeRequest has called RefreshTokenAsync.
        /// </summary>
        public TwinfieldWebservice(TwinfieldWebServiceConfig config)
        {
            Name = SoftwareService.Twinfield_Webservice;
            _config = config;
            _twinfieldApi = new TwinfieldApi.TwinfieldApi(new OAuthClientSettings
            {
                Id = config.OAuthConfig.ClientID,
                Secret = config.OAuthConfig.ClientSecret
            }, config.AdministrationCode)
            {
                Token = new OAuthToken()
                {
                    RefreshToken = config.OAuthConfig.RefreshToken
                }
            };
            // Switches the base class Validation to require a customer card and a journal code but
            // no BTW card; the HttpRequest constructor leaves these settings unchanged.
            Validation.EnableCustomerCard();
            Validation.EnableJournalCode();
            Validation.DisableBtwCard();
        }

        /// <summary>
        /// Used during the OAuth sign-in flow, where the callback URL taken from the current
        /// request is needed to build the authorization URL and to exchange the returned code.
        /// </summary>
        public TwinfieldWebservice(TwinfieldWebServiceConfig config, HttpRequest request)
        {
            Name = SoftwareService.Twinfield_Webservice;
            _config = config;
            _redirectUrl = request.GetCallBackUrl();
            _twinfieldApi = new TwinfieldApi.TwinfieldApi(new OAuthClientSettings
            {
                Id = config.OAuthConfig.ClientID,
                Secret = config.OAuthConfig.ClientSecret
            }, config.AdministrationCode)
            {
                Token = new OAuthToken()
                {
                    RefreshToken = config.OAuthConfig.RefreshToken
                }
            };
        }

        #region Implemented Methods

        protected override async Task<Result> DoBookingService(Booking booking)
        {
            // Wraps the booking in a one-element list, so single and multiple bookings follow the
            // same authorize, check and batch path.
            return await DoBookingService(new List<Booking> { booking });
        }
        protected override async Task<Result> DoBookingService(List<Booking> bookings)
        {
            LogDebug($"=== DoBookingService START: {bookings.Count} bookings ===");
            // Returns the combined result of authorization, the relation check and every batch; an
            // exception is only thrown by steps that rethrow, such as the relation lookup.
            var result = await ProcessBookingBatchAsync(bookings);
            LogDebug($"=== DoBookingService END: Valid={result.Valid} ===");
            return result;
        }

        /// <summary>
        /// Runs the local checks first and collects both messages before returning. Only when those
        /// pass does it make a real token refresh against Twinfield to prove the credentials work.
        /// </summary>
        public override async Task<Result> ValidateConfigSettings()
        {
            var response = new Result
            {
                Valid = true
            };

            if (_twinfieldApi.Token == null)
            {
                response.Valid = false;
                response.Errors.Add("Geen tokens aanwezig. Opnieuw aanmelden bij instellingen/boekhouden");
            }

            if (string.IsNullOrEmpty(_config.AdministrationCode))
            {
                response.Valid = false;
                response.Errors.Add("Geen administratiecode ingevuld");
            }

            // Returns without any network call when the token or the office code is missing.
            if (!response.Valid)
            {
                return response;
            }

            // A successful refresh also raises OauthRefreshToken, so validating the settings can
            // change the stored tokens as a side effect.
            var authorizeRequestResult = await AuthorizeRequest();
            if (!authorizeRequestResult.Valid)
            {
                response.Valid = false;
                response.Errors.AddRange(authorizeRequestResult.Errors);
                // The generic credentials message is added after the detailed errors from
                // AuthorizeRequest.
                response.Errors.Add("Onjuiste inloggegevens ingevuld");
                return response;
            }

            return response;
        }

        public void SetPeriod(int? period)
        {
            _period = period;
        }

        public void SetPeriodYear(int? year)
        {
            _periodYear = year;
        }

        private async Task<Result> AddBookingAsync(Booking booking)
        {
            // Posts one booking as a single transaction through ProcessXmlDocumentAsync; the batch
            // path uses CreateBatchTransactionsXml instead.
            LogDebug($"=== AddBookingAsync START: Invoice={booking.InvoiceNumber} ===");
            var response = new Result
            {
                Valid = true
            };

            try
            {
                var transactionXml = CreateTransaction(booking);
                var xDoc = new XmlDocument();
                // The XElement is converted to text and reloaded as an XmlDocument, because the
                // request takes an XmlElement.
                xDoc.LoadXml(transactionXml.ToString());
                LogDebug($"XML Transaction aangemaakt, length={transactionXml.ToString().Length} chars");

                var request = new ProcessXmlDocumentRequest
                {
                    xmlRequest = xDoc.DocumentElement
                };

                LogDebug($"Versturen ProcessXmlDocument request naar Twinfield...");
                var transaction = await _twinfieldApi.ServiceFactory.ProcessXmlDataService.ProcessXmlDocumentAsync(request);
                LogDebug($"ProcessXmlDocument response ontvangen");

                var element = XElement.Parse(transaction.ProcessXmlDocumentResult.OuterXml);
                var attribute = element.Attributes("result").FirstOrDefault();

                // Only a result attribute of "0" counts as failure; any other value, or no result
                // attribute at all, is treated as success.
                if (attribute?.Value == "0")
                {
                    response.Valid = false;
                    var message = element.Attributes("msg").FirstOrDefault();
                    if (message != null)
                    {
                        response.Errors.Add(message.Value);
                    }
                    // Collects the msg of every nested element marked as an error or a warning, so
                    // warnings also appear in Errors when the transaction was rejected; a missing
                    // msg adds an empty string.
                    foreach (var descendant in element.Descendants().Where(el => el.Attribute("msgtype") != null && (el.Attribute("msgtype")?.Value == "error" || el.Attribute("msgtype")?.Value == "warning")))
                    {
                        response.Errors.Add(descendant.Attributes("msg").FirstOrDefault()?.Value ?? string.Empty);
                    }
                    LogDebug($"ProcessXmlDocument FAILED: " + string.Join(", ", response.Errors));
                }
                else
                {
                    LogDebug($"ProcessXmlDocument SUCCESS: result={attribute?.Value}");
                }
            }
            catch (Exception ex)
            {
                LogDebug($"AddBookingAsync exception", ex);
                // The exception is logged and rethrown, so callers see it instead of an invalid
                // Result.
                throw;
            }

            LogDebug($"=== AddBookingAsync END: Valid={response.Valid} ===");
            return response;
        }

        /// <summary>
        /// Makes sure every booking's relation exists in Twinfield before transactions refer to it
        /// in dim2. It reads all existing codes of the matching dimension type in one search and
        /// creates the missing relations one by one.
        /// </summary>
        private async Task<Result> CheckCustomerCodeAsync(List<Booking> bookings)
        {
            LogDebug($"=== CheckCustomerCodeAsync START: Code={_config.AdministrationCode} ===");
            var result = new Result { Valid = true };

            // Searches dimensions ("DIM") in the configured office with pattern "*" from the first
            // row, limited to DEB for sales and CRD for every other booking type. This matches the
            // type used by CreateCustomer.
            var searchRequest = new SearchRequest
            {
                field = 1,
                firstRow = 1,
                options = new string[][] {
                    new string[] { "office", _config.AdministrationCode },
                    new string[] { "dimtype", BookingType == BookingType.Sales ? "DEB" : "CRD" }
                },
                pattern = "*",
                type = "DIM"
            };

            // Builds a readable summary of the request purely for the log; it is not sent
            // anywhere.
            string requestPayload = $"office={searchRequest.options?[0]?[1]}, dimtype={searchRequest.options?[1]?[1]}, pattern={searchRequest.pattern}, type={searchRequest.type}";

            SearchResponse organisatieLijst;
            try
            {
                LogDebug("Versturen FinderService.SearchAsync request...");
                LogDebug($"FinderService.SearchAsync request inhoud: {requestPayload}");
                organisatieLijst = await _twinfieldApi.ServiceFactory.FinderDataService.SearchAsync(searchRequest);
                LogDebug($"FinderService response ontvangen: TotalRows={organisatieLijst.data.TotalRows}");
            }
            catch (Exception ex)
            {
                LogDebug($"FinderService.SearchAsync exception", ex);
                throw;
            }

            // A count of zero skips the lookup, and every booking's relation is created without
            // comparing codes.
            if (organisatieLijst.data.TotalRows != 0)
            {
                LogDebug("Organisatielijst ontvangen, controle starten.");
                // Build a HashSet of existing codes for efficient lookup
                var existingCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // The code column is found by its header name, ignoring case; -1 means no such
                // column. In that case the set stays empty and every booking's relation goes to
                // AddCustomerCodeAsync.
                int codeColumnIndex = -1;
                for (int i = 0; i < organisatieLijst.data.Columns.Length; i++)
                {
                    if (organisatieLijst.data.Columns[i].Equals("code", StringComparison.OrdinalIgnoreCase))
                    {
                        codeColumnIndex = i;
                        break;
                    }
                }

                if (codeColumnIndex >= 0)
                {
                    foreach (var row in organisatieLijst.data.Items)
                    {
                        // Skips null rows and rows too short to hold the code column, so a ragged
                        // result cannot throw an index error.
                        if (row != null && row.Length > codeColumnIndex)
                        {
                            string value = row[codeColumnIndex];
                            if (!string.IsNullOrEmpty(value))
                                existingCodes.Add(value);
                        }
                    }
                    LogDebug($"Gevonden {existingCodes.Count} bestaande organisaties in Twinfield.");
                }
                else
                {
                    LogDebug("Waarschuwing: 'code' kolom niet gevonden in FinderResult.");
                }

                // For each booking, check if its relation code already exists
                foreach (var currentBooking in bookings)
                {
                    // The set ignores case, so a relation code "abc01" matches an existing "ABC01"
                    // and is not created again.
                    if (!existingCodes.Contains(currentBooking.Relation.Code))
                    {
                        LogDebug($"Klantcode {currentBooking.Relation.Code} niet gevonden in Twinfield, klant aanmaken...");
                        var relationResult = await AddCustomerCodeAsync(currentBooking.Relation);
                        // A failed creation does not stop the loop. The remaining relations are
                        // still tried, and each failure adds a heading line followed by its
                        // errors.
                        if (!relationResult.Valid)
                        {
                            result.Valid = false;
                            result.Errors.Add($"Kan klant {currentBooking.Relation.Code} niet aanmaken:");
                            result.Errors.AddRange(relationResult.Errors);
                        }
                        else
                        {
                            LogDebug($"Klantcode {currentBooking.Relation.Code} succesvol aangemaakt.");
                        }
                    }
                    else
                    {
                        LogDebug($"Klantcode {currentBooking.Relation.Code} gevonden in Twinfield, geen actie nodig.");
                    }
                }
            }
            else
            {
                // No organisations in Twinfield, create all customers
                LogDebug("Geen organisaties gevonden in Twinfield, alle klanten aanmaken...");
                foreach (var currentBooking in bookings)
                {
                    var relationResult = await AddCustomerCodeAsync(currentBooking.Relation);
                    if (!relationResult.Valid)
                    {
                        result.Valid = false;
                        result.Errors.Add($"Kan klant {currentBooking.Relation.Code} niet aanmaken:");
                        result.Errors.AddRange(relationResult.Errors);
                    }
                }
            }

            LogDebug($"=== CheckCustomerCodeAsync END: Valid={result.Valid} ===");
            return result;
        }

        /// <summary>
        /// Creates one debtor or creditor from the relation through ProcessXmlDocumentAsync. The
        /// response is read the same way as in AddBookingAsync: a result of "0" marks failure and
        /// the messages are collected.
        /// </summary>
        private async Task<Result> AddCustomerCodeAsync(Relation relation)
        {
            LogDebug($"=== AddCustomerCodeAsync START: Code={relation.Code} ===");
            var response = new Result
            {
                Valid = true
            };

            try
            {
                var customerXml = CreateCustomer(relation);
                var dimDoc = new XmlDocument();
                // Reloaded as an XmlDocument because the request takes an XmlElement rather than
                // an XElement.
                dimDoc.LoadXml(customerXml.ToString());

                var dimRequest = new ProcessXmlDocumentRequest
                {
                    xmlRequest = dimDoc.DocumentElement
                };

                LogDebug($"Versturen AddCustomer ProcessXmlDocument request...");
                var dimResponse = await _twinfieldApi.ServiceFactory.ProcessXmlDataService.ProcessXmlDocumentAsync(dimRequest);
                LogDebug($"AddCustomer response ontvangen");

                var result = XElement.Parse(dimResponse.ProcessXmlDocumentResult.OuterXml);
                var resultAttribute = result.Attributes("result").FirstOrDefault();
                if (resultAttribute?.Value == "0")
                {
                    response.Valid = false;
                    var message = result.Attributes("msg").FirstOrDefault();
                    if (message != null)
                    {
                        response.Errors.Add(message.Value);
                    }
                    foreach (var descendant in result.Descendants().Where(el => el.Attribute("msgtype") != null && (el.Attribute("msgtype")?.Value == "error" || el.Attribute("msgtype")?.Value == "warning")))
                    {
                        response.Errors.Add(descendant.Attributes("msg").FirstOrDefault()?.Value);
                    }
                    LogDebug($"AddCustomer FAILED: " + string.Join(", ", response.Errors));
                }
                else
                {
                    LogDebug($"AddCustomer SUCCESS");
                }
            }
            catch (Exception ex)
            {
                LogDebug($"AddCustomerCodeAsync exception", ex);
                // Rethrown after logging, so the exception travels through CheckCustomerCodeAsync
                // and Check up to the caller of ProcessBookingBatchAsync.
                throw;
            }

            LogDebug($"=== AddCustomerCodeAsync END: Valid={response.Valid} ===");
            return response;
        }

        #endregion

        #region General Methods

        /// <summary>
        /// Starts invalid and becomes valid only when the relation check passes; otherwise it
        /// copies the check's errors.
        /// </summary>
        private async Task<Result> Check(List<Booking> bookings)
        {
            var result = new Result
            {
                Valid = false
            };

            // Check if customer code exists
            var customerCheck = await CheckCustomerCodeAsync(bookings);
            if (customerCheck.Valid)
            {
                result.Valid = true;
            }
            else
            {
                result.Errors.AddRange(customerCheck.Errors);
            }

            return result;
        }

        private XElement CreateTransaction(Booking booking)
        {
            // Per-booking destiny and raisewarning win over the configured defaults. VAT
            // auto-balancing is always switched off, so the vatvalue on each detail line is used
            // as given.
            var element = new XElement("transaction", new XAttribute("destiny", booking.TwinfieldDestiny ?? _config.DestinySetting), new XAttribute("raisewarning", booking.TwinfieldRaiseWarning ?? _config.RaiseWarningSetting), new XAttribute("autobalancevat", false));
            element.Add(CreateHeader(booking));
            element.Add(CreateLines(booking));
            return element;
        }

        private XElement CreateHeader(Booking booking)
        {
            var header = new XElement("header");
            header.Add(new XElement("office", _config.AdministrationCode));
            header.Add(new XElement("code", booking.JournalCode));
            header.Add(new XElement("currency", "EUR"));
            // Combines year and period, for example 2024 and 3 give "2024/3"; unset values are
            // written as empty text, so only a period gives "/3".
            header.Add(new XElement("period", $"{_periodYear}/{_period}"));
            // Written as year, month and day without separators, for example 15 March 2024 becomes
            // "20240315".
            header.Add(new XElement("date", string.Format("{0:yyyyMMdd}", booking.InvoiceDate)));
            header.Add(new XElement("invoicenumber", booking.InvoiceNumber));

            // The payment reference element is added only when the booking has a non-empty
            // reference.
            if (!string.IsNullOrEmpty(booking.PaymentReference))
            {
                header.Add(new XElement("paymentreference", booking.PaymentReference));
            }

            return header;
        }

        private XElement CreateLines(Booking booking)
        {
            var element = new XElement("lines");
            element.Add(CreateLineTotal(booking));
            // The count is 1 after the total line is added, so detail lines get ids 2, 3, 4 and so
            // on; three booking rules give ids 2, 3 and 4.
            var counter = element.Nodes().Count();
            foreach (var bookingRule in booking.BookingRules)
            {
                element.Add(CreateLineDetail(bookingRule, ++counter, booking));
            }

            return element;
        }

        private XElement CreateLineTotal(Booking booking)
        {
            // The total line always has id 1. It posts the full invoice price against the relation
            // code in dim2 and leaves the ledger dimension empty.
            var line = new XElement("line", new XAttribute("type", "total"), new XAttribute("id", "1"));
            line.Add(new XElement("dim1", string.Empty));
            line.Add(new XElement("dim2", booking.Relation.Code));
            // Purchases put the total on the credit side and every other type on the debit side;
            // the detail lines take the opposite side, so the two sides balance.
            line.Add(new XElement("debitcredit", (this.BookingType == BookingType.Purchase) ? "credit" : "debit"));
            line.Add(new XElement("value", booking.InvoicePrice));
            line.Add(new XElement("description", booking.Description));
            return line;
        }

        private XElement CreateLineDetail(BookingRule bookingRule, int counter, Booking booking)
        {
            // Each booking rule becomes one detail line on its ledger in dim1, with the amount
            // excluding VAT, the booking description, and the rule's VAT code and VAT amount.
            var line = new XElement("line", new XAttribute("type", "detail"), new XAttribute("id", counter));
            line.Add(new XElement("dim1", bookingRule.Ledger));
            line.Add(new XElement("dim2", string.Empty));
            line.Add(new XElement("debitcredit", (this.BookingType == BookingType.Purchase) ? "debit" : "credit"));
            line.Add(new XElement("value", bookingRule.PriceExclusive));
            line.Add(new XElement("description", booking.Description));
            line.Add(new XElement("vatcode", bookingRule.Btw.Card));
            line.Add(new XElement("vatvalue", bookingRule.Btw.Price));
            return line;
        }

        private XElement CreateCustomer(Relation relation)
        {
            var dimension = new XElement("dimension");
            dimension.Add(new XElement("office", _config.AdministrationCode));
            // The type test is on Sales here, while the line side tests Purchase, so a type that
            // is neither creates a creditor.
            dimension.Add(new XElement("type", this.BookingType == BookingType.Sales ? "DEB" : "CRD"));
            dimension.Add(new XElement("name", relation.Name));
            dimension.Add(new XElement("shortname", relation.SearchCode));
            dimension.Add(new XElement("code", relation.Code));

            // Addresses
            var addresses = new XElement("addresses");
            var address = new XElement("address", new XAttribute("id", "1"), new XAttribute("type", "invoice"), new XAttribute("default", "true"));
            address.Add(new XElement("name", relation.Name));
            address.Add(new XElement("country", relation.Country));
            address.Add(new XElement("city", relation.City));
            address.Add(new XElement("postcode", relation.ZipCode));
            address.Add(new XElement("telephone", relation.Telephone));
            // Straat en huisnummer gecombineerd in field2
            string streetAndNumber = relation.Street + (string.IsNullOrWhiteSpace(relation.HouseNumber) ? "" : " " + relation.HouseNumber);
            address.Add(new XElement("field2", streetAndNumber));
            addresses.Add(address);
            dimension.Add(addresses);

            return dimension;
        }
        #endregion

        // Oauth
        public async Task<CalvadorResult<string>> GetRefreshToken(string code)
        {
            // Exchanges the authorization code from the callback for tokens, using the same
            // redirect URL as the authorization request. It returns the new refresh token, or an
            // invalid result carrying the exception message.
            var result = new CalvadorResult<string>()
            {
                Valid = true,
            };

            try
            {
                await _twinfieldApi.SetAccessTokenByAuthorizationCodeAsync(code, _redirectUrl);
                result.Result = _twinfieldApi.Token.RefreshToken;
            }
            catch (Exception ex)
            {
                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij het opvragen van tokens");
                result.Errors.Add(ex.Message);
            }
            return result;
        }

        public string GetAuthorisationUrl()
        {
            // Builds the sign-in URL from the redirect URL taken from the request; the user
            // returns to it with the code that GetRefreshToken(code) expects.
            return _twinfieldApi.GetAuthorizationUrl(_redirectUrl);
        }

        public string GetRefreshToken()
        {
            // Returns the refresh token stored in the configuration, not the one the API client
            // may have received since.
            return _config.OAuthConfig.RefreshToken;
        }

        public Task<Result> RevokeToken()
        {
            // Reports success without contacting Twinfield; no token is revoked.
            return Task.FromResult(new Result { Valid = true });
        }

        protected void OnOauthRefreshToken(object sender, EventArgs e)
        {
            // The sender argument is ignored, and subscribers always receive this instance as the
            // sender.
            OauthRefreshToken?.Invoke(this, e);
        }

        /// <summary>
        /// Refreshes the access token through the API client and raises OauthRefreshToken on
        /// success. Any exception from the refresh becomes an invalid Result with a Dutch message
        /// and the exception text.
        /// </summary>
        private async Task<Result> AuthorizeRequest()
        {
            LogDebug("=== AuthorizeRequest START ===");
            var result = new Result
            {
                Valid = true,
            };

            try
            {
                // Refresh access token, raises an exception if it goes wrong
                await _twinfieldApi.RefreshTokenAsync();

                // Diagnostic: confirm expected DTO type availability from the TwinfieldApi assembly
                try
                {
                    // The assembly inspection has its own try blocks, so a failure there is only
                    // logged and neither fails authorization nor stops the event.
                    var apiAssembly = typeof(TwinfieldApi.TwinfieldApi).Assembly;
                    LogDebug("Diagnostic: TwinfieldApi assembly loaded: " + apiAssembly.FullName + " - " + (string.IsNullOrEmpty(apiAssembly.Location) ? "(no location)" : apiAssembly.Location));
                    try
                    {
                        var resultType = apiAssembly.GetType("CalvaDor.TwinfieldApi.Dto.BatchProcessResult", throwOnError: true);
                        LogDebug("Diagnostic: Found type " + resultType.FullName + " in assembly");
                    }
                    catch (Exception typeEx)
                    {
                        LogDebug("Diagnostic: Failed to find/resolve BatchProcessResult", typeEx);
                    }
                }
                catch (Exception diagEx)
                {
                    LogDebug("Diagnostic: Failed to inspect TwinfieldApi assembly", diagEx);
                }

                // Raise the OauthRefreshToken event as tokens may have changed
                OnOauthRefreshToken(this, EventArgs.Empty);
                LogDebug("=== AuthorizeRequest END: SUCCESS ===");
            }
            catch (Exception ex)
            {
                result.Valid = false;
                result.Errors.Add("Er is iets foutgegaan met het authoriseren");
                result.Errors.Add(ex.Message);
                LogDebug("=== AuthorizeRequest END: FAILED ===", ex);
            }

            return result;
        }

        /// <summary>
        /// Runs the full pipeline in this order: token refresh, then the relation check and
        /// creation, then batched posting of up to 25 transactions per batch. A booking with more
        /// than 500 detail lines stops all posting.
        /// </summary>
        public async Task<Result> ProcessBookingBatchAsync(List<Booking> bookings)
        {
            LogDebug($"=== ProcessBookingBatchAsync START: {bookings.Count} bookings ===");
            var result = new Result { Valid = true };

            // Refresh token first
            var authResult = await AuthorizeRequest();
            if (!authResult.Valid)
            {
                result.Valid = false;
                result.Errors.AddRange(authResult.Errors);
                LogDebug("Authorization failed");
                return result;
            }

            // Check and create relationships
            var checkResult = await Check(bookings);
            // The whole batch is rejected, but the message names only the first booking's invoice
            // number.
            if (!checkResult.Valid)
            {
                result.Valid = false;
                result.Errors.Add($"Validation failed for invoice {bookings.First().InvoiceNumber}: {string.Join(", ", checkResult.Errors)}");
            }

            // When validation fails, nothing is posted, even for bookings whose relations already
            // existed.
            if (!result.Valid)
            {
                LogDebug("Batch validation failed");
                return result;
            }

            // Process in batches
            var batchResults = await ProcessInBatches(bookings, 25, 500);
            // Errors from every failed batch are gathered; batches that succeeded stay posted even
            // when a later batch fails.
            foreach (var batchResult in batchResults)
            {
                if (!batchResult.Valid)
                {
                    result.Valid = false;
                    result.Errors.AddRange(batchResult.Errors);
                }
            }

            LogDebug($"=== ProcessBookingBatchAsync END: Valid={result.Valid} ===");
            return result;
        }
        /// <summary>
        /// Rejects the whole run before sending anything if any booking exceeds the detail-line
        /// limit. Otherwise it splits the list in order by index divided by the batch size, so 60
        /// bookings with size 25 give batches of 25, 25 and 10. Each batch is then posted in turn.
        /// </summary>
        private async Task<List<Result>> ProcessInBatches(List<Booking> bookings, int maxBatchSize, int maxDetailLines)
        {
            var results = new List<Result>();

            // Validate and exit early if any booking has too many detail lines
            var oversized = bookings.Where(b => b.BookingRules.Count > maxDetailLines).ToList();
            // The oversized check returns a single Result listing every oversized booking, instead
            // of one Result per batch.
            if (oversized.Any())
            {
                var errorResult = new Result { Valid = false };
                foreach (var b in oversized)
                    errorResult.Errors.Add($"Booking {b.InvoiceNumber} has {b.BookingRules.Count} detail lines, max {maxDetailLines} allowed");
                results.Add(errorResult);
                return results;
            }

            // Group bookings into batches of size <= maxBatchSize
            var batches = bookings
                .Select((booking, index) => new { booking, index })
                .GroupBy(x => x.index / maxBatchSize)
                .Select(g => g.Select(x => x.booking).ToList())
                .ToList();

            LogDebug($"Processing {bookings.Count} bookings in {batches.Count} batches");

            for (int i = 0; i < batches.Count; i++)
            {
                var batch = batches[i];
                LogDebug($"Processing batch {i + 1}/{batches.Count} with {batch.Count} transactions");

                Result batchResult;
                // An exception from one batch is turned into an invalid Result, so the next
                // batches are still processed.
                try
                {
                    batchResult = await ProcessSingleBatch(batch);
                }
                catch (Exception ex)
                {
                    LogDebug($"ProcessSingleBatch threw an unhandled exception for batch {i + 1}", ex);
                    batchResult = new Result { Valid = false };
                    batchResult.Errors.Add($"ProcessSingleBatch exception: {ex.Message}");
                }

                results.Add(batchResult);
                LogDebug($"Finished batch {i + 1}/{batches.Count} with Valid={batchResult.Valid}");

                // Rate limiting between batches
                if (i < batches.Count - 1)
                {
                    // The pause comes only between batches, so three batches give two half-second
                    // waits and a single batch none.
                    LogDebug("Rate limiting: waiting 500ms before next batch");
                    await Task.Delay(TimeSpan.FromMilliseconds(500));
                }
            }

            return results;
        }

        /// <summary>
        /// Turns a batch into one XML document holding several transactions and posts it with
        /// ProcessTransactionBatchAsync. Each failure, from bad XML to a null or unsuccessful
        /// response or an exception, ends as an invalid Result rather than a throw.
        /// </summary>
        private async Task<Result> ProcessSingleBatch(List<Booking> bookings)
        {
            LogDebug($"Starting ProcessSingleBatch for {bookings.Count} bookings");
            var result = new Result { Valid = true };

            try
            {
                string xmlString = CreateBatchTransactionsXml(bookings);
                LogDebug($"CreateBatchTransactionsXml returned XML length={(xmlString?.Length ?? 0)}");

                // Parse the XML string into an XmlDocument
                var xmlDoc = new XmlDocument();
                try
                {
                    // Parsing here catches XML problems before anything is sent to Twinfield.
                    xmlDoc.LoadXml(xmlString);
                }
                catch (XmlException ex)
                {
                    LogDebug("XML parsing failed for batch XML", ex);
                    result.Valid = false;
                    result.Errors.Add("Invalid XML generated for batch: " + ex.Message);
                    try
                    {
                        // The dump file name has one-second precision, so two failures in the same
                        // second write to the same file.
                        string outPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"twinfield_batch_{DateTime.Now:yyyyMMdd_HHmmss}.xml");
                        System.IO.File.WriteAllText(outPath, xmlString ?? string.Empty);
                        LogDebug($"Wrote invalid batch XML to {outPath}");
                    }
                    catch (Exception dumpEx)
                    {
                        LogDebug("Failed to write batch XML dump", dumpEx);
                    }
                    return result;
                }

                // Call ProcessXmlService directly for batch processing
                LogDebug($"Sending batch with {bookings.Count} transactions to Twinfield");

                try
                {
                    var batchResult = await _twinfieldApi.ServiceFactory.ProcessXmlDataService.ProcessTransactionBatchAsync(xmlDoc.DocumentElement);

                    // A null response is treated as a failure with its own message.
                    if (batchResult == null)
                    {
                        result.Valid = false;
                        result.Errors.Add("ProcessTransactionBatchAsync returned null result");
                        LogDebug("Batch processing returned null result");
                    }
                    else if (!batchResult.Success)
                    {
                        result.Valid = false;
                        // An unsuccessful result with no error list still adds "Unknown error", so
                        // an invalid Result always carries at least one message.
                        var errs = batchResult.Errors ?? new List<string> { "Unknown error" };
                        result.Errors.AddRange(errs);
                        LogDebug($"Batch processing FAILED: {string.Join(", ", errs)}");
                    }
                    else
                    {
                        LogDebug($"Batch processing SUCCESS: {batchResult.ProcessedCount} transactions processed");
                    }
                }
                catch (Exception ex)
                {
                    result.Valid = false;
                    result.Errors.Add($"Batch processing exception: {ex.Message}");
                    LogDebug($"ProcessTransactionBatchAsync exception", ex);
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from outside the inner call, such as building the XML. It
                // also logs every loaded assembly with its location, to help spot more than one
                // copy of TwinfieldApi.
                result.Valid = false;
                result.Errors.Add($"Batch processing exception: {ex.Message}");
                LogDebug($"ProcessSingleBatch exception", ex);
                try
                {
                    // Enumerate loaded assemblies and their locations to spot mismatched TwinfieldApi copies
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        try
                        {
                            string loc;
                            // Reading Location can throw for some assemblies, so a failure there
                            // is replaced with a placeholder instead of skipping the entry.
                            try { loc = asm.Location; } catch { loc = "(no location)"; }
                            LogDebug($"Loaded Assembly: {asm.FullName} - {loc}");
                        }
                        catch (Exception aex)
                        {
                            LogDebug("Error enumerating assembly", aex);
                        }
                    }
                }
                catch (Exception ex2)
                {
                    LogDebug("Failed to enumerate loaded assemblies", ex2);
                }
            }

            LogDebug($"Finished ProcessSingleBatch for {bookings.Count} bookings with Valid={result.Valid}");
            return result;
        }

        /// <summary>
        /// Wraps one transaction element per booking, in list order, under a single transactions
        /// root. Each one uses the same attributes, header and lines as CreateTransaction.
        /// </summary>
        private string CreateBatchTransactionsXml(List<Booking> bookings)
        {
            LogDebug($"Creating batch transactions XML for {bookings.Count} bookings");
            var batchXml = new XElement("transactions");

            foreach (var booking in bookings)
            {
                var transaction = new XElement("transaction",
                    new XAttribute("destiny", booking.TwinfieldDestiny ?? _config.DestinySetting),
                    new XAttribute("raisewarning", booking.TwinfieldRaiseWarning ?? _config.RaiseWarningSetting),
                    new XAttribute("autobalancevat", false));

                transaction.Add(CreateHeader(booking));
                transaction.Add(CreateLines(booking));
                batchXml.Add(transaction);
                LogDebug($"Added transaction for invoice {booking.InvoiceNumber} to batch XML");
            }

            LogDebug($"Batch transactions XML created, length={batchXml.ToString().Length} chars");
            // Returned as text because ProcessSingleBatch parses it into an XmlDocument, which is
            // where a bad document is detected and dumped.
            return batchXml.ToString();
        }
    }
}
