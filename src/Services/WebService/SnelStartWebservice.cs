/*
 * Posts a sales or purchase booking to a remote accounting API through B2BClient, after resolving
 * the booking's relation and each ledger number to the API's Guid identifiers. DoBookingService
 * runs Check first. Check loads the country list once, then looks up or creates the relation while
 * it looks up the ledgers. The results land in instance fields (_customerCode, _validLedgercode,
 * _languageCodes) that CreateSalesBooking and CreatePurchaseBooking read afterwards, so Check must
 * finish before either builder runs. The built model is sent, the created booking's Guid becomes
 * the result, and an attachment is then uploaded against that Guid. A non-success HTTP status at
 * any step is reported as Valid false plus error strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SnelStart.B2B.V2.Client;
using SnelStart.B2B.V2.Client.Operations;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Utilities;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// The inherited BookingType picks the sales or purchase path throughout. Only Sales and
    /// Purchase build and send a booking.
    /// </summary>
    class SnelStartWebservice : BookingService, IWebService, IHasSendAttachment, IHasOpenInvoices
    {
        /// <summary>
        /// Created once in the constructor and shared by every request this instance makes.
        /// </summary>
        private readonly B2BClient _snelstartClient;
        /// <summary>
        /// Passed to Config together with the koppelsleutel given to the constructor.
        /// </summary>
        private readonly string _subscriptionKey = "YOUR_SNELSTART_SUBSCRIPTION_KEY";
        /// <summary>
        /// Ledger number to ledger Guid, filled by GetLedgerCodeAsync. Entries are never removed,
        /// so they carry over to later bookings on the same instance.
        /// </summary>
        private readonly Dictionary<string, Guid> _validLedgercode;
        /// <summary>
        /// Country code to country Guid, filled once by GetLanguagesAsync with codes exactly as the
        /// API returns them. The default comparer is case-sensitive, and AddCustomerAsync looks up
        /// the upper-cased relation.Country, so a match needs the stored code to be upper-case.
        /// </summary>
        private readonly Dictionary<string, Guid> _languageCodes;
        /// <summary>
        /// Written by CheckCustomerCodeAsync during each Check and read by both booking builders,
        /// so it always holds the relation of the most recently checked booking.
        /// </summary>
        private Guid _customerCode;

        /// <summary>
        /// Only builds the client and empty caches; no request is sent until a booking or
        /// validation runs.
        /// </summary>
        public SnelStartWebservice(string koppelsleutel)
        {
            Name = SoftwareService.snelstart_WebService;
            var config = new Config(_subscriptionKey, koppelsleutel);
            _snelstartClient = new B2BClient(config);
            _validLedgercode = new Dictionary<string, Guid>();
            _languageCodes = new Dictionary<string, Guid>();
        }

        /// <summary>
        /// Valid is set true without inspecting anything AuthorizeAsync returns, so this result
        /// only tells that the awaited call completed.
        /// </summary>
        public override async Task<Result> ValidateConfigSettings()
        {
            await _snelstartClient.AuthorizeAsync();
            return new Result { Valid = true };
        }

        /// <summary>
        /// Runs Check, builds and sends the model for the current BookingType, then uploads the
        /// attachment. Errors from every failed step are merged into one CalvadorResult whose
        /// Result is the created booking's Guid.
        /// </summary>
        protected async override Task<Result> DoBookingService(Booking booking)
        {
            // Starts Valid and is flipped to false by any failed step, which also appends that
            // step's errors.
            var bookingResult = new CalvadorResult<Guid> { Valid = true };
            // Must run before the builders, because they read _customerCode and _validLedgercode,
            // which only Check fills.
            var result = await Check(booking);

            if (result.Valid)
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        var verkoopBoekingModel = CreateSalesBooking(booking);
                        var salesbookingRegelModelResult = await SendSalesBookingAsync(verkoopBoekingModel);

                        if (!salesbookingRegelModelResult.Valid)
                        {
                            bookingResult.Valid = false;
                            bookingResult.Errors.AddRange(salesbookingRegelModelResult.Errors);
                            // Leaves Result at its default Guid, and the Valid false set above
                            // stops the attachment step.
                            break;
                        }

                        bookingResult.Result = salesbookingRegelModelResult.Result;
                        break;
                    case BookingType.Purchase:
                        // Same flow as the sales case, using the purchase model and endpoint.
                        var purchaseBoekingModel = CreatePurchaseBooking(booking);
                        var purchaseBookingResult = await SendPurchaseBookingAsync(purchaseBoekingModel);

                        if (!purchaseBookingResult.Valid)
                        {
                            bookingResult.Valid = false;
                            bookingResult.Errors.AddRange(purchaseBookingResult.Errors);
                            break;
                        }

                        bookingResult.Result = purchaseBookingResult.Result;
                        break;
                }
            }
            else
            {
                bookingResult.Valid = false;
                bookingResult.Errors.AddRange(result.Errors);
            }

            // The attachment is sent only after the booking succeeds, because it needs the created
            // booking's Guid as ParentIdentifier.
            if (bookingResult.Valid)
            {
                if (booking.Attachment != null)
                {
                    var attachmentResult = await SendAttachment(bookingResult.Result, booking);
                    if (!attachmentResult.Valid)
                    {
                        bookingResult.Valid = false;
                        bookingResult.Errors.AddRange(attachmentResult.Errors);
                    }
                }
            }

            return bookingResult;
        }

        /// <summary>
        /// Uploads booking.Attachment to the sales or purchase attachment endpoint, linked to the
        /// booking Guid. For InvoiceNumber "A17" the file name becomes "factuurA17.pdf".
        /// </summary>
        private async Task<Result> SendAttachment(Guid boekingid, Booking booking)
        {
            Result bookingResult = new Result { Valid = true };

            if (BookingType == BookingType.Sales)
            { 
                var client = _snelstartClient.VerkoopboekingBijlages;

                var body = new VerkoopBoekingBijlageContentModel
                {
                    ParentIdentifier = boekingid,
                    FileName = "factuur" + booking.InvoiceNumber + ".pdf",
                    Content = booking.Attachment
                };

                var attachmentResponse = await client.CreateAsync(body);


                // Only 201 Created counts as success; any other status, including 200, is an error
                // carrying the response body.
                if (attachmentResponse.HttpStatusCode != HttpStatusCode.Created)
                {
                    bookingResult.Errors.Add("Fout bij webservice bij versturen bijlage " + attachmentResponse.ResponseBody);
                    bookingResult.Valid = false;
                }
            }
            else    
            {
                // Reached for every BookingType other than Sales.
                var client = _snelstartClient.InkoopboekingBijlages;

                var body = new InkoopBoekingBijlageContentModel
                {
                    ParentIdentifier = boekingid,
                    FileName = "factuur" + booking.InvoiceNumber + ".pdf",
                    Content = booking.Attachment
                };

                var attachmentResponse = await client.CreateAsync(body);


                if (attachmentResponse.HttpStatusCode != HttpStatusCode.Created)
                {
                    bookingResult.Errors.Add("Fout bij webservice bij versturen bijlage " + attachmentResponse.ResponseBody);
                    bookingResult.Valid = false;
                }
            }

            return bookingResult;
        }

        /// <summary>
        /// Maps a Booking to a purchase model with one ledger line per booking rule and one VAT
        /// entry per rule that has Btw. InvoicePrice, InvoiceDate, each PriceExclusive and each
        /// Btw.Price are read through .Value, so they are expected to be set.
        /// </summary>
        private InkoopboekingModel CreatePurchaseBooking(Booking booking)
        {
            // Leverancier starts empty; its Id is filled from _customerCode once all lines are
            // built.
            var inkoopboekingModel = new InkoopboekingModel
            {
                Leverancier = new RelatieIdentifierModel(),
                Factuurbedrag = booking.InvoicePrice.Value,
                Factuurdatum = booking.InvoiceDate.Value,
                Factuurnummer = booking.InvoiceNumber,
                Boekstuk = booking.BookNumber,
                Omschrijving = booking.Description
            };

            var btwList = new List<BtwBoekingModel>();
            var boekingsregelList = new List<InkoopboekingRegelModel>();

            foreach (var bookingrule in booking.BookingRules)
            {
                var boekingsRegel = new InkoopboekingRegelModel
                {
                    Grootboek = new GrootboekIdentifierModel(),
                };

                if (bookingrule.Btw != null)
                {
                    var btwModel = new BtwBoekingModel();
                    // The VAT code string is parsed as an integer and cast to the enum. A
                    // non-numeric code leaves BtwSoort at its default value, and a number that
                    // matches no case below reaches the default branch.
                    if (int.TryParse(bookingrule.Btw.Code, out var n))
                    {
                        btwModel.BtwSoort = (BtwBoekingSoortModel)n;
                    }
                    // Copies the VAT kind onto the line's BtwSoort. The Verlegging kinds and
                    // OverigInbegrepen leave the line's BtwSoort unset, and unmatched values fall
                    // back to Hoog.
                    switch (btwModel.BtwSoort)
                    {
                        case BtwBoekingSoortModel.Hoog:
                            boekingsRegel.BtwSoort = BtwSoortModel.Hoog;
                        break;
                        case BtwBoekingSoortModel.Geen:
                            boekingsRegel.BtwSoort = BtwSoortModel.Geen;
                            break;
                        case BtwBoekingSoortModel.HoogGereduceerd:
                            boekingsRegel.BtwSoort = BtwSoortModel.HoogGereduceerd;
                            break;
                        case BtwBoekingSoortModel.Laag:
                            boekingsRegel.BtwSoort = BtwSoortModel.Laag;
                            break;
                        case BtwBoekingSoortModel.VerleggingHoog:
                            break;
                        case BtwBoekingSoortModel.VerleggingLaag:
                            break;
                        case BtwBoekingSoortModel.VerleggingGeen:
                            break;
                        case BtwBoekingSoortModel.OverigInbegrepen:
                            break;
                        default:
                            boekingsRegel.BtwSoort = BtwSoortModel.Hoog;
                            break;
                    }

                    // The VAT entry carries the rule's own VAT amount, while the line below
                    // carries the amount exclusive of VAT.
                    btwModel.BtwBedrag = bookingrule.Btw.Price.Value;
                    btwList.Add(btwModel);
                }

                boekingsRegel.Bedrag = bookingrule.PriceExclusive.Value;
                // Every line gets the booking-level description, not one per rule.
                boekingsRegel.Omschrijving = booking.Description;
                // Check passes only when every rule's Ledger resolved into the cache, so the key
                // is present here. Without it, FirstOrDefault would return the default pair and
                // give Guid.Empty.
                boekingsRegel.Grootboek.Id = _validLedgercode.FirstOrDefault(x => x.Key == bookingrule.Ledger).Value;

                boekingsregelList.Add(boekingsRegel);
            }

            inkoopboekingModel.Btw = btwList.ToArray();
            inkoopboekingModel.Boekingsregels = boekingsregelList.ToArray();

            // Holds the relation that Check just looked up or created as a supplier.
            inkoopboekingModel.Leverancier.Id = _customerCode;

            return inkoopboekingModel;
        }

        /// <summary>
        /// Sends the purchase model; only 201 Created yields the new booking's Id, and any other
        /// status becomes an error with the response body.
        /// </summary>
        private async Task<CalvadorResult<Guid>> SendPurchaseBookingAsync(InkoopboekingModel inkoopBoekingModel)
        {
            var response = new CalvadorResult<Guid> { Valid = true };
            var result = await _snelstartClient.Inkoopboekingen.CreateAsync(inkoopBoekingModel);

            if (result.HttpStatusCode == HttpStatusCode.Created)
            {
                response.Result = result.Result.Id;
                return response;
            }
            else
            {
                response.Errors.Add("Fout bij webservice aanmaken inkoopboeking "+result.ResponseBody);
                response.Valid = false;
                return response;
            }
        }

        /// <summary>
        /// Mirrors CreatePurchaseBooking with the sales model types, putting the relation in Klant
        /// instead of Leverancier.
        /// </summary>
        private VerkoopBoekingModel CreateSalesBooking(Booking booking)
        {
            var verkoopBoekingModel = new VerkoopBoekingModel
            {
                Klant = new RelatieIdentifierModel(),
                Factuurbedrag = booking.InvoicePrice.Value,
                Factuurdatum = booking.InvoiceDate.Value,
                Factuurnummer = booking.InvoiceNumber,
                Boekstuk = booking.BookNumber,
                Omschrijving = booking.Description
            };

            var btwList = new List<VerkoopBoekingBtwRegelModel>();
            var boekingsregelList = new List<VerkoopBoekingRegelModel>();

            foreach (var bookingrule in booking.BookingRules)
            {
                var boekingsRegel = new VerkoopBoekingRegelModel
                {
                    Grootboek = new GrootboekIdentifierModel()
                };

                if (bookingrule.Btw != null)
                {
                    var btwModel = new VerkoopBoekingBtwRegelModel();

                    // As in the purchase builder, a non-numeric code keeps the default BtwSoort
                    // and unmatched numbers fall to the default branch.
                    if (int.TryParse(bookingrule.Btw.Code, out var n))
                    {
                        btwModel.BtwSoort = (VerkoopBoekingBtwSoortModel)n;
                    }

                    // Same mapping as for purchases: the Verlegging kinds and OverigInbegrepen
                    // leave the line's BtwSoort unset, and unmatched values become Hoog.
                    switch (btwModel.BtwSoort)
                    {
                        case VerkoopBoekingBtwSoortModel.Hoog:
                            boekingsRegel.BtwSoort = BtwSoortModel.Hoog;
                            break;
                        case VerkoopBoekingBtwSoortModel.Geen:
                            boekingsRegel.BtwSoort = BtwSoortModel.Geen;
                            break;
                        case VerkoopBoekingBtwSoortModel.HoogGereduceerd:
                            boekingsRegel.BtwSoort = BtwSoortModel.HoogGereduceerd;
                            break;
                        case VerkoopBoekingBtwSoortModel.Laag:
                            boekingsRegel.BtwSoort = BtwSoortModel.Laag;
                            break;
                        case VerkoopBoekingBtwSoortModel.OverigInbegrepen:
                            break;
                        case VerkoopBoekingBtwSoortModel.VerleggingHoog:
                            break;
                        case VerkoopBoekingBtwSoortModel.VerleggingLaag:
                            break;
                        case VerkoopBoekingBtwSoortModel.VerleggingGeen:
                            break;
                        default:
                            boekingsRegel.BtwSoort = BtwSoortModel.Hoog;
                            break;
                    }

                    btwModel.BtwBedrag = bookingrule.Btw.Price.Value;
                    btwList.Add(btwModel);
                }

                boekingsRegel.Bedrag = bookingrule.PriceExclusive.Value;
                boekingsRegel.Omschrijving = booking.Description;
                // Resolved the same way as in the purchase builder, from the cache that Check
                // filled.
                boekingsRegel.Grootboek.Id = _validLedgercode.FirstOrDefault(x => x.Key == bookingrule.Ledger).Value;

                boekingsregelList.Add(boekingsRegel);
            }
                

            verkoopBoekingModel.Btw = btwList.ToArray();
            verkoopBoekingModel.Boekingsregels = boekingsregelList.ToArray();

            // Set last so the relation found or created by the preceding Check is used.
            verkoopBoekingModel.Klant.Id = _customerCode;
            return verkoopBoekingModel;

        }

        /// <summary>
        /// Sends the sales model; only 201 Created yields the new booking's Id.
        /// </summary>
        private async Task<CalvadorResult<Guid>> SendSalesBookingAsync(VerkoopBoekingModel verkoopBoekingModel)
        {
            var response = new CalvadorResult<Guid> { Valid = true };
            var result = await _snelstartClient.Verkoopboekingen.CreateAsync(verkoopBoekingModel);

            if (result.HttpStatusCode == HttpStatusCode.Created)
            {
                response.Result = result.Result.Id;
                return response;
            }
            else
            {
                response.Errors.Add("Fout bij webservice aanmaken verkoopboeking " + result.ResponseBody);
                response.Valid = false;
                return response;
            }
        }

        /// <summary>
        /// Resolves the booking's relation to a Guid by looking it up and, if the lookup fails for
        /// any reason, creating it. Either result is stored in _customerCode.
        /// </summary>
        private async Task<Result> CheckCustomerCodeAsync(Relation relation)
        {
            var response = new Result() { Valid = true };

            var result = await GetCustomerCodeAsync(relation);
            if (result.Valid)
            {
                _customerCode = result.Result;
            }
            else
            {
                // Lookup errors are kept even when the creation below succeeds, so the result can
                // be Valid while still holding errors.
                foreach (var error in result.Errors)
                {
                    response.Errors.Add(error);
                }

                //Customer not exists
                var addcustomerResult = await AddCustomerAsync(relation);
                // Only a failed creation makes the whole check invalid.
                if (addcustomerResult.Valid)
                {
                    _customerCode = addcustomerResult.Result;
                }
                else
                {
                    foreach (var error in addcustomerResult.Errors)
                    {
                        response.Errors.Add(error);
                    }
                    response.Valid = false;
                }
            }

            return response;
        }
                
        /// <summary>
        /// Searches relations by kind and code and succeeds only on exactly one match. A request
        /// failure, no match and several matches all report as invalid, and each makes
        /// CheckCustomerCodeAsync try to create the relation.
        /// </summary>
        private async Task<CalvadorResult<Guid>> GetCustomerCodeAsync(Relation relation)
        {
            var response = new CalvadorResult<Guid> { Valid = true};
            var relatieSoort = string.Empty;
            // Any other BookingType leaves relatieSoort empty, so the filter compares against ''.
            switch (BookingType)
            {
                case BookingType.Sales:
                    relatieSoort = "Klant";
                    break;
                case BookingType.Purchase:
                    relatieSoort = "Leverancier";
                    break;
            }
            // For Sales and code "1001" this becomes "$filter=Relatiesoort/any(r:r eq 'Klant') and
            // Relatiecode eq 1001".
            var options = "$filter=Relatiesoort/any(r:r eq '"+relatieSoort+"') and Relatiecode eq " + ToFilterNumber(relation.Code);

            var result = await _snelstartClient.Relaties.GetAsync(options);
            if (result.HttpStatusCode == HttpStatusCode.OK)
            {
                // Zero and several matches are treated alike and both produce the same error text.
                if (result.Result.Length == 0 || result.Result.Length > 1)
                {
                    response.Valid = false;
                    response.Errors.Add("Klant bestaat niet");
                }
                else
                {
                    response.Result = result.Result[0].Id;
                }
            }
            else
            {
                response.Valid = false;
                response.Errors.Add("fout bij webservice opvragen klantcode "+ result.ResponseBody);
            }

            return response;
        }

        /// <summary>
        /// Creates the relation after resolving its country. The country must be non-null, since
        /// ToUpper is called on it, and it must be found in _languageCodes, which GetLanguagesAsync
        /// fills during Check.
        /// </summary>
        private async Task<CalvadorResult<Guid>> AddCustomerAsync(Relation relation)
        {
            var response = new CalvadorResult<Guid> { Valid = true };

            var relatieModel = CreateCustomer(relation);
            // An unknown country returns an error without calling the create endpoint.
            if (_languageCodes.ContainsKey(relation.Country.ToUpper()))
            {
                relatieModel.VestigingsAdres.Land = new LandIdentifierModel { Id = _languageCodes[relation.Country.ToUpper()] };
            }
            else
            {
                response.Valid = false;
                response.Errors.Add("Fout bij webservice aanmaken klant ongeldige landcode");
                return response;
            }
            var result = await _snelstartClient.Relaties.CreateAsync(relatieModel);

            // Only 201 Created yields the new relation's Id.
            if (result.HttpStatusCode == HttpStatusCode.Created)
            {
                response.Result = result.Result.Id ;
                return response;
            }
            else
            {
                response.Errors.Add("Fout bij webservice aanmaken klant "+result.ResponseBody);
                response.Valid = false;
                return response;
            }
        }

        /// <summary>
        /// Builds the relation model with identical correspondence and business addresses. The
        /// street and house number are joined with a space, so "Main" and "12" become "Main 12".
        /// City and Name are passed through SetMaxLenght with 50, and WebsiteUrl with 100.
        /// </summary>
        private RelatieModel CreateCustomer(Relation relation)
        {
            var relatieModel = new RelatieModel
            {
                RelatieSoort = new List<string>(),
                CorrespondentieAdres = new AdresModel
                {
                    Contactpersoon = relation.ContactPerson,
                    Plaats = relation.City.SetMaxLenght(50),
                    Postcode = relation.ZipCode,
                    Straat = relation.Street+" "+relation.HouseNumber
                },
                VestigingsAdres = new AdresModel
                {
                    Contactpersoon = relation.ContactPerson,
                    Plaats = relation.City.SetMaxLenght(50),
                    Postcode = relation.ZipCode,
                    Straat = relation.Street+" "+relation.HouseNumber
                },
                Relatiecode = int.TryParse(relation.Code, out var n) ? n : 0,
                Naam = relation.Name.SetMaxLenght(50),
                ModifiedOn = DateTime.Now,
                Telefoon = relation.Telephone,
                MobieleTelefoon = relation.Mobile,
                Email = relation.Email,
                BtwNummer = !string.IsNullOrEmpty(relation.VatNumber) && relation.VatNumber.Contains(".") ? relation.VatNumber.Replace(".", "") : relation.VatNumber,
                Nonactief = false,
                KvkNummer = relation.Kvk,
                UblBestandAlsBijlage = false,
                Memo = "",
                Iban = relation.Iban,
                Bic = relation.Bic,
                WebsiteUrl = relation.WebsiteUrl.SetMaxLenght(100)
            };

            // Uses the same relation kind that GetCustomerCodeAsync filters on, so a later lookup
            // with the same code and BookingType can find this relation.
            switch (BookingType)
            {
                case BookingType.Sales:
                    relatieModel.RelatieSoort.Add("Klant");
                    break;
                case BookingType.Purchase:
                    relatieModel.RelatieSoort.Add("Leverancier");
                    break;
            }

            return relatieModel;
        }

        /// <summary>
        /// Sends one request per booking rule, including repeated ledgers and ones already cached.
        /// It keeps going after failures so that all errors are collected. A ledger is cached only
        /// when exactly one match comes back.
        /// </summary>
        private async Task<Result> GetLedgerCodeAsync(List<BookingRule> bookingRules)
        {
            var response = new Result { Valid = true };

            foreach (var bookingrule in bookingRules)
            {
                // Ledger "8000" gives "$filter=Nummer eq 8000"; a non-numeric value such as
                // "8000A" is quoted as '8000A'.
                var options = "$filter=Nummer eq " + ToFilterNumber(bookingrule.Ledger);

                var result = await _snelstartClient.Grootboeken.GetAsync(options);

                if (result.HttpStatusCode == HttpStatusCode.OK)
                {
                    if (result.Result.Length == 0 || result.Result.Length > 1)
                    {
                        response.Valid = false;
                        response.Errors.Add(bookingrule.Ledger+" Grootboek bestaat niet");
                    }
                    else
                    {
                        // The first Guid stored for a ledger number is kept, so repeated rules and
                        // later bookings do not overwrite it.
                        if (!_validLedgercode.ContainsKey(bookingrule.Ledger))
                        {
                            _validLedgercode.Add(bookingrule.Ledger, result.Result[0].Id);
                        }
                    }
                }
                else
                {
                    response.Valid = false;
                    response.Errors.Add("Fout bij webservice opvragen klantcode bij grootboekcode " + result.ResponseBody);
                }
            }

            return response;
        }

        /// <summary>
        /// Turns a value into an OData literal. Text that parses as an integer is written bare, so
        /// " 42" becomes "42" because NumberStyles.Integer allows surrounding whitespace. Anything
        /// else is quoted, with inner quotes doubled, so "O'Neil" becomes "'O''Neil'", and null
        /// becomes "''".
        /// </summary>
        private static string ToFilterNumber(string value)
        {
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }

            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Loads every country into _languageCodes once per instance.
        /// </summary>
        private async Task<Result> GetLanguagesAsync()
        {
            var response = new Result { Valid = true };

            // A filled cache skips the request; after a failed load the cache stays empty, so the
            // next call tries again.
            if (_languageCodes.Count > 0)
            {
                return response;
            }

            var result = await _snelstartClient.Landen.GetAllAsync();
            if (result.HttpStatusCode == HttpStatusCode.OK)
            {
                foreach (var landmodel in result.Result)
                {
                    // When the same Landcode appears twice, the first Id is kept.
                    if (!_languageCodes.ContainsKey(landmodel.Landcode))
                    {
                        _languageCodes.Add(landmodel.Landcode, landmodel.Id);
                    }
                }
            }
            else
            {
                response.Valid = false;
                response.Errors.Add("Fout bij webservice opvragen landen "+ result.ResponseBody);
            }

            return response;
        }

        /// <summary>
        /// Starts invalid and becomes Valid only when both the relation check and the ledger check
        /// pass.
        /// </summary>
        private async Task<Result> Check(Booking booking)
        {
            var response = new Result() { Valid = false };

            // Awaited before the relation check because AddCustomerAsync reads _languageCodes. Its
            // result is not examined, so a failed load shows up later as an unknown country code
            // when a relation has to be created.
            await GetLanguagesAsync();

            // The relation check and ledger lookups are started together and awaited jointly; they
            // write different fields.
            var checkCustomerCodeTask = CheckCustomerCodeAsync(booking.Relation);
            var getLedgerCodeTask = GetLedgerCodeAsync(booking.BookingRules);

            var tasks = new List<Task<Result>>()
            {
                checkCustomerCodeTask,
                getLedgerCodeTask
            };
            await Task.WhenAll(tasks);

            if (checkCustomerCodeTask.Result.Valid && getLedgerCodeTask.Result.Valid)
            {
                response.Valid = true;
            }
            else
            {
                // Errors are collected in list order, relation errors first and then ledger
                // errors.
                foreach (var task in tasks)
                {
                    response.Errors.AddRange(task.Result.Errors);
                }
            }

            return response;
        }

        public async Task<CalvadorResult<List<Invoice>>> GetOpenInvoices()
        {
            var options = "$filter=OpenstaandSaldo ne 0 and OpenstaandSaldo ne FactuurBedrag";
            var result = await _snelstartClient.Inkoopfacturen.GetAsync(options);
            throw new NotSupportedException();
        }
    }
}
