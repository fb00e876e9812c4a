/*
 * Turns bookings into Exact CSV import text and relations into a separate relation CSV. Each
 * DoBookingService call picks the layout from BookingType: sales ("V") or purchase ("I"). It
 * formats one booking as a header record "0" plus one record "1" per booking rule and appends the
 * text to Bookings. CreateFile later joins everything collected into one UTF-8 file. Period is
 * read while each booking is formatted, so SetPeriod must be called before the bookings it should
 * stamp. The Dorvinix subclass overrides the two virtual format hooks to leave the VAT amount
 * column empty and switches booking lines to a semicolon separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService.Exact
{
    /// <summary>
    /// CSV: Binding in Exact In 
    /// </summary>
    class ExactFileService : BookingService, IFileService, IRelationService, IHasPeriod
    {
        /// <summary>
        /// Written into the fourth field of every booking line; when null, String.Format prints
        /// nothing, so the field comes out as an empty quoted value.
        /// </summary>
        protected int? Period = null;

        /// <summary>
        /// Formatted text of each booking, in call order. Nothing here clears the list, so each
        /// CreateFile call returns every booking collected so far, including those already written
        /// to an earlier file.
        /// </summary>
        protected List<string> Bookings = new List<string>();

        /// <summary>
        /// Two quote characters, an empty quoted CSV field, used as a filler column throughout the
        /// booking lines.
        /// </summary>
        protected string Quotes = "\"\"";
        /// <summary>
        /// Field separator for booking lines only; the relation file builds its lines with literal
        /// commas. Subclasses may change it before any booking is formatted.
        /// </summary>
        protected string Separator = ",";

        /// <summary>
        /// With bookingService false, the three Validation switches stay off; with true, customer
        /// card, book number and booking rule amount checks are enabled on the inherited Validation
        /// object.
        /// </summary>
        public ExactFileService(bool bookingService = true)
        {
            this.Name = SoftwareService.Exact_CSV_FileService;

            if (bookingService)
            {
                this.Validation.EnableCustomerCard();
                this.Validation.EnableBookNumber();
                this.Validation.EnableAmountBookingRule();
            }
        }


        /// <summary>
        /// Hook used by DoBookingService for purchase bookings; subclasses override it to change
        /// the rule-line layout while keeping the same header.
        /// </summary>
        protected virtual string FileFormatPurchase(Booking booking)
        {
            return CreateCSVPurchaseDefault(booking);
        }

        /// <summary>
        /// Header first, then one detail line per booking rule in list order; an empty rule list
        /// produces only the header line.
        /// </summary>
        protected string CreateCSVPurchaseDefault(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(CreatePurchaseHeaderLine(booking));

            foreach (var bookingRule in booking.BookingRules)
            {
                stringBuilderBooking.Append(CreatePurchaseBookingLineWithBTW(booking, bookingRule));
            }

            return stringBuilderBooking.ToString();
        }

        protected string CreatePurchaseHeaderLine(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // Field order: record type "0", journal kind "I", CustomerCard, Period, an empty
            // field, BookNumber, Description with embedded quotes doubled per CSV rules (null
            // gives an empty quoted field), invoice date as ddMMyy, two empty fields, the relation
            // code, an empty field, then the invoice price and fixed filler columns. InvoiceDate
            // and InvoicePrice use .Value, so a missing date or price throws
            // InvalidOperationException. Decimals are printed with the current culture and any
            // comma is turned into a dot, so a Dutch "121,50" becomes "121.50".
            stringBuilderBooking.Append(
                 "0" + Separator
                     + String.Format("\"I\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}{2}{3}{4}{5}", booking.InvoiceDate.Value, Separator, Quotes, Separator, Quotes, Separator)
                     + "\"" + booking.Relation.Code + "\"" + Separator
                     + Quotes + Separator
                     + booking.InvoicePrice.Value.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator //Bucher
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }


        /// <summary>
        /// Detail record "1" for one rule: the same leading fields as the header, then the rule's
        /// Ledger right after the date, PriceExclusive, the VAT card and VAT price, and the rule
        /// Amount in the later line-amount column.
        /// </summary>
        protected string CreatePurchaseBookingLineWithBTW(Booking booking, BookingRule bookingRule)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // Every number uses .Value, so a null PriceExclusive, Btw.Price or Amount throws
            // InvalidOperationException, and a null Btw throws NullReferenceException.
            // DoBookingService does not catch these.
            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"I\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate.Value, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.PriceExclusive.Value.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + bookingRule.Btw.Price.Value.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.Value.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }

        /// <summary>
        /// Same columns as the WithBTW line, except the first amount column holds the price
        /// including VAT; VAT card, VAT price and rule Amount still follow.
        /// </summary>
        protected string CreatePurchaseBookingLineInclBTW(Booking booking, BookingRule bookingRule)
        {
            // For example, PriceExclusive 100 and Btw.Price 21 give 121, printed as "121"; either
            // value being null throws InvalidOperationException.
            decimal bedrag = bookingRule.PriceExclusive.Value + bookingRule.Btw.Price.Value;

            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"I\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate.Value, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bedrag.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + bookingRule.Btw.Price.Value.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.Value.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }


        /// <summary>
        /// Hook used by DoBookingService for sales bookings; the default writes one line per rule,
        /// including its VAT amount.
        /// </summary>
        protected virtual string FileFormatSales(Booking booking)
        {
            return CreateCSVSalesDefault(booking);
        }

        /// <summary>
        /// Same assembly as the purchase version: header, then one line per rule, or only the
        /// header when there are no rules.
        /// </summary>
        protected string CreateCSVSalesDefault(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(CreateSalesHeaderLine(booking));

            foreach (var bookingRule in booking.BookingRules)
            {
                stringBuilderBooking.Append(CreateSalesBookingLineWithBTW(booking, bookingRule));
            }

            return stringBuilderBooking.ToString();
        }

        protected string CreateSalesHeaderLine(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // The header differs from the purchase one in three ways. It uses journal kind "V".
            // The relation code sits one column earlier, directly after the empty field that
            // follows the date. InvoicePrice is printed through Nullable.ToString, so a missing
            // price gives an empty field instead of throwing. InvoiceDate still uses .Value and
            // throws when it is null.
            stringBuilderBooking.Append(
                 "0" + Separator
                     + String.Format("\"V\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}{2}{3}\"{4}\"{5}", booking.InvoiceDate.Value, Separator, Quotes, Separator, booking.Relation.Code, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + booking.InvoicePrice.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator //Bucher
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }

        protected string CreateSalesBookingLineWithBTW(Booking booking, BookingRule bookingRule)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // Same columns as the purchase detail line with "V". The numbers go through
            // Nullable.ToString, so null PriceExclusive, Btw.Price or Amount become empty fields.
            // A null Btw or InvoiceDate still throws.
            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"V\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate.Value, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.PriceExclusive.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + bookingRule.Btw.Price.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }

        protected string CreateSalesBookingLineInclBTW(Booking booking, BookingRule bookingRule)
        {
            // The sum uses .Value on both parts, so, unlike the other sales line fields, a null
            // exclusive price or VAT price throws here; 100 + 21 gives 121 in the first amount
            // column.
            decimal bedrag = bookingRule.PriceExclusive.Value + bookingRule.Btw.Price.Value;

            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"V\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate.Value, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bedrag.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + bookingRule.Btw.Price.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }



        /// <summary>
        /// File name follows BookingType: "FMUTAVRK" for sales and "FMUTAINK" for purchase. Any
        /// other type leaves FileName unset. With no collected bookings, the result is an empty
        /// byte array that is still marked valid.
        /// </summary>
        public FileResult CreateFile()
        {
            FileResult fileResult = new FileResult() { Valid = true };

            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "FMUTAVRK";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "FMUTAINK";
                        break;
                }
                fileResult.FileExtension = "csv";

                // Encoding.UTF8.GetBytes writes no byte order mark; the CRLF line endings come
                // from the formatted lines themselves.
                fileResult.Bytes = Encoding.UTF8.GetBytes(string.Concat(Bookings));
            }
            catch (Exception ex)
            {
                // The caller only sees Valid false and a fixed message; the exception itself is
                // not passed on.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return fileResult;
        }

        /// <summary>
        /// Not async, so an exception thrown while formatting leaves this method directly rather
        /// than as a faulted task, and the booking is not added to Bookings. For a BookingType
        /// other than sales or purchase, an empty string is appended, which adds nothing to the
        /// file. When it returns, the result is always valid.
        /// </summary>
        protected override Task<Result> DoBookingService(Booking booking)
        {
            Result result = new Result() { Valid = true };

            string bookingString = string.Empty;

            switch (BookingType)
            {
                case BookingType.Sales:
                    bookingString = FileFormatSales(booking);
                    break;
                case BookingType.Purchase:
                    bookingString = FileFormatPurchase(booking);
                    break;
            }

            // Collected text is only turned into bytes later by CreateFile, so bookings can be
            // added one at a time before the file is built.
            Bookings.Add(bookingString);

            return Task.FromResult(result);
        }

        /// <summary>
        /// Affects only bookings formatted after this call; lines already in Bookings keep the
        /// period that was current when they were built.
        /// </summary>
        public void SetPeriod(int? period)
        {
            this.Period = period;
        }

        /// <summary>
        /// Builds one CSV line per relation with literal commas, independent of Separator, so the
        /// Dorvinix subclass still produces a comma-separated relation file. The name is
        /// "Exact-deb" for sales and "Exact-cred" for purchase, and unset otherwise. An empty list
        /// yields zero bytes and a valid result. A null list throws inside the try and is reported
        /// as invalid.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            var fileResult = new FileResult() { Valid = true, FileExtension = "csv" };

            List<string> relationLines = new List<string>();

            switch (BookingType)
            {
                case BookingType.Sales:
                    fileResult.FileName = "Exact-deb";
                    break;
                case BookingType.Purchase:
                    fileResult.FileName = "Exact-cred";
                    break;
            }

            try
            {
                string relationLine = string.Empty;

                foreach (var relation in relations)
                {
                    // First fields: code, name, street and house number joined with one space into
                    // a single field, an empty field, zip code, city, an empty field, search code
                    // and another empty field. Quotes are doubled only in name, street and city;
                    // other values are inserted as they are.
                    relationLine = "\"" + relation.Code + "\",\"" + relation.Name?.Replace("\"", "\"\"") + "\",\"" + relation.Street?.Replace("\"", "\"\"") + " " + relation.HouseNumber + "\"," +
                        "\"\",\"" + relation.ZipCode + "\",\"" + relation.City?.Replace("\"", "\"\"") + "\",\"\",\"" + relation.SearchCode + "\",\"\",";
                    // Next come telephone and fax, a run of empty quoted fields, then IBAN and
                    // BIC, followed by more empty fields, one of them unquoted.
                    relationLine = relationLine + "\"" + relation.Telephone + "\",\"" + relation.Fax + "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"" + relation.Iban + "\"," +
                        "\"" + relation.Bic + "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\"";
                    // The last part holds further empty fields, the email address, a run of
                    // unquoted empty fields, the VAT number and two trailing empty quoted fields.
                    relationLine = relationLine + ",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\",\"" + relation.Email + "\",\"\",,,,,,,,,,\"\",\"" + relation.VatNumber + "\",\"\",\"\"";
                    // Each relation line ends with CRLF, so the concatenated lines form the file
                    // with no separator added between them.
                    relationLine = relationLine + "\r\n";

                    relationLines.Add(relationLine);
                }

                // Lines are joined in input order and encoded as UTF-8 without a byte order mark.
                fileResult.Bytes = Encoding.UTF8.GetBytes(string.Concat(relationLines));
            }
            catch (Exception ex)
            {
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return Task.FromResult(fileResult);
        }
    }

    /// <summary>
    /// CSV: Here are no BTW lines for each boekregel
    /// </summary>
    class ExactDorvinixFileService : ExactFileService, IFileService
    {
        /// <summary>
        /// Always enables the booking validations through base(true). Separator is set after the
        /// base constructor, which does not use it, so every booking line this instance formats is
        /// separated by semicolons. The Name set here replaces the one the base constructor set.
        /// </summary>
        public ExactDorvinixFileService() : base(true)
        {
            this.Name = SoftwareService.Exact_Dorvinix_CSV_FileService;
            Separator = ";";
        }

        /// <summary>
        /// Routes purchase bookings to the Dorvinix layout instead of the default with VAT amounts.
        /// </summary>
        protected override string FileFormatPurchase(Booking booking)
        {
            return CreateCSVPurchaseDorvinix(booking);
        }

        /// <summary>
        /// Reuses the base header, so the header still carries the invoice price; only the rule
        /// lines drop the VAT amount.
        /// </summary>
        protected string CreateCSVPurchaseDorvinix(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(CreatePurchaseHeaderLine(booking));

            foreach (var bookingRule in booking.BookingRules)
            {
                stringBuilderBooking.Append(CreatePurchaseBookingLineWithoutBTW(booking, bookingRule));
            }

            return stringBuilderBooking.ToString();
        }

        protected string CreatePurchaseBookingLineWithoutBTW(Booking booking, BookingRule bookingRule)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // The columns match the WithBTW line, but the VAT amount column is left blank.
            // Formatting a null first argument prints nothing, so after the VAT card the line
            // reads an empty field followed by two empty quoted fields. InvoiceDate is passed
            // without .Value, so a null date prints an empty quoted date here, although the header
            // line still throws for it. Numeric fields use Nullable.ToString and become empty when
            // null.
            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"I\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.PriceExclusive.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + String.Format("{0}{1}{2}{3}{4}{5}", null, Separator, Quotes, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }


        /// <summary>
        /// Routes sales bookings to the Dorvinix layout, with the same header and VAT-less rule
        /// lines as the purchase side.
        /// </summary>
        protected override string FileFormatSales(Booking booking)
        {
            return CreateCSVSalesDorvinix(booking);
        }

        /// <summary>
        /// Header from the base class, then one line per rule without a VAT amount; an empty rule
        /// list gives only the header.
        /// </summary>
        protected string CreateCSVSalesDorvinix(Booking booking)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            stringBuilderBooking.Append(CreateSalesHeaderLine(booking));

            foreach (var bookingRule in booking.BookingRules)
            {
                stringBuilderBooking.Append(CreateSalesBookingLineWithoutBTW(booking, bookingRule));
            }

            return stringBuilderBooking.ToString();
        }

        protected string CreateSalesBookingLineWithoutBTW(Booking booking, BookingRule bookingRule)
        {
            StringBuilder stringBuilderBooking = new StringBuilder();

            // Sales counterpart of the purchase Dorvinix line with journal kind "V". It keeps the
            // VAT card and leaves the VAT amount empty. A null InvoiceDate or null numbers yield
            // empty fields, while a null Btw still throws NullReferenceException.
            stringBuilderBooking.Append(
                 "1" + Separator
                     + String.Format("\"V\"{0}\"{1}\"{2}\"{3}\"{4}", Separator, booking.CustomerCard, Separator, Period, Separator)
                     + Quotes + Separator
                     + "\"" + booking.BookNumber + "\"" + Separator
                     + "\"" + booking.Description?.Replace("\"", "\"\"") + "\"" + Separator
                     + String.Format("\"{0:ddMMyy}\"{1}\"{2}\"{3}{4}{5}", booking.InvoiceDate, Separator, bookingRule.Ledger, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.PriceExclusive.ToString().Replace(",", ".") + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "\"" + bookingRule.Btw.Card + "\"" + Separator
                     + String.Format("{0}{1}{2}{3}{4}{5}", null, Separator, Quotes, Separator, Quotes, Separator)
                     + Quotes + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + bookingRule.Amount.ToString().Replace(",", ".") + Separator //Regelbedrag
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + "0" + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + Separator
                     + Quotes + "\r\n");

            return stringBuilderBooking.ToString();
        }
    }

}
