/*
 * Turns each booking into a nested XML journal row and keeps it in JournalRegelKoppen, then
 * CreateFile wraps every kept row in one KING_JOURNAAL document. DoBookingService overrides the
 * base booking service's per-booking step and calls CreateJOURNAALREGELKOP, which fills the JR_*
 * fields for that booking and reuses them in each rule row it nests inside the head row.
 * CreateFile reads BookDate, so SetBookDate must be given a non-null date before it is called.
 * CreateRelationFile is separate: it builds a debtor or creditor XML file only from the relation
 * list passed in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using System.Threading.Tasks;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    /// <summary>
    /// Methods that are specific to KingWijntjes
    /// </summary>
    internal class KingWijntjesFileService : BookingService, IFileService, IRelationService, IHasBookDate
    {
        #region private fields
        /// <summary>
        /// The JR_* fields hold the elements built for the booking currently being formatted.
        /// CreateJOURNAALREGELKOP overwrites them for each booking and CreateJOURNAALREGEL adds
        /// them to every rule row. LINQ to XML copies an element that already has a parent when it
        /// is added again, so each row gets its own copy.
        /// </summary>
        private XElement JR_BOEKDATUM;
        private XElement JR_VALUTACODE;
        private XElement JR_OMSCHRIJVING;
        private XElement JR_FACTUURNUMMER;
        private XElement JR_FACTUURDATUM;
        /// <summary>
        /// Read with .Value in CreateFile, so a null date throws there and ends up as an invalid
        /// FileResult.
        /// </summary>
        private DateTime? BookDate;
        /// <summary>
        /// One JOURNAALREGELKOP per processed booking, in processing order; nothing clears it, so a
        /// second CreateFile call writes the same rows again.
        /// </summary>
        private readonly List<XElement> JournalRegelKoppen = new List<XElement>();
        #endregion

        #region constructor
        /// <summary>
        /// When bookingService is true, it turns on checks for Description and TransactionDate,
        /// which CreateJOURNAALREGELKOP reads, the latter through .Value.
        /// </summary>
        public KingWijntjesFileService(bool bookingService = true)
        {
            Name = SoftwareService.KingWijntjes_XML_FileService;

            if (bookingService)
            {
                Validation.EnableDescription();
                Validation.EnableTransactionDate();
            }
        }
        #endregion

        #region overriden methods

        /// <summary>
        /// Format Booking for KingWijntjes Xml file
        /// </summary>        
        protected XElement FileFormatBooking(Booking booking)
        {
            return this.CreateJOURNAALREGELKOP(booking);
        }

        /// <inheritdoc/>
        public FileResult CreateFile()
        {
            // The result starts valid, and only the catch below marks it invalid.
            FileResult result = new FileResult { Valid = true };

            try
            {
                // Booking types other than Sales and Purchase leave FileName unset.
                switch (this.BookingType)
                {
                    case BookingType.Sales:
                        result.FileName = "KingWijntjes-vk";
                        break;
                    case BookingType.Purchase:
                        result.FileName = "KingWijntjes-ik";
                        break;
                }

                result.FileExtension = "xml";

                // Create xml document
                var doc = new XDocument();

                var KING_JOURNAAL = new XElement("KING_JOURNAAL");

                var BOEKINGSGANGEN = new XElement("BOEKINGSGANGEN");
                var BOEKINGSGANG = new XElement("BOEKINGSGANG");
                var BG_OMSCHRIJVING = new XElement("BG_OMSCHRIJVING");
                var BG_DEFINITIEF = new XElement("BG_DEFINITIEF");
                var JOURNAALPOSTEN = new XElement("JOURNAALPOSTEN");
                var JOURNAALPOST = new XElement("JOURNAALPOST");

                // Every type except Purchase gets the VERKOOP journal code.
                var journaalcode = BookingType == BookingType.Purchase ? "INKOOP" : "VERKOOP";
                JOURNAALPOST.Add(new XElement("JP_DAGBOEKCODE", journaalcode));
                // The single journal post is dated by BookDate, not by any booking's own date,
                // written as four-digit year, month and day joined by hyphens.
                JOURNAALPOST.Add(new XElement("JP_BOEKDATUM", string.Format("{0:yyyy-MM-dd}", BookDate.Value)));

                var JOURNAALREGELS = new XElement("JOURNAALREGELS");
                // All collected head rows go into this one JOURNAALPOST rather than one post per
                // booking.
                foreach (var journaalregel in JournalRegelKoppen)
                {
                    JOURNAALREGELS.Add(journaalregel);
                }

                JOURNAALPOST.Add(JOURNAALREGELS);
                JOURNAALPOSTEN.Add(JOURNAALPOST);
                // BG_OMSCHRIJVING and BG_DEFINITIEF are always written empty.
                BOEKINGSGANG.Add(BG_OMSCHRIJVING);
                BOEKINGSGANG.Add(BG_DEFINITIEF);
                BOEKINGSGANG.Add(JOURNAALPOSTEN);
                BOEKINGSGANGEN.Add(BOEKINGSGANG);
                KING_JOURNAAL.Add(BOEKINGSGANGEN);
                doc.Add(KING_JOURNAAL);

                // Unlike CreateRelationFile, no XML declaration is prepended, because
                // XDocument.ToString leaves it out.
                var xmlString = doc.ToString();

                result.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception)
            {
                // Any exception while building, such as a null BookDate, gives this generic error,
                // and Bytes stays unset.
                result.Valid = false;
                result.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return result;
        }

        /// <inheritdoc/>
        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result();

            result.Valid = true;

            // The booking is formatted here, straight away; a missing TransactionDate, InvoiceDate
            // or price throws from this call instead of being reported in the returned Result,
            // which is always valid.
            this.JournalRegelKoppen.Add(this.FileFormatBooking(booking));

            return Task.FromResult(result);
        }

        /// <inheritdoc/>
        public void SetBookDate(DateTime? bookDate)
        {
            BookDate = bookDate;
        }
        #endregion

        #region static methods

        /// <summary>
        /// Create JR_REKENINGNUMMER for Booking Xml
        /// </summary>
        /// <param name="relationCode"></param>
        private static XElement CreateJR_REKENINGNUMMER(string relationCode)
        {
            return new XElement("JR_REKENINGNUMMER", relationCode);
        }

        /// <summary>
        /// Create JR_BOEKDATUM for Booking Xml
        /// </summary>
        /// <param name="invoiceDate"></param>
        private static XElement CreateJR_BOEKDATUM(DateTime invoiceDate)
        {
            // The hyphens in the format are literal, so the output does not depend on the
            // culture's date separator.
            return new XElement("JR_BOEKDATUM", string.Format("{0:yyyy-MM-dd}", invoiceDate));
        }

        /// <summary>
        /// Create JR_BOEKZIJDE for the main booking row (so not for the extra regel
        /// </summary>
        /// <param name="bookingtype"></param>
        private static XElement CreateJR_BOEKZIJDEKopRegel(BookingType bookingtype)
        {
            var boekZijDe = bookingtype == BookingType.Purchase ? "CRED" : "DEB";
            return new XElement("JR_BOEKZIJDE", boekZijDe);
        }

        /// <summary>
        /// Create JR_BOEKZIJDE for the extra regel
        /// </summary>
        /// <param name="bookingtype"></param>
        private static XElement CreateJR_BOEKZIJDERegel(BookingType bookingtype)
        {
            // Rule rows take DEB for Purchase and CRED otherwise, mirroring the head row.
            var boekZijDe = bookingtype == BookingType.Purchase ? "DEB" : "CRED";
            return new XElement("JR_BOEKZIJDE", boekZijDe);
        }

        /// <summary>
        /// Create JR_VALUTACODE for Booking Xml
        /// 
        /// always set to 'EUR'        
        /// </summary>
        private static XElement CreateJR_VALUTACODE()
        {
            return new XElement("JR_VALUTACODE", "EUR");
        }

        /// <summary>
        /// Create JR_VALUTABEDRAG for Booking Xml
        /// </summary>
        /// <param name="price"></param>
        private static XElement CreateJR_VALUTABEDRAG(decimal price)
        {
            // XElement writes a decimal in culture-independent form, so 12.50 stays "12.50" and
            // never uses a comma.
            return new XElement("JR_VALUTABEDRAG", price);
        }

        /// <summary>
        /// Create JR_OMSCHRIJVING for Booking Xml
        /// </summary>
        private static XElement CreateJR_OMSCHRIJVING(string description)
        {
            return new XElement("JR_OMSCHRIJVING", description);
        }

        /// <summary>
        /// Create JR_FACTUURNUMMER for Booking Xml
        /// </summary>
        /// <param name="invoiceNumber"></param>
        /// <param name="type"></param>
        private static XElement CreateJR_FACTUURNUMMER(string invoiceNumber, BookingType type)
        {
            // Sales invoices get "VS" and all other types get "S", so invoice 1001 becomes VS1001
            // for Sales and S1001 for Purchase.
            var prefix = type == BookingType.Sales ? "VS" : "S";
            return new XElement("JR_FACTUURNUMMER", prefix + invoiceNumber);
        }

        /// <summary>
        /// Create JR_FACTUURDATUM for Booking Xml
        /// </summary>
        /// <param name="invoiceDate"></param>
        private static XElement CreateJR_FACTUURDATUM(DateTime invoiceDate)
        {
            return new XElement("JR_FACTUURDATUM", string.Format("{0:yyyy-MM-dd}", invoiceDate));
        }

        /// <summary>
        /// Create HULPREKENING for Booking Xml
        /// </summary>
        private XElement CreateHULPREKENING(Btw btw)
        {
            // The VAT helper account sits on the same side as the rule row, DEB for Purchase and
            // CRED otherwise, and carries the rule's VAT amount in EUR.
            var hulprekening = new XElement("HULPREKENING");

            hulprekening.Add(new XElement("HULP_SOORT", "BTW"));
            hulprekening.Add(new XElement("HULP_BTWCODE", btw.Card));
            var boekZijDe = this.BookingType == BookingType.Purchase ? "DEB" : "CRED";
            hulprekening.Add(new XElement("HULP_BOEKZIJDE", boekZijDe));
            hulprekening.Add(new XElement("HULP_VALUTACODE", "EUR"));
            hulprekening.Add(new XElement("HULP_VALUTABEDRAG", btw.Price));

            return hulprekening;
        }

        /// <summary>
        /// Create JOURNAALREGEL for Booking Xml
        /// </summary>        
        private XElement CreateJOURNAALREGEL(BookingRule bookingRule)
        {
            var journaalRegel = new XElement("JOURNAALREGEL");

            journaalRegel.Add(CreateJR_REKENINGNUMMER(bookingRule.Ledger));

            // Only sales rule rows repeat the booking date; purchase rule rows leave JR_BOEKDATUM
            // out.
            if (this.BookingType == BookingType.Sales)
            {
                journaalRegel.Add(this.JR_BOEKDATUM);
            }

            journaalRegel.Add(CreateJR_BOEKZIJDERegel(this.BookingType));
            journaalRegel.Add(this.JR_VALUTACODE);
            // A rule row carries its price excluding VAT, while the head row carries the invoice
            // total; a null PriceExclusive throws here.
            journaalRegel.Add(CreateJR_VALUTABEDRAG(bookingRule.PriceExclusive.Value));
            journaalRegel.Add(this.JR_OMSCHRIJVING);
            journaalRegel.Add(this.JR_FACTUURNUMMER);
            journaalRegel.Add(this.JR_FACTUURDATUM);

            // A HULPREKENING is added only for rules that have VAT data.
            if (bookingRule.Btw != null)
            {
                journaalRegel.Add(this.CreateHULPREKENING(bookingRule.Btw));
            }

            return journaalRegel;
        }

        /// <summary>
        /// Create JOURNAALREGELKOP for Booking Xml
        /// </summary>        
        private XElement CreateJOURNAALREGELKOP(Booking booking)
        {
            var journaalRegel = new XElement("JOURNAALREGELKOP");

            // These fields must be set before the rule rows are built, because CreateJOURNAALREGEL
            // adds the current values.
            this.JR_BOEKDATUM = CreateJR_BOEKDATUM(booking.TransactionDate.Value);
            this.JR_VALUTACODE = CreateJR_VALUTACODE();
            this.JR_OMSCHRIJVING = CreateJR_OMSCHRIJVING(booking.Description);
            this.JR_FACTUURNUMMER = CreateJR_FACTUURNUMMER(booking.InvoiceNumber, this.BookingType);
            this.JR_FACTUURDATUM = CreateJR_FACTUURDATUM(booking.InvoiceDate.Value);

            // The head row is booked on the relation's code, while rule rows use each rule's
            // ledger.
            journaalRegel.Add(CreateJR_REKENINGNUMMER(booking.Relation.Code));
            journaalRegel.Add(this.JR_BOEKDATUM);
            journaalRegel.Add(CreateJR_BOEKZIJDEKopRegel(this.BookingType));
            journaalRegel.Add(this.JR_VALUTACODE);
            journaalRegel.Add(CreateJR_VALUTABEDRAG(booking.InvoicePrice.Value));
            journaalRegel.Add(this.JR_OMSCHRIJVING);
            journaalRegel.Add(this.JR_FACTUURNUMMER);

            journaalRegel.Add(this.JR_FACTUURDATUM);

            // Rule rows are nested inside the head element instead of sitting beside it.
            foreach (var bookingRule in booking.BookingRules)
            {
                journaalRegel.Add(this.CreateJOURNAALREGEL(bookingRule));
            }

            return journaalRegel;
        }
        #endregion

        /// <summary>
        /// Builds the relation file only from the given list; the bookings collected by
        /// DoBookingService are not used. The file name is chosen outside the try block, and other
        /// booking types leave it unset.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            FileResult result = new FileResult { Valid = true, FileExtension = "xml" };
            switch (this.BookingType)
            {
                case BookingType.Sales:
                    result.FileName = "KingWijntjes-deb";
                    break;
                case BookingType.Purchase:
                    result.FileName = "KingWijntjes-cred";
                    break;
            }

            try
            {

                var doc = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                // Sales yields KING_DEBITEUREN, DEBITEUREN and DEBITEUR elements, and every other
                // type yields the creditor equivalents.
                var king = this.BookingType == BookingType.Sales ? new XElement("KING_DEBITEUREN") : new XElement("KING_CREDITEUREN");
                var XMLRel = this.BookingType == BookingType.Sales ? new XElement("DEBITEUREN") : new XElement("CREDITEUREN");

                foreach (var relation in relations)
                {
                    var rel = this.BookingType == BookingType.Sales ? new XElement("DEBITEUR") : new XElement("CREDITEUR");

                    rel.Add(new XElement("NAW_NUMMER", relation.Code));
                    rel.Add(new XElement("NAW_ZOEKCODE", relation.SearchCode));
                    // Payment condition, currency, VAT code and language are fixed values here,
                    // not read from the relation.
                    rel.Add(new XElement("NAW_BETALINGSCONDITIE", 1));
                    rel.Add(new XElement("NAW_VALUTACODE", "Eur"));
                    rel.Add(new XElement("NAW_BTWCODE", 1));
                    rel.Add(new XElement("NAW_TAALCODE", "N"));
                    if (!string.IsNullOrEmpty(relation.VatNumber))
                    {
                        // Dots are removed from the VAT number, so "NL12.34.56" becomes
                        // "NL123456"; an empty or null number leaves the element out.
                        rel.Add(new XElement("NAW_BTWNUMMER", relation.VatNumber.Replace(".", string.Empty)));
                    }

                    // The first address comes from the relation's own fields, and each extra
                    // address follows under the same element name, all using the relation's name;
                    // email and phone are always empty.
                    var bedrijf = new XElement("NAW_VESTIGINGADRES");
                    bedrijf.Add(new XElement("ADR_NAAM1", relation.Name));
                    bedrijf.Add(new XElement("ADR_STRAAT", relation.Street));
                    bedrijf.Add(new XElement("ADR_HUISNUMMER", relation.HouseNumber));
                    bedrijf.Add(new XElement("ADR_POSTCODE", relation.ZipCode));
                    bedrijf.Add(new XElement("ADR_WOONPLAATS", relation.City));
                    bedrijf.Add(new XElement("ADR_LAND", relation.Country));
                    bedrijf.Add(new XElement("ADR_EMAIL"));
                    bedrijf.Add(new XElement("ADR_TELEFOON"));
                    rel.Add(bedrijf);

                    // Each entry in Adresses adds one more NAW_VESTIGINGADRES; a null collection
                    // throws and makes the result invalid.
                    foreach (var address in relation.Adresses)
                    {
                        var adress = new XElement("NAW_VESTIGINGADRES");
                        adress.Add(new XElement("ADR_NAAM1", relation.Name));
                        adress.Add(new XElement("ADR_STRAAT", address.Street));
                        adress.Add(new XElement("ADR_HUISNUMMER", address.HouseNumber));
                        adress.Add(new XElement("ADR_POSTCODE", address.ZipCode));
                        adress.Add(new XElement("ADR_WOONPLAATS", address.City));
                        adress.Add(new XElement("ADR_LAND", address.Country));
                        adress.Add(new XElement("ADR_EMAIL"));
                        adress.Add(new XElement("ADR_TELEFOON"));
                        rel.Add(adress);
                    }

                    XMLRel.Add(rel);
                }

                king.Add(XMLRel);
                doc.Add(king);

                // The declaration is written by hand, followed by CRLF, because XDocument.ToString
                // omits it.
                var xmlString = doc.Declaration + "\r\n" + doc.ToString();

                // Encoding.UTF8.GetBytes adds no byte-order mark.
                result.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception)
            {
                result.Valid = false;
                result.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return Task.FromResult(result);
        }
    }
}
