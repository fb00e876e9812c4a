/*
 * Turns bookings into sales or purchase journal entries on a remote accounting web service, and
 * finds or creates relations there. The constructor builds one API client on a new HttpClient. It
 * chains that client into the lookup, relation and journal-entry services, all sharing one config
 * object. DoBookingService chooses the sales or purchase path from the inherited BookingType,
 * converts the booking and posts it, then turns any failure or exception into Dutch error text on
 * a Result. CreateRelationFile runs each relation through the relation service in the same way.
 * The private check and JSON-building helpers read four per-instance caches that map codes to
 * Guids, and a Guid goes into a payload only when its code is cached.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Helpers;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasOnline;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Has no access modifier, so it is internal and only this assembly can construct it; the
    /// relation interface is qualified because the nested AfasOnline namespace also declares an
    /// IRelationService.
    /// </summary>
    class AfasOnlineWebservice : BookingService, IWebService, IHasBookDate, IHasSendAttachment, Interfaces.IRelationService
    {

        /// <summary>
        /// The initializer is replaced in the constructor by the supplied config, and that same
        /// object is passed to every sub-service, so all of them read one administration id.
        /// </summary>
        private AfasOnlineConfig _settings { get; } = new AfasOnlineConfig();
        private Guid _CurrentAdminId;
        /// <summary>
        /// Parses AdministrationId into a Guid on first read and caches it in the backing field. If
        /// the setting is not a valid Guid, TryParse yields Guid.Empty, so the field stays empty
        /// and the parse is retried on every read.
        /// </summary>
        private Guid CurrentAdminId
        {
            get
            {
                if (_CurrentAdminId == Guid.Empty)
                {
                    Guid.TryParse(_settings.AdministrationId, out var adminId);
                    _CurrentAdminId = adminId;
                }
                return _CurrentAdminId;
            }
        }
        /// <summary>
        /// Each cache maps a code string from a booking to the matching remote Guid and uses the
        /// default case-sensitive comparer, so "8000" and " 8000" are different keys; a null key
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private readonly Dictionary<string, Guid> CheckedJournalCodes = new Dictionary<string, Guid>();
        private readonly Dictionary<string, Guid> CheckedLedgerCodes = new Dictionary<string, Guid>();
        private readonly Dictionary<string, Guid> CheckedVatCodes = new Dictionary<string, Guid>();
        private readonly Dictionary<string, Guid> CheckedContacts = new Dictionary<string, Guid>();
        private readonly IAfasApiClient _apiClientAfas;
        private readonly IConvertService _convertService;
        private readonly ILookupService _lookupService;
        private readonly AfasOnline.IRelationService _relationService;
        private readonly IJournalEntryService _journalEntryService;
        private const int VERIFIER_LENGTH = 43;
        private DateTime? BookDate;
        /// <summary>
        /// Build order matters: the lookup service needs the API client, the relation service needs
        /// the lookup service, and the journal-entry service needs both of those, so reordering
        /// these lines breaks compilation or hands a null dependency along.
        /// </summary>
        public AfasOnlineWebservice(AfasOnlineConfig config)
        {
            _settings = config;
            _convertService = new ConvertService();
            // The HttpClient is created per instance and owned by the API client from here on.
            _apiClientAfas = new AfasApiClient(new HttpClient(), _settings);
            _lookupService = new LookupService(_apiClientAfas, _settings);
            _relationService = new AfasOnline.RelationService(_apiClientAfas, _lookupService, _settings);
            _journalEntryService = new JournalEntryService(_apiClientAfas, _relationService, _lookupService, _settings);
            Name = SoftwareService.AfasOnline_WebService;
            // Switches on the inherited validations named for VAT code, journal code and customer
            // card before any booking runs.
            Validation.EnableBtwCode();
            Validation.EnableJournalCode();
            Validation.EnableCustomerCard();
        }

        /// <summary>
        /// Awaits each rule's VAT check one after another and skips rules whose Btw is null. The
        /// combined result becomes invalid only if some check reports invalid, and it collects
        /// every failing rule's errors rather than stopping at the first.
        /// </summary>
        private async Task<Result> CheckVatCodeBookingrules(List<BookingRule> bookingRules)
        {
            Result result = new Result() { Valid = true };

            foreach (var bookingRule in bookingRules)
            {
                if (bookingRule.Btw != null)
                {
                    var vatcheck = await CheckVatCode(bookingRule.Btw.Code);

                    if (!vatcheck.Valid)
                    {
                        result.Valid = false;
                        result.Errors.AddRange(vatcheck.Errors);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Both return paths give a fresh Valid result with no errors, so any non-null code passes;
        /// the cache lookup only decides which return is taken.
        /// </summary>
        private async Task<Result> CheckVatCode(string vatcode)
        {
            Result response = new Result() { Valid = true };

            if (CheckedVatCodes.ContainsKey(vatcode))
            {
                response.Valid = true;
                return response;
            }

            return response;
        }

        /// <summary>
        /// Behaves like CheckVatCode: any non-null journal code yields a valid result, with or
        /// without a cache hit.
        /// </summary>
        private async Task<Result> CheckJournalCode(string journalCode)
        {
            Result response = new Result() { Valid = true };

            if (CheckedJournalCodes.ContainsKey(journalCode))
            {
                response.Valid = true;
                return response;
            }

            return response;
        }

        /// <summary>
        /// Checks every rule's Ledger in sequence, with no null filter, so a rule with a null
        /// Ledger reaches the dictionary lookup and throws there.
        /// </summary>
        private async Task<Result> CheckLedgerBookingrules(List<BookingRule> bookingRules)
        {
            Result result = new Result() { Valid = true };

            foreach (var bookingRule in bookingRules)
            {
                var ledgercheck = await CheckLedger(bookingRule.Ledger);
                if (!ledgercheck.Valid)
                {
                    result.Valid = false;
                    result.Errors.AddRange(ledgercheck.Errors);
                }
            }

            return result;
        }

        /// <summary>
        /// Every path returns a valid result, whatever the cache holds.
        /// </summary>
        private async Task<Result> CheckLedger(string ledger, bool customerCard = false)
        {
            Result response = new Result() { Valid = true };

            if (CheckedLedgerCodes.ContainsKey(ledger))
            {
                response.Valid = true;
                return response;
            }

            return response;
        }

        /// <summary>
        /// The only check here that can fail: a code passes only when it is already in
        /// CheckedContacts. Otherwise it returns invalid with a Dutch "customer number not found"
        /// message that includes the code, and DoChecks reads that as a cue to add the customer.
        /// </summary>
        private async Task<Result> CheckCustomer(string customerCard)
        {
            Result response = new Result() { Valid = true };

            if (CheckedContacts.ContainsKey(customerCard))
            {
                response.Valid = true;
                return response;
            }
            response.Valid = false;
            response.Errors.Add($"Klant nummer {customerCard} komt niet voor");
            return response;
        }

        private async Task<CalvadorResult<Guid>> AddCustomer(Booking booking)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid> { Valid = true };

            return response;
        }

        private async Task<CalvadorResult<Guid>> AddDocument(Booking booking)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid> { Valid = true };

            return response;
        }

        private async Task<CalvadorResult<Guid>> AddDocumentAttachment(Booking booking, Guid DocumentId)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid> { Valid = true };

            return response;
        }

        /// <summary>
        /// Starts all five checks before awaiting, then awaits them together with Task.WhenAll, so
        /// the later .Result reads never block. booking.Relation and booking.CustomerCard must be
        /// non-null, or the dictionary lookups throw.
        /// </summary>
        private async Task<Result> DoChecks(Booking booking)
        {

            Result result = new Result() { Valid = true };

            Task<Result> journalCode = CheckJournalCode(booking.JournalCode);
            Task<Result> ledgerbookingrules = CheckLedgerBookingrules(booking.BookingRules);
            Task<Result> vatcodebookingrules = CheckVatCodeBookingrules(booking.BookingRules);
            Task<Result> ledgerCustomercard = CheckLedger(booking.CustomerCard, true);
            Task<Result> ContactCustomercard = CheckCustomer(booking.Relation.Code);

            await Task.WhenAll(new List<Task>() { ledgerCustomercard, journalCode, ledgerbookingrules, vatcodebookingrules, ContactCustomercard });

            // The contact check is left out of this condition on purpose. For example, with
            // journal, ledger and VAT checks valid but an unknown contact, the code goes on to
            // AddCustomer and the booking stays valid if that succeeds.
            if (ledgerCustomercard.Result.Valid && ledgerbookingrules.Result.Valid && vatcodebookingrules.Result.Valid && journalCode.Result.Valid)
            {

                // The customer is added only after the other four checks pass, so no relation is
                // created for a booking that would be rejected anyway.
                if (!ContactCustomercard.Result.Valid)
                {
                    var addCustomercardResult = await AddCustomer(booking);
                    if (!addCustomercardResult.Valid)
                    {
                        result.Valid = false;
                        result.Errors.AddRange(addCustomercardResult.Errors);
                    }
                }
            }
            else
            {
                // On this branch the contact check's errors are not copied, so only the four code
                // checks' messages come back to the caller.
                result.Valid = false;
                result.Errors.AddRange(ledgerCustomercard.Result.Errors);
                result.Errors.AddRange(ledgerbookingrules.Result.Errors);
                result.Errors.AddRange(vatcodebookingrules.Result.Errors);
                result.Errors.AddRange(journalCode.Result.Errors);
            }



            return result;

        }

        public override async Task<Result> ValidateConfigSettings()
        {
            var response = new Result() { Valid = true };

            return response;
        }


        /// <summary>
        /// Stores the date for IHasBookDate; passing null clears it.
        /// </summary>
        public void SetBookDate(DateTime? bookDate)
        {
            BookDate = bookDate;
        }

        private async Task<CalvadorResult<Guid>> AddBooking(Booking booking)
        {
            CalvadorResult<Guid> response = new CalvadorResult<Guid>() { Valid = true };

            return response;

        }

        private async Task<Result> AddBookingAttachment(Guid bookingId, Guid documentId)
        {
            Result result = new Result() { Valid = true };

            return result;
        }

        /// <summary>
        /// Only Sales and Purchase are handled; any other BookingType falls through the switch and
        /// returns the initial valid result without posting anything. The raw AdministrationId
        /// string is passed to the converter, not the parsed CurrentAdminId.
        /// </summary>
        protected override async Task<Result> DoBookingService(Booking booking)
        {
            var bookingresult = new Result() { Valid = true };

            switch (BookingType)
            {
                case BookingType.Sales:
                    try
                    {
                        var sales = _convertService.ConvertCreateSalesJournalEntryRequest(_settings.AdministrationId, booking);
                        var result = await _journalEntryService.CreateSalesJournalEntryAsync(sales);
                        // Success is judged only by a returned JournalEntryId; a response without
                        // one counts as failed even though nothing threw. A null response throws
                        // here and is caught below.
                        if (result.JournalEntryId == null)
                        {
                            bookingresult.Valid = false;
                            bookingresult.Errors.Add("Het aanmaken van een verkoop journaalpost is niet gelukt");
                        }
                    }
                    catch (Exception e)
                    {
                        bookingresult.Valid = false;
                        // Interpolating InnerException uses its ToString, so the message carries
                        // the inner exception's type, message and stack trace; it is blank when
                        // there is no inner exception.
                        bookingresult.Errors.Add($"Er is een fout opgetreden bij het aanmaken van een verkoop journaalpost: {e.Message}, {e.InnerException}");
                    }
                    break;
                case BookingType.Purchase:
                    try
                    {
                        var purchase = _convertService.ConvertCreatePurchaseJournalEntryRequest(_settings.AdministrationId, booking);
                        // Mirrors the sales path, with the purchase converter, endpoint and
                        // messages.
                        var result = await _journalEntryService.CreatePurchaseJournalEntryAsync(purchase);
                        if (result.JournalEntryId == null)
                        {
                            bookingresult.Valid = false;
                            bookingresult.Errors.Add("Het aanmaken van een inkoop journaalpost is niet gelukt");
                        }
                    }
                    catch (Exception e)
                    {
                        bookingresult.Valid = false;
                        bookingresult.Errors.Add($"Er is een fout opgetreden bij het aanmaken van een inkoop journaalpost: {e.Message}, {e.InnerException}");
                    }
                    break;
            }


            return bookingresult;
        }

        /// <summary>
        /// Serialises with Newtonsoft defaults, so the JSON property name keeps its C# casing, as
        /// in {"AttachmentId":"..."}.
        /// </summary>
        private string CreateUpdatebookingAttachment(Guid documentId)
        {
            var update = new UpdateAttachment
            {
                AttachmentId = documentId,
            };

            return Newtonsoft.Json.JsonConvert.SerializeObject(update);
        }

        /// <summary>
        /// Purchase bookings get Type "20" and every other booking type gets "10", based on the
        /// instance's BookingType and not on the booking passed in.
        /// </summary>
        private string CreateDocument(Booking b)
        {
            var document = new Document()
            {
                Subject = b.Description,
                Type = BookingType == BookingType.Purchase ? "20" : "10",
            };

            // When the relation code is not cached, Account keeps its default Guid and is still
            // written to the JSON.
            if (CheckedContacts.ContainsKey(b.Relation.Code))
            {
                document.Account = CheckedContacts[b.Relation.Code];
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(document);
        }

        /// <summary>
        /// The file name is the description plus ".pdf", so "Invoice 42" becomes "Invoice 42.pdf"
        /// and a null description gives ".pdf". A null Attachment makes ToBase64String throw, and
        /// Base64 grows the payload by a third: 300 bytes become 400 characters.
        /// </summary>
        private string CreateDocumentAttachment(Booking b, Guid documentId)
        {
            var doc = new DocumentAttachment()
            {
                FileName = b.Description + ".pdf",
                Attachment = Convert.ToBase64String(b.Attachment),
                Document = documentId
            };

            return Newtonsoft.Json.JsonConvert.SerializeObject(doc);
        }

        /// <summary>
        /// Uses the bookingtype parameter, not the BookingType property. AddressLine1 joins street
        /// and house number with a space, so "Main St" and "12" give "Main St 12", and a null part
        /// leaves a trailing or leading space.
        /// </summary>
        private string Createaccountant(Relation relation, BookingType bookingtype)
        {
            var accountant = new Accountant
            {
                City = relation.City,
                Code = relation.Code,
                AddressLine1 = relation.Street + " " + relation.HouseNumber,
            };

            // A null zip code is written as an empty string, while the other copied fields stay
            // null when the relation has none.
            accountant.AddressLine2 = relation.ZipCode ?? "";
            accountant.Email = relation.Email;
            accountant.Name = relation.Name;
            accountant.Phone = relation.Telephone;
            accountant.SearchCode = relation.SearchCode;
            accountant.Country = relation.Country;

            // Purchase marks the relation as a supplier and leaves Status null; any other type
            // leaves IsSupplier false and sets Status to "C".
            if (bookingtype == BookingType.Purchase)
            {
                accountant.IsSupplier = true;
            }
            else
            {
                accountant.Status = "C";
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(accountant);


        }

        /// <summary>
        /// InvoiceNumber must be an integer string: "00123" becomes 123 while Reference keeps
        /// "00123", and "INV7" throws FormatException. AdministrationId here is the parsed Guid,
        /// which is Guid.Empty when the setting does not parse.
        /// </summary>
        private string CreatePurchaseBooking(Booking booking)
        {
            var body = new AfasOnlinePurchaseBooking()
            {
                AdministrationId = CurrentAdminId,
                InvoiceNumber = int.Parse(booking.InvoiceNumber),
                Reference = booking.InvoiceNumber,
                PaymentCondition = booking.PaymentCondition,
            };
            // Without a due date the property keeps DateTime.MinValue and is serialised as such;
            // InvoiceDate is never assigned, so it always carries that default.
            if (booking.DueDate.HasValue)
            {
                body.DueDate = booking.DueDate.Value;
            }
            if (CheckedContacts.ContainsKey(booking.Relation.Code))
            {
                body.RelationId = CheckedContacts[booking.Relation.Code];
            }
            foreach (var bookingRule in booking.BookingRules)
            {
                var line = new AfasOnlinePurchaseBookingLine();
                // VAT stays 0 when the rule has no Btw or no Btw price, so a missing VAT amount
                // and a zero VAT amount produce the same line.
                if (bookingRule.Btw?.Price != null)
                {
                    line.AmountVat = Convert.ToDouble(bookingRule.Btw.Price.Value);
                }
                line.Description = booking.Description;
                // A ledger code that is not cached leaves LedgerAccountId as an empty Guid instead
                // of failing.
                if (CheckedLedgerCodes.ContainsKey(bookingRule.Ledger))
                {
                    line.LedgerAccountId = CheckedLedgerCodes[bookingRule.Ledger];
                }
                // PriceExclusive must have a value; reading .Value on an empty nullable throws
                // InvalidOperationException and aborts the whole body.
                line.AmountExcludingVat = Convert.ToDouble(bookingRule.PriceExclusive.Value);
                body.InvoiceLine.Add(line);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(body);
        }

        /// <summary>
        /// InvoiceDate must have a value, and the reporting period and year come from it, so an
        /// invoice dated in March gives ReportingPeriod 3. EntryNumber and InvoiceNumber both parse
        /// the same string, so a non-numeric invoice number throws FormatException.
        /// </summary>
        private string CreateSalesBooking(Booking booking)
        {
            var body = new AfasOnlineSalesBooking
            {
                EntryNumber = int.Parse(booking.InvoiceNumber),
                ReportingPeriod = booking.InvoiceDate.Value.Month,
                ReportingYear = booking.InvoiceDate.Value.Year,
                Journal = booking.JournalCode,
                InvoiceNumber = int.Parse(booking.InvoiceNumber),
                EntryDate = booking.InvoiceDate.Value,
                Description = booking.Description
            };

            if (CheckedContacts.ContainsKey(booking.Relation.Code))
            {
                body.Customer = CheckedContacts[booking.Relation.Code];
            }
            foreach (var bookingRule in booking.BookingRules)
            {
                // Sales lines reuse the purchase line type, because
                // AfasOnlineSalesBooking.SalesEntryLines is declared with it.
                var line = new AfasOnlinePurchaseBookingLine();
                if (bookingRule.Btw?.Price != null)
                {
                    line.AmountVat = Convert.ToDouble(bookingRule.Btw.Price.Value);
                }
                // A line gets the booking description only when its rule has a project code;
                // otherwise Description stays null.
                if (!string.IsNullOrEmpty(bookingRule.ProjectCode))
                {
                    line.Description = booking.Description;
                }
                if (CheckedLedgerCodes.ContainsKey(bookingRule.Ledger))
                {
                    line.LedgerAccountId = CheckedLedgerCodes[bookingRule.Ledger];
                }
                line.AmountExcludingVat = Convert.ToDouble(bookingRule.PriceExclusive.Value);

                body.SalesEntryLines.Add(line);
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(body);
        }

        public class Attachment
        {
            public Guid AttachmentId { get; set; } = Guid.Empty;
        }

        /// <summary>
        /// Newtonsoft writes enums as their numbers unless a StringEnumConverter is configured, so
        /// the declared order fixes the values: organisation 0, person 1, unknown 2.
        /// </summary>
        public enum RelationType
        {
            organisation,
            person,
            unknown
        }

        /// <summary>
        /// Declaration order fixes the underlying values from creditcard 0 through unknown 6, and
        /// unknown is the default used by the entry classes.
        /// </summary>
        public enum PaymentMethod
        {
            creditcard,
            directdebit,
            debetcard,
            cash,
            ideal,
            banktransfer,
            unknown
        }

        public enum VatType
        {
            high,
            low,
            zero
        }

        /// <summary>
        /// Unlike AfasOnlinePurchaseBooking, this shape uses string ids and float amounts, so the
        /// two cannot be swapped without converting.
        /// </summary>
        public class PurchaseJournalEntry
        {
            public string AdministrationId { get; set; } = string.Empty;
            public string InvoiceNumber { get; set; } = string.Empty;
            public RelationType RelationType { get; set; } = RelationType.unknown;
            public string RelationId { get; set; } = string.Empty;
            public DateTime InvoiceDate { get; set; }
            public DateTime DueDate { get; set; }
            public PaymentMethod PaymentMethod { get; set; } = PaymentMethod.unknown;
            public List<Attachment> Attachment { get; set; } = new List<Attachment>();
            public List<PurchaseInvoiceLine> InvoiceLine { get; set; } = new List<PurchaseInvoiceLine>();
        }

        public class PurchaseInvoiceLine
        {
            public string Description { get; set; } = string.Empty;
            public string LedgerAccountId { get; set; }
            public float AmountExcludingVat { get; set; }
            public VatType VatType { get; set; }
            /// <summary>
            /// Starts as float.NaN rather than 0, so an unassigned VAT amount does not look like a
            /// zero amount.
            /// </summary>
            public float AmountVat { get; set; } = float.NaN;
        }
        public class SalesJournalEntry
        {
            public string AdministrationId { get; set; } = string.Empty;
            public string InvoiceNumber { get; set; } = string.Empty;
            public RelationType RelationType { get; set; } = RelationType.unknown;
            public string RelationId { get; set; } = string.Empty;
            public DateTime InvoiceDate { get; set; }
            public DateTime DueDate { get; set; }
            public string Description { get; set; } = string.Empty;
            public PaymentMethod PaymentMethod { get; set; } = PaymentMethod.unknown;
            public List<Attachment> Attachment { get; set; } = new List<Attachment>();
            public List<SalesInvoiceLine> InvoiceLine { get; set; } = new List<SalesInvoiceLine>();
        }

        public class SalesInvoiceLine
        {
            public string Description { get; set; } = string.Empty;
            public string LedgerAccountId { get; set; }
            public float AmountExcludingVat { get; set; }
            public VatType VatType { get; set; }
            public float AmountVat { get; set; } = float.NaN;
        }

        /// <summary>
        /// Each relation is handled on its own: an exception or an empty id for one relation adds a
        /// Dutch error and the loop goes on with the rest. An empty list returns valid with no
        /// errors, and a null list throws NullReferenceException at the foreach.
        /// </summary>
        public async Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            FileResult result = new FileResult() { Valid = true };

            foreach (var rel in relations)
            {
                try
                {
                    var getOrCreateRelation = await _relationService.GetOrCreateRelationAsync(rel);
                    // A null or empty id from the relation service counts as failure, and the
                    // message names the relation's name and code to help tracing.
                    if (string.IsNullOrEmpty(getOrCreateRelation))
                    {
                        result.Valid = false;
                        result.Errors.Add("Er is iets misgegaan bij vinden of aanmaken van relatie: " + rel.Name + " met code " + rel.Code);
                    }
                }
                catch (Exception e)
                {
                    result.Valid = false;
                    result.Errors.Add("Er is iets misgegaan bij vinden of aanmaken van relatie, reden: " + e.Message);
                }
            }

            return result;
        }

        public class Organisation
        {
            public string Name { get; set; } = string.Empty;
            public string Id { get; set; }
            public string CocNumber { get; set; }
            public string VatNumber { get; set; }
            public string RelationId { get; set; }
            public string ExternalId { get; set; }
            public string EmailAddress { get; set; }
            public bool IsArchived { get; set; }
        }
        public class Person
        {
            public string LastName { get; set; } = string.Empty;
            public string RelationId { get; set; }
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string ExternalId { get; set; }
            public string EmailAddress { get; set; }
            public string PhoneNumber { get; set; }
            /// <summary>
            /// Nested Address and BankAccount objects are left null unless assigned, and
            /// serialisation writes them as null.
            /// </summary>
            public Address Address { get; set; }
            public BankAccount BankAccount { get; set; }
        }
        public class Address
        {
            public string Street { get; set; } = string.Empty;
            public string PostalCode { get; set; } = string.Empty;
            public string CityName { get; set; } = string.Empty;
            public string CountryCode { get; set; } = string.Empty;
            /// <summary>
            /// The house number is a nullable int, with any suffix kept apart in
            /// HouseNumberAddition, so a value like "12a" must be split before it is stored.
            /// </summary>
            public int? HouseNumber { get; set; }
            public string HouseNumberAddition { get; set; }
        }
        public class BankAccount
        {
            public string AccountNumber { get; set; } = string.Empty;
            public string AccountHolderName { get; set; } = string.Empty;
        }

        #region updateAttachment
        public class UpdateAttachment
        {
            public Guid AttachmentId { get; set; }
        }
        #endregion



        #region document

        public class Document
        {
            public string Subject { get; set; }

            public string Type { get; set; }

            /// <summary>
            /// A Guid, not a nullable one, so a document without a cached relation still carries
            /// the empty Guid.
            /// </summary>
            public Guid Account { get; set; }
        }

        #endregion

        #region documentattachment

        public class DocumentAttachment
        {
            public string Attachment { get; set; }

            public Guid Document { get; set; }

            public string FileName { get; set; }
        }

        #endregion


        #region accountant

        public class Accountant
        {
            public string AddressLine1 { get; set; }

            public string AddressLine2 { get; set; }

            public string ChamberOfCommerce { get; set; }

            public string City { get; set; }

            public string Code { get; set; }

            public string Email { get; set; }

            public string Name { get; set; }

            public string SearchCode { get; set; }

            public string Phone { get; set; }

            public bool IsSupplier { get; set; }

            public string Status { get; set; }

            public string Country { get; set; }

        }

        #endregion

        /// <summary>
        /// The payload built by CreatePurchaseBooking. Attachments starts empty and is never filled
        /// by the builder, and RelationType, PlannedPaymentDate and PaymentMethod keep their
        /// defaults.
        /// </summary>
        public class AfasOnlinePurchaseBooking
        {
            public Guid AdministrationId { get; set; }

            public int InvoiceNumber { get; set; }

            public string Reference { get; set; }

            public string RelationType { get; set; }

            public Guid RelationId { get; set; }

            public DateTime InvoiceDate { get; set; }

            public DateTime DueDate { get; set; }

            public DateTime? PlannedPaymentDate { get; set; }

            public string PaymentMethod { get; set; }

            public string PaymentCondition { get; set; }

            public List<UpdateAttachment> Attachments { get; set; } = new List<UpdateAttachment>();

            public List<AfasOnlinePurchaseBookingLine> InvoiceLine { get; set; } = new List<AfasOnlinePurchaseBookingLine>();
        }

        /// <summary>
        /// VatType and VatCalculation are never set by either builder, so they serialise as null.
        /// </summary>
        public class AfasOnlinePurchaseBookingLine
        {
            public string Description { get; set; }

            public Guid LedgerAccountId { get; set; }

            public double AmountExcludingVat { get; set; }

            public double AmountVat { get; set; }

            public string VatType { get; set; }

            public string VatCalculation { get; set; }
        }

        /// <summary>
        /// Unlike the purchase body, this carries no administration id; Customer takes the relation
        /// Guid only when the relation code is cached.
        /// </summary>
        public class AfasOnlineSalesBooking
        {
            public string Description { get; set; }

            public DateTime EntryDate { get; set; }

            public int EntryNumber { get; set; }

            public int InvoiceNumber { get; set; }

            public int ReportingPeriod { get; set; }

            public int ReportingYear { get; set; }

            public string Journal { get; set; }

            public Guid Customer { get; set; }

            public List<AfasOnlinePurchaseBookingLine> SalesEntryLines { get; set; } = new List<AfasOnlinePurchaseBookingLine>();
        }


        /// <summary>
        /// Response shapes for relation calls. They are private, so only this class can deserialise
        /// into them.
        /// </summary>
        private class OrganisationData
        {
            public string RelationId { get; set; }

            public List<AddressData> Addresses { get; set; }

            public List<BankAccountData> BankAccounts { get; set; }
        }
        private class AddressData
        {
            public string AddressId { get; set; }

            public string AddressDescription { get; set; }
        }
        private class BankAccountData
        {
            public string AccountNumberId { get; set; }

            public string AccountNumber { get; set; }
        }

        /// <summary>
        /// Result, Data and Errors sit side by side, so a caller has to inspect Result or Errors
        /// before trusting Data, which may be null.
        /// </summary>
        private class OrganisationResponse
        {
            public string Result { get; set; }

            public OrganisationData Data { get; set; }

            public List<string> Errors { get; set; }
        }

        /// <summary>
        /// The list of organisations is held in the property named Result, next to a tracking token
        /// that is returned with it.
        /// </summary>
        private class OrganisationsResponse
        {
            public string TrackingToken { get; set; }

            public List<Organisation> Result { get; set; }
        }

    }
}
