/*
 * Turns bookings and relations into JSON requests for a remote accounting web API and reports each
 * outcome as a result object. DoBookingService chooses the sales or purchase path from
 * BookingType. It maps the booking to a transaction model, serialises it and posts it through
 * PostRequest. CreateRelationFile handles relations and, for purchases, PUTs each creditor.
 * GetOpenInvoices asks GetRequest for one open item per invoice number. The three HTTP helpers
 * share one static HttpClient, add Basic authentication to each request, and turn bad status codes
 * and exceptions during sending into error strings. Log calls share the logId field, so the id
 * stored at the start of a booking or creditor update is passed to the entries that follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Utilities;
using Booking = CalvaDor.AccountancyBookingLibrary.Entities.Booking;
using BookingRule = CalvaDor.AccountancyBookingLibrary.Entities.BookingRule;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Per-instance state is the config, the logger and logId. Each booking and each creditor
    /// update overwrites logId, so later log calls attach to whichever operation set it last.
    /// </summary>
    class ExactGlobeABWebservice : BookingService, IWebService, IHasOpenInvoices, IRelationService, IHasLogger
    {
        /// <summary>
        /// One HttpClient serves every instance and request. Credentials go on each
        /// HttpRequestMessage rather than on the client's default headers, so instances with
        /// different users do not overwrite each other.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Base shape of the relation JSON body. Newtonsoft serialises the property names as
        /// written, so renaming a property changes the field the API receives.
        /// </summary>
        public class ABRelation
        {
            public string Naam { get; set; }
            public string ContactPersoonEmail { get; set; }
            public string Vertegenwoordiger { get; set; }
            public string ValutaCode { get; set; }
            public string BetalingsConditie { get; set; }
            public string Bankrekening { get; set; }
            public string KvKNummer { get; set; }
            public string BTWNummer { get; set; }
            public string BTWCodeGoederen { get; set; }
            public string AdresRegel1 { get; set; }
            public string Postcode { get; set; }
            public string Plaats { get; set; }
            public string Landcode { get; set; }
        }

        /// <summary>
        /// Debtor body: adds Nummer and a KredietLimiet that CreateRelationDeb leaves null, which
        /// Newtonsoft writes as null under its default settings.
        /// </summary>
        public class ABRelationDeb : ABRelation
        {
            public string Nummer { get; set; }
            public decimal? KredietLimiet { get; set; }
        }

        /// <summary>
        /// Creditor body sent by UpdateRelationCredAsync; it adds Nummer and Classificatie to the
        /// shared fields.
        /// </summary>
        public class ABBRelationCred : ABRelation
        {
            public string Nummer { get; set; }
            public string Classificatie { get; set; }

        }

        /// <summary>
        /// Body posted for a sales booking. CreateSalesBooking fills the date fields as strings
        /// already formatted yyyy-MM-dd, and Line holds one entry per booking rule.
        /// </summary>
        public class SalesTransaction
        {
            public string Debiteur { get; set; }
            public string OnzeReferentie { get; set; }
            public string UwReferentie { get; set; }
            public string FactuurDatum { get; set; }
            public string RapportageDatum { get; set; }
            public string Betalingsconditie { get; set; }
            public string Dagboek { get; set; }
            public string Vervaldatum { get; set; }
            public List<Line> Line { get; set; }
        }
        /// <summary>
        /// Purchase counterpart of SalesTransaction, the same apart from Crediteur in place of
        /// Debiteur; CreatePurchaseBooking fills it.
        /// </summary>
        public class PurchaseTransaction
        {
            public string Crediteur { get; set; }
            public string OnzeReferentie { get; set; }
            public string UwReferentie { get; set; }
            public string FactuurDatum { get; set; }
            public string RapportageDatum { get; set; }
            public string Betalingsconditie { get; set; }
            public string Dagboek { get; set; }
            public string Vervaldatum { get; set; }
            public List<Line> Line { get; set; }
        }
        /// <summary>
        /// One ledger line. Nettobedrag is the rule's price without VAT, and BTWCode stays null
        /// when the rule has no Btw.
        /// </summary>
        public class Line
        {
            public string GrootboekRekening { get; set; }
            public string Kostenplaats { get; set; }
            public decimal Nettobedrag { get; set; }
            public string BTWCode { get; set; }
        }

        /// <summary>
        /// Maps a JSON body with an "error" object through the explicit JsonProperty names, so the
        /// C# names can differ from the JSON keys.
        /// </summary>
        public class Responce
        {
            [Newtonsoft.Json.JsonProperty("error")]
            public Error Error { get; set; }
        }

        public class Error
        {
            [Newtonsoft.Json.JsonProperty("code")]
            public string Code { get; set; }
            [Newtonsoft.Json.JsonProperty("message")]
            public string Message { get; set; }
        }

        /// <summary>
        /// Shape of one OpenstaandePosten answer; GetOpenInvoices reads only Factuurnummer and
        /// OpenStaandBedrag.
        /// </summary>
        public class ABInvoiceInfo
        {
            public string Relatie { get; set; }
            public object Crediteur { get; set; }
            public string Debiteur { get; set; }
            public decimal? OpenStaandBedrag { get; set; }
            public string Factuurnummer { get; set; }
            public DateTime? Betaaldatum { get; set; }
        }

        private readonly string _UrlSaleAb = "https://exactglobe.example:8511/Generic/v1.1/exact.sales/";
        private readonly string _UrlPurchaseAb = "https://exactglobe.example:8511/Generic/v1.1/exact.purchase/";
        private readonly string _UserAb = "apiuser";
        private readonly string _PwdAb = "<password>";

        /// <summary>
        /// Supplies the URLs and credentials for every request and the AdminId for every log call.
        /// It is set once in a constructor and read everywhere after.
        /// </summary>
        private readonly ExactGlobeABWebServiceConfig _exactGlobeABConfig;
        /// <summary>
        /// Stays null until SetLogger is called. Every use goes through ?., so without a logger the
        /// logging steps are skipped rather than failing.
        /// </summary>
        private ILogger _Logger;
        /// <summary>
        /// Holds the id returned by the first LogData call of a booking or creditor update and
        /// passes it to later calls. It becomes null when no logger is set.
        /// </summary>
        private int? logId;

        /// <summary>
        /// Fills the config from the field values declared above.
        /// </summary>
        public ExactGlobeABWebservice()
        {
            Name = SoftwareService.ExactGlobe_AB_WebService;
            _exactGlobeABConfig = new ExactGlobeABWebServiceConfig
            {
                UrlPurchaseAb = _UrlPurchaseAb,
                UrlSaleAb = _UrlSaleAb,
                UserAb = _UserAb,
                PwdAb = _PwdAb
            };
        }

        /// <summary>
        /// Takes a caller's config; a null one falls back to the same field values the
        /// parameterless constructor uses.
        /// </summary>
        public ExactGlobeABWebservice(ExactGlobeABWebServiceConfig config)
        {
            Name = SoftwareService.ExactGlobe_AB_WebService;

            if (config == null)
            {
                config = new ExactGlobeABWebServiceConfig
                {
                    UrlPurchaseAb = _UrlPurchaseAb,
                    UrlSaleAb = _UrlSaleAb,
                    UserAb = _UserAb,
                    PwdAb = _PwdAb
                };
            }

            _exactGlobeABConfig = config;
        }

        /// <summary>
        /// Returns a valid result without reading any config value.
        /// </summary>
        public override async Task<Result> ValidateConfigSettings()
        {
            return new Result
            {
                Valid = true
            };
        }

        /// <summary>
        /// Runs Check first, then logs the incoming booking with 0 as the first argument and stores
        /// the returned id in logId. That happens before the model is built, so the Create* and
        /// HTTP log entries receive it. Errors from Check or from the send are copied into the
        /// returned result; on success Result takes the send method's Result.
        /// </summary>
        protected override async Task<Result> DoBookingService(Booking booking)
        {
            CalvadorResult<Guid> bookingResult = new CalvadorResult<Guid>() {Valid = true};
            Result check = await Check(booking);
            // Logging happens after Check, so the booking is logged even when validation fails.
            logId = _Logger?.LogData(0, Name.ToString(), BookingType.ToString(), _exactGlobeABConfig.AdminId, booking);
            if (check.Valid)
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        SalesTransaction verkoopBoekingModel = CreateSalesBooking(booking);
                        CalvadorResult<Guid> sales = await SendSalesBookingAsync(verkoopBoekingModel); 
                        if (!sales.Valid)
                        {
                            bookingResult.Valid = false;
                            bookingResult.Errors.AddRange(sales.Errors);
                        }
                        else
                        {
                            bookingResult.Result = sales.Result;
                        }
                        break;
                    case BookingType.Purchase:
                        PurchaseTransaction inkoopBoekingModel = CreatePurchaseBooking(booking);
                        CalvadorResult<Guid> purchase = await SendPurchaseBookingAsync(inkoopBoekingModel);
                        if (!purchase.Valid)
                        {
                            bookingResult.Valid = false;
                            bookingResult.Errors.AddRange(purchase.Errors);
                        }
                        else
                        {
                            bookingResult.Result = purchase.Result;
                        }
                        break;
                    // Any other BookingType sends nothing; the result stays valid and Result keeps
                    // its default.
                    default:
                        break;
                }
            }
            else
            {
                bookingResult.Valid = false;
                bookingResult.Errors.AddRange(check.Errors);
            }
            return bookingResult;
        }

        /// <summary>
        /// Keeps the last eight characters. For example, AB123456789 has 11 characters, so
        /// Substring(3) gives 23456789; values of eight or fewer characters pass through unchanged.
        /// The value must not be null, because Length is read directly.
        /// </summary>
        private string Max8Long(string value)
        {
            if (value.Length <= 8)
            {
                return value;
            }

            return value.Substring(value.Length - 8);
        }

        /// <summary>
        /// Maps a booking to the purchase body. InvoiceDate must have a value because .Value is
        /// read unconditionally, and so must each rule's PriceExclusive. RapportageDatum falls back
        /// to the invoice date when TransactionDate is null, while Vervaldatum stays null when
        /// DueDate is null.
        /// </summary>
        private PurchaseTransaction CreatePurchaseBooking(Booking booking)
        {
            PurchaseTransaction inkoopBoekingModel = new PurchaseTransaction
            {
                Crediteur = booking.Relation?.Code,
                OnzeReferentie = Max8Long(booking.InvoiceNumber),
                UwReferentie = booking.InvoiceIdDatabase,
                FactuurDatum = booking.InvoiceDate.Value.ToString("yyyy-MM-dd"),
                RapportageDatum = (booking.TransactionDate != null) ? booking.TransactionDate.Value.ToString("yyyy-MM-dd") : booking.InvoiceDate.Value.ToString("yyyy-MM-dd"),
                Betalingsconditie = booking.Relation?.PaymentTerm,
                Dagboek = booking.JournalCode,
                Vervaldatum = (booking.DueDate == null) ? null : booking.DueDate.Value.ToString("yyyy-MM-dd"),
                Line = new List<Line>()
            };
            List<Line> bookingRuleLines = new List<Line>();
            foreach (BookingRule bookingRule in booking.BookingRules)
            {
                Line newRuleLine = new Line();
                newRuleLine.GrootboekRekening = bookingRule.Ledger;
                newRuleLine.Nettobedrag = bookingRule.PriceExclusive.Value;
                if (bookingRule.Btw != null)
                {
                    newRuleLine.BTWCode = bookingRule.Btw.Code;
                }
                // Every purchase line gets Kostenplaats 100, whereas sales lines take the
                // booking's BookNumber.
                newRuleLine.Kostenplaats = "100";
                bookingRuleLines.Add(newRuleLine);
            }
            inkoopBoekingModel.Line = bookingRuleLines;

            // Logs the finished model under the booking's logId.
            _Logger?.LogData(logId, $"{Name}: CreatePurchaseBooking", BookingType.ToString(), _exactGlobeABConfig.AdminId, inkoopBoekingModel);

            return inkoopBoekingModel;
        }

        /// <summary>
        /// Posts the purchase body to InkoopTransacties under UrlPurchaseAb. On failure the HTTP
        /// errors come first, followed by a line naming OnzeReferentie, the truncated invoice
        /// number. Result is not assigned here, so it stays default(Guid).
        /// </summary>
        private async Task<CalvadorResult<Guid>> SendPurchaseBookingAsync(PurchaseTransaction inkoopBoekingModel)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid>
            {
                Valid = true
            };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(inkoopBoekingModel);
            Result post = await PostRequest(_exactGlobeABConfig.UrlPurchaseAb, "InkoopTransacties", json);
            if (!post.Valid)
            {
                response.Valid = false;
                response.Errors.AddRange(post.Errors);
                response.Errors.Add("Fout bij aanmaken doorboeken inkoopfactuur " + inkoopBoekingModel.OnzeReferentie);
            }
            return response;
        }

        /// <summary>
        /// Make sales booking model
        /// </summary>
        /// <param name="booking"></param>
        /// <returns></returns>
        private SalesTransaction CreateSalesBooking(Booking booking)
        {
            // Same mapping as CreatePurchaseBooking except for two points. A missing DueDate
            // becomes InvoiceDate plus 30 days instead of null, so the sales body always carries a
            // Vervaldatum. Each line's Kostenplaats is booking.BookNumber.
            SalesTransaction verkoopBoekingModel = new SalesTransaction
            {
                Debiteur = booking.Relation?.Code,
                OnzeReferentie = Max8Long(booking.InvoiceNumber),
                UwReferentie = booking.InvoiceIdDatabase,
                FactuurDatum = booking.InvoiceDate.Value.ToString("yyyy-MM-dd"),
                RapportageDatum = (booking.TransactionDate != null) ? booking.TransactionDate.Value.ToString("yyyy-MM-dd") : booking.InvoiceDate.Value.ToString("yyyy-MM-dd"),
                Betalingsconditie = booking.Relation?.PaymentTerm,
                Dagboek = booking.JournalCode,
                Vervaldatum = (booking.DueDate ?? booking.InvoiceDate.Value.AddDays(30)).ToString("yyyy-MM-dd"),
                Line = new List<Line>()
            };
            List<Line> list = new List<Line>();
            foreach (BookingRule bookingRule in booking.BookingRules)
            {
                Line newLine = new Line
                {
                    GrootboekRekening = bookingRule.Ledger,
                    Nettobedrag = bookingRule.PriceExclusive.Value
                };
                if (bookingRule.Btw != null)
                {
                    newLine.BTWCode = bookingRule.Btw.Code;
                }
                newLine.Kostenplaats = booking.BookNumber;
                list.Add(newLine);
            }
            verkoopBoekingModel.Line = list;
            _Logger?.LogData(logId, $"{Name}: CreateSalesBooking", BookingType.ToString(), _exactGlobeABConfig.AdminId, verkoopBoekingModel);
            return verkoopBoekingModel;
        }

        /// <summary>
        /// Posts to Verkooptransacties under UrlSaleAb; its success and error handling match
        /// SendPurchaseBookingAsync.
        /// </summary>
        private async Task<CalvadorResult<Guid>> SendSalesBookingAsync(SalesTransaction verkoopBoekingModel)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid>
            {
                Valid = true
            };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(verkoopBoekingModel);
            Result post = await PostRequest(_exactGlobeABConfig.UrlSaleAb, "Verkooptransacties", json);
            if (!post.Valid)
            {
                response.Valid = false;
                response.Errors.AddRange(post.Errors);
                response.Errors.Add("Fout bij aanmaken doorboeken verkoopfactuur " + verkoopBoekingModel.OnzeReferentie);
            }
            return response;
        }

        /// <summary>
        /// Returns the first entry of a semicolon-separated list, untrimmed: "a;b" gives "a" and
        /// ";b" gives an empty string. Null, empty or whitespace input gives null.
        /// </summary>
        private string GetOneEmail(string contactEmail)
        {
            if (string.IsNullOrWhiteSpace(contactEmail))
            {
                return null;
            }
            var emails = contactEmail.Split(';');
            return emails[0];
        }

        /// <summary>
        /// Updates one creditor with a PUT to Crediteuren('Code') under UrlPurchaseAb. It first
        /// replaces logId with a fresh id, so CreateRelationCred and the PUT log against this
        /// relation.
        /// </summary>
        private async Task<Result> UpdateRelationCredAsync(Relation relation)
        {
            Result result = new Result
            {
                Valid = true
            };

            logId = _Logger?.LogData(0, $"{Name} : UpdateRelationCredAsync", BookingType.ToString(),
                _exactGlobeABConfig.AdminId, relation);
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(CreateRelationCred(relation));
            Result post = await PutRequest(_exactGlobeABConfig.UrlPurchaseAb, $"Crediteuren('{relation.Code}')", json);
            // A failed PUT adds the HTTP errors, then a line naming relation.Name.
            if (!post.Valid)
            {
                result.Valid = false;
                result.Errors.AddRange(post.Errors);
                result.Errors.Add("Fout bij aanmaken crediteur " + relation.Name);
            }
            return result;
        }

        /// <summary>
        /// Builds the debtor body. Dots are stripped from the VAT number, so 12.34.56 becomes
        /// 123456, and Naam and Plaats go through SetMaxLenght(50). Only the first address from
        /// Email is kept. AdresRegel1 joins Street and HouseNumber with a space, so two nulls give
        /// a single space.
        /// </summary>
        private ABRelationDeb CreateRelationDeb(Relation relation)
        {
            var vatnr = relation.VatNumber;

            // A null or empty VAT number passes through as it is.
            if (!string.IsNullOrEmpty(relation.VatNumber))
            {
                vatnr = relation.VatNumber.Contains(".") ? relation.VatNumber.Replace(".", "") : relation.VatNumber;
            }

            ABRelationDeb relationDebtor = new ABRelationDeb
            {
                Nummer = relation.Code,
                Naam = relation.Name.SetMaxLenght(50),
                ContactPersoonEmail = GetOneEmail(relation.Email),
                Vertegenwoordiger = relation.ContactPerson,
                ValutaCode = relation.CurrencyCode,
                BetalingsConditie = relation.PaymentTerm,
                Bankrekening = relation.Iban,
                KredietLimiet = null,
                KvKNummer = relation.Kvk,
                BTWNummer = vatnr,
                BTWCodeGoederen = relation.BTWCode,
                AdresRegel1 = relation.Street + " " + relation.HouseNumber,
                Postcode = relation.ZipCode,
                Plaats = relation.City.SetMaxLenght(50),
                Landcode = relation.Country
            };

            _Logger?.LogData(logId, $"{Name} : CreateRelationDeb", BookingType.ToString(), _exactGlobeABConfig.AdminId, relationDebtor);

            return relationDebtor;
        }

        /// <summary>
        /// Same mapping as CreateRelationDeb, without KredietLimiet and with Classificatie added;
        /// UpdateRelationCredAsync serialises the result.
        /// </summary>
        private ABBRelationCred CreateRelationCred(Relation relation)
        {
            var vatnr = relation.VatNumber;

            if (!string.IsNullOrEmpty(relation.VatNumber))
            {
                vatnr = relation.VatNumber.Contains(".") ? relation.VatNumber.Replace(".", "") : relation.VatNumber;
            }

            ABBRelationCred relationCred = new ABBRelationCred
            {
                Nummer = relation.Code,
                Naam = relation.Name.SetMaxLenght(50),
                ContactPersoonEmail = GetOneEmail(relation.Email),
                Vertegenwoordiger = relation.ContactPerson,
                ValutaCode = relation.CurrencyCode,
                BetalingsConditie = relation.PaymentTerm,
                Bankrekening = relation.Iban,
                KvKNummer = relation.Kvk,
                BTWNummer = vatnr,
                BTWCodeGoederen = relation.BTWCode,
                AdresRegel1 = relation.Street + " " + relation.HouseNumber,
                Postcode = relation.ZipCode,
                Plaats = relation.City.SetMaxLenght(50),
                Landcode = relation.Country,
                Classificatie = relation.Classification
            };

            _Logger?.LogData(logId, $"{Name} : CreateRelationCred", BookingType.ToString(), _exactGlobeABConfig.AdminId, relationCred);

            return relationCred;
        }

        /// <summary>
        /// Accepts every booking. DoBookingService copies its Errors when Valid is false.
        /// </summary>
        private async Task<Result> Check(Booking booking)
        {
            Result validation = new Result
            {
                Valid = true
            };
            return validation;
        }

        /// <summary>
        /// Looks up each number in OpenInvoiceNumbers one request at a time, against the sales or
        /// purchase base URL that BookingType selects. A failed request or unreadable body makes
        /// the whole result invalid, but the loop continues, so Result holds the invoices that did
        /// succeed. A null OpenStaandBedrag becomes 0.
        /// </summary>
        public async Task<CalvadorResult<List<Invoice>>> GetOpenInvoices()
        {
            CalvadorResult<List<Invoice>> result = new CalvadorResult<List<Invoice>>
            {
                Valid = true,
                Result = new List<Invoice>()
            };

            var urlBase = BookingType == BookingType.Sales ? _exactGlobeABConfig.UrlSaleAb : _exactGlobeABConfig.UrlPurchaseAb;

            foreach (string invoiceNumber in OpenInvoiceNumbers)
            {
                // The number is wrapped in single quotes and GetRequest adds the parentheses, so
                // invoice 123 gives OpenstaandePosten('123').
                CalvadorResult<string> get = await GetRequest(urlBase, "OpenstaandePosten", "'" + invoiceNumber + "'");
                if (!get.Valid)
                {
                    result.Valid = false;
                    result.Errors.AddRange(get.Errors);
                    result.Errors.Add("Fout bij opvragen OpenstaandePosten " + invoiceNumber);
                }
                else
                {
                    ABInvoiceInfo openstaandePost;
                    try
                    {
                        // A body that cannot be parsed, or that parses to null, throws inside this
                        // try. The catch then records the raw body as an error.
                        openstaandePost = Newtonsoft.Json.JsonConvert.DeserializeObject<ABInvoiceInfo>(get.Result);
                        Invoice invoice = new Invoice
                        {
                            InvoiceNumber = openstaandePost.Factuurnummer,
                            Open = openstaandePost.OpenStaandBedrag ?? default(decimal)
                        };
                        result.Result.Add(invoice);
                    }
                    catch (Exception)
                    {
                        result.Valid = false;
                        result.Errors.Add(get.Result);
                        result.Errors.Add("Fout bij opvragen OpenstaandePosten " + invoiceNumber);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For Sales, each relation's debtor body is built and logged. For Purchase, each creditor
        /// is PUT in turn, blocking on the async call. The returned Task is already complete.
        /// Errors from each relation accumulate; an exception adds one general message and skips
        /// the remaining relations. Any other BookingType leaves the result valid.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            FileResult result = new FileResult()
            {
                Valid = true
            };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        foreach (var relation in relations)
                        {
                            CreateRelationDeb(relation);
                        }

                        break;
                    case BookingType.Purchase:
                        foreach (var relation in relations)
                        {
                            Result updateResult = UpdateRelationCredAsync(relation).GetAwaiter().GetResult();
                            // Checks Errors rather than Valid; UpdateRelationCredAsync sets both
                            // together.
                            if (updateResult.Errors.Any())
                            {
                                result.Valid = false;
                                result.Errors.AddRange(updateResult.Errors);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
                result.Valid = false;
                result.Errors.Add("Er is iets mis gegaan bij aanmaken/updaten van relatie(s)");
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Sends a GET to urlBase/url(requestMessage) with Basic authentication built from UserAb
        /// and PwdAb. Only status 200 puts the body in Result. Any other status adds the URL and
        /// ReasonPhrase to Errors, and an exception while sending or reading adds its message. A
        /// malformed URL throws from the Uri constructor, before the try.
        /// </summary>
        private async Task<CalvadorResult<string>> GetRequest(string urlBase, string url, string requestMessage)
        {
            CalvadorResult<string> result = new CalvadorResult<string>
            {
                Valid = true
            };
            var request = new HttpRequestMessage
            {
                RequestUri = new Uri($"{urlBase}/{url}({requestMessage})"),
                Method = HttpMethod.Get,
            };

            try
            {
                // The user:password pair is encoded as ASCII before Base64, so any non-ASCII
                // character becomes '?'.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(
                        Encoding.ASCII.GetBytes($"{_exactGlobeABConfig.UserAb}:{_exactGlobeABConfig.PwdAb}")));

                _Logger?.LogData(logId, $"{Name} : GetRequest", BookingType.ToString(), _exactGlobeABConfig.AdminId, requestMessage);

                // ServicePointManager is static, so this setting affects connections across the
                // whole process, not only this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var webResponse = await Client.SendAsync(request);

                var responseData = await webResponse.Content.ReadAsStringAsync();

                _Logger?.LogData(logId, $"{Name} : GetRequest", BookingType.ToString(), _exactGlobeABConfig.AdminId, webResponse);

                if (webResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    result.Result = responseData;
                }
                else
                {
                    result.Valid = false;
                    result.Errors.Add("Er is iets fout gegaan bij het opvragen van webapi " + urlBase + "/" + url + "(" + requestMessage + "), " + webResponse.ReasonPhrase);
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message ;

                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij het opvragen van webapi: (Exception " + msg + ")");
                _Logger?.LogData(logId, $"{Name} : GetRequest Exception", BookingType.ToString(), _exactGlobeABConfig.AdminId, msg);
            }

            return result;
        }

        /// <summary>
        /// POSTs the JSON to urlBase/url as UTF-8 application/json. Only 200 counts as success; any
        /// other status adds the ReasonPhrase and then the raw response body as two separate
        /// errors. Exceptions add their message instead.
        /// </summary>
        private async Task<Result> PostRequest(string urlBase, string url, string json)
        {
            Result result = new Result
            {
                Valid = true
            };

            var request = new HttpRequestMessage
            {
                RequestUri = new Uri(urlBase + "/" + url),
                Method = HttpMethod.Post
            };

            try
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(
                    Encoding.ASCII.GetBytes($"{_exactGlobeABConfig.UserAb}:{_exactGlobeABConfig.PwdAb}")));

                request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                _Logger?.LogData(logId, $"{Name} : PostRequest", BookingType.ToString(), _exactGlobeABConfig.AdminId, json);

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var response = await Client.SendAsync(request);

                var responseData = await response.Content.ReadAsStringAsync();

                _Logger?.LogData(logId, $"{Name} : PostRequest", BookingType.ToString(), _exactGlobeABConfig.AdminId, response);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    result.Valid = false;
                    result.Errors.Add("Er is iets fout gegaan bij het sturen naar de webapi: " + response.ReasonPhrase + " ");
                    result.Errors.Add(responseData);
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message ;

                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij het sturen naar de webapi: (Exception " + msg + ")");
                _Logger?.LogData(logId, $"{Name} : PostRequest Exception", BookingType.ToString(), _exactGlobeABConfig.AdminId, msg);
            }

            return result;
        }

        /// <summary>
        /// Works like PostRequest but with PUT. Exception text here also includes InnerException
        /// and StackTrace, and WebException and other exceptions are handled the same way.
        /// </summary>
        private async Task<Result> PutRequest(string urlBase, string url, string json)
        {
            Result result = new Result
            {
                Valid = true
            };

            var request = new HttpRequestMessage
            {
                RequestUri = new Uri(urlBase + "/" + url),
                Method = HttpMethod.Put
            };

            try
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(
                        Encoding.ASCII.GetBytes($"{_exactGlobeABConfig.UserAb}:{_exactGlobeABConfig.PwdAb}")));

                request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                _Logger?.LogData(logId, $"{Name} : PutRequest", BookingType.ToString(), _exactGlobeABConfig.AdminId,
                    json);

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var response = await Client.SendAsync(request);

                var responseData = await response.Content.ReadAsStringAsync();

                _Logger?.LogData(logId, $"{Name} : PutRequest", BookingType.ToString(),
                    _exactGlobeABConfig.AdminId, response);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    result.Valid = false;
                    result.Errors.Add("Er is iets fout gegaan bij het sturen naar de webapi: " +
                                      response.ReasonPhrase + " ");
                    result.Errors.Add(responseData);
                }
            }
            catch (System.Net.WebException ex)
            {
                string msg = ex.Message + ex.InnerException + ex.StackTrace;

                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij het sturen naar de webapi: (Exception " + msg + ")");
                _Logger?.LogData(logId, $"{Name} : PutRequest Exception", BookingType.ToString(),
                    _exactGlobeABConfig.AdminId, msg);
            }
            catch (Exception ex)
            {
                string msg = ex.Message + ex.InnerException + ex.StackTrace;

                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij het sturen naar de webapi: (Exception " + msg + ")");
                _Logger?.LogData(logId, $"{Name} : PutRequest Exception", BookingType.ToString(),
                    _exactGlobeABConfig.AdminId, msg);
            }

            return result;
        }

        /// <summary>
        /// Without this call _Logger stays null, every log step is skipped, and logId ends up null.
        /// </summary>
        public void SetLogger(ILogger logger)
        {
            _Logger = logger;
        }
    }
}
