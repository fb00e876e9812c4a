/*
 * Builds a semicolon-separated booking import file from accounting bookings, plus a separate
 * relation file. DoBookingService formats each booking into text lines as soon as it arrives,
 * using the sales or purchase layout chosen by BookingType, and appends that text to Bookings.
 * CreateFile later puts two header rows in front and encodes everything as UTF-8. Every booking
 * line starts with the same general part (year, period, date, administration, document number,
 * invoice number, journal), followed by a part holding line type, account, debit, credit, VAT
 * code, description and cost centre. Period, AdministrationId and BookDocumentId are read while a
 * booking is formatted, so their setters must be called before the bookings are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class AfasCompaxoFileService : BookingService, IFileService, IRelationService, IHasPeriod, IHasBookDocumentId
    {
        /// <summary>
        /// Written into the period field of every booking line, and a null value gives an empty
        /// field. It is read when a booking is formatted, not when the file is created.
        /// </summary>
        private int? Period = null;
        /// <summary>
        /// Written into the document number field; null leaves that field empty. Like Period, it is
        /// captured per booking when DoBookingService runs.
        /// </summary>
        private int? BookDocumentId = null;
        /// <summary>
        /// Limits for ISO week arithmetic: a year has 52 or 53 weeks, and GetWeeksInYear rejects
        /// years outside 1 to 9999.
        /// </summary>
        private const int WeeksInLongYear = 53;
        private const int WeeksInShortYear = 52;
        private const int MinWeek = 1;
        private const int MaxWeek = 53;
        private const int MinYear = 1;
        private const int MaxYear = 9999;
        /// <summary>
        /// Formatted text of each booking in arrival order. The list is never cleared, so a second
        /// CreateFile call writes the same bookings again.
        /// </summary>
        private readonly List<string> Bookings = new List<string>();
        /// <summary>
        /// Empty, so CreateFormattedValue writes every field unquoted.
        /// </summary>
        protected string Quotes = "";
        protected string Separator = ";";
        /// <summary>
        /// Written as the administration field unless SetAdministrationId replaces it; a null value
        /// gives an empty field.
        /// </summary>
        private int? AdministrationId = 5;
        /// <summary>
        /// Line ending for booking lines; the two header rows built in CreateFile end with \r\n
        /// instead.
        /// </summary>
        private string EOL = "\n";

        /// <summary>
        /// The amount rule on the inherited Validation is enabled only when bookingService is true,
        /// which is the default.
        /// </summary>
        public AfasCompaxoFileService(bool bookingService = true)
        {
            Name = SoftwareService.Afas_Compaxo_CSV_FileService;
            if(bookingService)
                Validation.EnableAmountBookingRule();
        }

        /// <summary>
        /// Returns the ISO 8601 week, moving raw weeks that fall outside the calendar year into the
        /// neighbouring year. Example: 1 Jan 2021, a Friday, gives raw week 0, so the result is the
        /// week count of 2020, which is 53. 31 Dec 2024, a Tuesday, gives raw week 53, but 2024 has
        /// 52 weeks, so the result is 1. A date in year 1 with raw week 0 asks for year 0, which
        /// throws.
        /// </summary>
        public int GetWeekOfYear(DateTime date)
        {
            int week = GetWeekNumber(date);
            if (week < MinWeek)
                return GetWeeksInYear(date.Year - 1);
            else if(week > GetWeeksInYear(date.Year))
                return MinWeek;

            return week;
        }

        public int GetWeeksInYear(int year)
        {
            if (year < MinYear || year > MaxYear) throw new ArgumentOutOfRangeException("year");
            // A year has 53 ISO weeks when it ends on a Thursday, or when the previous year ended
            // on a Wednesday so that this one starts on a Thursday. Example: 31 Dec 2020 gives
            // weekday 4, so 2020 has 53 weeks.
            if (WeekdayOfDecember31(year) == 4 || WeekdayOfDecember31(year - 1) == 3) return WeeksInLongYear;
            return WeeksInShortYear;
        }

        private int GetWeekNumber(DateTime date)
        {
            // ISO formula: day of year minus ISO weekday plus 10, then integer division by 7. It
            // can give 0 or 53 before GetWeekOfYear corrects the value; for example 31 Dec 2024
            // (day 366, Tuesday = 2) gives 374 / 7 = 53.
            return (date.DayOfYear - GetWeekday(date.DayOfWeek) + 10) / 7;
        }

        private static int GetWeekday(DayOfWeek dayOfWeek)
        {
            // Maps DayOfWeek, where Sunday is 0, to ISO numbering: Monday 1 through Sunday 7.
            return dayOfWeek == 0 ? 7 : (int)dayOfWeek;
        }

        private int WeekdayOfDecember31(int y)
        {
            // Gregorian weekday of 31 December of year y, from 0 = Sunday to 6 = Saturday. For
            // 2020, (2020 + 505 - 20 + 5) % 7 = 4, a Thursday.
            return (y + y / 4 - y / 100 + y / 400) % 7;
        }

        private string LeftAlign(string source, int length)
        {
            string padded = source == null ? new string(' ', length) : source.PadRight(length).Substring(0, length);

            return padded;
        }

        private string RightAlign(string source, int length)
        {
            var padded = source == null ? new string(' ', length) : source.PadLeft(length);

            if (padded.Length == length)
                return padded;

            return padded.Substring(padded.Length - length);
        }

        /// <summary>
        /// These width-taking overloads pass Align.None, so the pad argument does not change the
        /// output. The separator flag is false only for the last field of a line.
        /// </summary>
        private string CreateFormattedValue(object value, int pad, bool separator)
        {
            return CreateFormattedValue(value, pad, Align.None, separator);
        }

        private string CreateFormattedValue(object value, int pad)
        {
            return CreateFormattedValue(value, pad, Align.None, true);
        }

        /// <summary>
        /// string.Format turns null into an empty string. With Align.Left or Align.Right the text
        /// is padded or cut to pad characters; it is then wrapped in Quotes and followed by
        /// Separator unless separator is false.
        /// </summary>
        private string CreateFormattedValue(object value, int pad, Align align, bool separator)
        {
            string svalue = string.Format("{0}", value);
            switch(align)
            {
                case Align.Left:
                    svalue = LeftAlign(string.Format("{0}", value), pad);
                    break;
                case Align.Right:
                    svalue = RightAlign(string.Format("{0}", value), pad);
                    break;
            }

            string result = "";
            if (separator)
            {
                result = Quotes + svalue + Quotes + Separator;
            }
            else
            {
                result = Quotes + svalue + Quotes;
            }


            return result;
        }

        /// <summary>
        /// Keeps the last length characters, e.g. "F-12345678" with 6 gives "345678". Null, empty
        /// and shorter strings come back unchanged, so a null invoice number reaches the caller's
        /// ?? fallback.
        /// </summary>
        private string SubStringRight(string svalue, int length)
        {
            string result = svalue;
            if (string.IsNullOrEmpty(result) || result.Length <= length)
            {
                return result;
            }
            else
            {
                return result.Substring(result.Length - length, length);
            }
        }

        private string FileFormatPurchase(Booking booking)
        {
            return CreateCSVPurchaseCompaxo(booking);
        }

        /// <summary>
        /// Purchase layout: the invoice total line and an optional VAT line come first, then one
        /// line per booking rule. Each line repeats the general part before its own fields.
        /// </summary>
        protected string CreateCSVPurchaseCompaxo(Booking booking)
        {
            var result = new StringBuilder();
            result.Append(CreatePurchaseHeaderLine(booking));
            foreach (var bookingRule in booking.BookingRules)
            {
                result.Append(CreatePurchaseGeneralPartBookingline(booking));
                result.Append(CreatePurchaseSpecificPartBookingLine(booking, bookingRule));
            }

            return result.ToString();
        }

        protected string CreatePurchaseHeaderLine(Booking booking)
        {
            var result = new StringBuilder();
            result.Append(CreatePurchaseHeaderInvoiceLine(booking));
            result.Append(CreatePurchaseHeaderBTWLine(booking));
            return result.ToString();
        }

        /// <summary>
        /// Creditor line (type C) carrying the invoice total on the relation's code. A positive
        /// price goes to credit; zero or a negative price goes to debit with the sign flipped, so
        /// -250 gives debit 250, credit 0. A null price leaves both at 0, and the current culture
        /// decides the decimal separator.
        /// </summary>
        protected string CreatePurchaseHeaderInvoiceLine(Booking booking)
        {
            int reversal = -1;
            var result = new StringBuilder();
            result.Append(CreatePurchaseGeneralPartBookingline(booking));

            string debit = "0";
            string credit = "0";
            string BtwCode = "";
            string ledger = "";
            string team = "";

            if (booking.InvoicePrice != null)
            {
                if (booking.InvoicePrice > 0)
                {
                    credit = booking.InvoicePrice.ToString();
                }
                else
                {
                    debit = Convert.ToString(reversal * booking.InvoicePrice);
                }
            }

            result.Append(
                CreateFormattedValue("C", 1) +
                CreateFormattedValue(booking.Relation?.Code ?? "", 9) +
                CreateFormattedValue(debit ?? "", 13) +
                CreateFormattedValue(credit ?? "", 13) +
                CreateFormattedValue(BtwCode ?? "", 2) +
                CreateFormattedValue(ledger ?? "", 30) +
                CreateFormattedValue(team ?? "", 9, false)
                );

            result.Append(EOL);

            return result.ToString();
        }

        protected string CreatePurchaseHeaderBTWLine(Booking booking)
        {
            int reversal = -1;

            // Returns null when there is no VAT. StringBuilder.Append ignores a null string, so
            // the purchase output then has no VAT line.
            if (booking.InvoiceBTW == null || booking.InvoiceBTW == 0)
            {
                return null;
            }

            var result = new StringBuilder();
            result.Append(CreatePurchaseGeneralPartBookingline(booking));

            string debit = "0";
            string credit = "0";
            string BtwCode = "";
            string ledger = "";
            string description = booking.Description;
            string team = "";

            // Positive VAT is debited and negative VAT is credited as its absolute value, the
            // opposite side from the invoice total on the creditor line.
            if (booking.InvoiceBTW > 0)
            {
                debit = booking.InvoiceBTW.ToString();
            }
            else
            {
                credit = Convert.ToString(reversal * booking.InvoiceBTW);
            }

            // Account and VAT code come from the first rule whose Btw has a Card; without such a
            // rule both stay empty.
            var rule = booking.BookingRules.Where(r => r.Btw != null && r.Btw.Card != null).FirstOrDefault();
            if(rule != null)
            {
                ledger = rule.Btw.Card;
                BtwCode = rule.Btw.Code;
            }

            result.Append(
                CreateFormattedValue("G", 1) +
                CreateFormattedValue(ledger ?? "", 9) +
                CreateFormattedValue(debit ?? "", 13) +
                CreateFormattedValue(credit ?? "", 13) +
                CreateFormattedValue(BtwCode ?? "", 2) +
                CreateFormattedValue(description ?? "", 30) +
                CreateFormattedValue(team ?? "", 9, false)
                );

            result.Append(EOL);

            return result.ToString();
        }

        /// <summary>
        /// Leading fields shared by all booking lines, each ending in the separator so the specific
        /// part continues on the same line. InvoiceDate must have a value or .Value throws
        /// InvalidOperationException. With 5 Mar 2024, period 3 and no document number, the line
        /// starts 2024;3;05032024;5;; before the invoice number.
        /// </summary>
        protected string CreatePurchaseGeneralPartBookingline(Booking booking)
        {
            var result = new StringBuilder();
            
            result.Append(
                    CreateFormattedValue(string.Format("{0:yyyy}", booking.InvoiceDate.Value), 4) +
                    CreateFormattedValue(string.Format("{0}", Period), 2) + 
                    CreateFormattedValue(string.Format("{0:ddMMyyyy}", booking.InvoiceDate.Value), 8) + 
                    CreateFormattedValue(string.Format("{0}", AdministrationId), 1) +
                    CreateFormattedValue(string.Format("{0}", BookDocumentId), 5) + 
                    CreateFormattedValue(SubStringRight(booking.InvoiceNumber, 6) ?? "", 6) + 
                    CreateFormattedValue(booking.JournalCode ?? "", 2)
                    );
            
            return result.ToString();
        }

        /// <summary>
        /// Ledger line (type G) for one booking rule: a positive PriceExclusive is debited and
        /// anything else is credited with its sign flipped, so -40 gives credit 40. The rule's cost
        /// centre fills the last field, and the booking description is repeated on every rule.
        /// </summary>
        protected string CreatePurchaseSpecificPartBookingLine(Booking booking, BookingRule bookingRule)
        {
            int reversal = -1;

            string debit = "0";
            string credit = "0";
            string BtwCode = "";
            string description = booking.Description;
            string team = bookingRule.CostCenterCode;

            if (bookingRule.PriceExclusive > 0)
            {
                debit = bookingRule.PriceExclusive.ToString();
            }
            else
            {
                credit = Convert.ToString(reversal * bookingRule.PriceExclusive);
            }

            if (bookingRule.Btw != null)
            {
                BtwCode = bookingRule.Btw.Code;
            }

            var result = new StringBuilder();
            result.Append(
                CreateFormattedValue("G", 1) +
                CreateFormattedValue(bookingRule.Ledger ?? "", 9) +
                CreateFormattedValue(debit ?? "", 13) +
                CreateFormattedValue(credit ?? "", 13) +
                CreateFormattedValue(BtwCode ?? "", 2) +
                CreateFormattedValue(description ?? "", 30) +
                CreateFormattedValue(team ?? "", 9, false)
                );

            result.Append(EOL);

            return result.ToString();
        }

        /// <summary>
        /// Sales layout: a debtor line (type D) with the invoice total, an optional VAT line, then
        /// one line per rule. VAT and rule amounts are negated so they land on the credit side.
        /// Example: total 121, VAT 21 and one rule of 100 give D debit 121, G credit 21 and G
        /// credit 100, which balance.
        /// </summary>
        private string FileFormatSales(Booking booking)
        {
            var result = new StringBuilder();
            result.Append(CreateSalesBookingLine(booking, "D", booking.Relation?.Code, booking.InvoicePrice, "", ""));

            // When no rule has a VAT card, the VAT line still appears, but its account and code
            // are empty.
            var rule = booking.BookingRules.Where(r => r.Btw != null && r.Btw.Card != null).FirstOrDefault();
            if (booking.InvoiceBTW != null && booking.InvoiceBTW != 0)
            {
                result.Append(CreateSalesBookingLine(booking, "G", rule?.Btw.Card, -booking.InvoiceBTW, rule?.Btw.Code, booking.Description));
            }

            foreach (var bookingRule in booking.BookingRules)
            {
                result.Append(CreateSalesBookingLine(booking, "G", bookingRule.Ledger, -bookingRule.PriceExclusive, bookingRule.Btw?.Code, booking.Description, bookingRule.CostCenterCode));
            }

            return result.ToString();
        }

        /// <summary>
        /// A positive amount goes to debit with credit 0; otherwise debit is 0 and credit holds the
        /// negated amount. A null amount fails the &gt; 0 test and, through Convert.ToString of
        /// null, leaves credit empty.
        /// </summary>
        private string CreateSalesBookingLine(Booking booking, string type, string account, decimal? amount, string btwCode, string description, string team = "")
        {
            return CreatePurchaseGeneralPartBookingline(booking) +
                CreateFormattedValue(type, 1) +
                CreateFormattedValue(account ?? "", 9) +
                CreateFormattedValue(amount > 0 ? amount.ToString() : "0", 13) +
                CreateFormattedValue(amount > 0 ? "0" : Convert.ToString(-1 * amount), 13) +
                CreateFormattedValue(btwCode ?? "", 2) +
                CreateFormattedValue(description ?? "", 30) +
                CreateFormattedValue(team ?? "", 9, false) +
                EOL;
        }

        /// <summary>
        /// Turns the stored bookings into the file: a row of column codes, a row of their
        /// descriptions, then every booking's lines as UTF-8. Only Sales and Purchase set a file
        /// name. Any exception marks the result invalid and adds a generic error instead of
        /// propagating.
        /// </summary>
        public FileResult CreateFile()
        {
            var result = new FileResult
            {
                Valid = true
            };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        result.FileName = "JPVERK";
                        break;
                    case BookingType.Purchase:
                        result.FileName = "JPINK";
                        break;
                    default:
                        break;
                }

                result.FileExtension = "csv";

                var headers = new StringBuilder();

                var row1 = new List<string> { "JAAR", "PER#", "BKDAT", "ADMIN", "BKS#", "FAC#", "DAGB", "TYPR", "REK#", "BEDRD", "BEDRC", "BTWC", "OMS", "KOSP" };
                foreach (string row1Header in row1)
                {
                    // Every header value is followed by the separator, so both header rows end
                    // with a semicolon before the line break.
                    headers.Append(CreateFormattedValue(row1Header, row1Header.Length));
                }
                headers.Append("\r\n");
                var row2 = new List<string> { "Jaar", "Periode", "Boekingsdatum", "Administratie", "Boekstuknummer", "Factuurnummer", "Dagboek", "Type rekening", "Rekeningnummer", "Bedrag Debet", "Bedrag Credit", "BTW Code", "Omschrijving", "Kostenplaat" };
                foreach (string row2Header in row2)
                {
                    headers.Append(CreateFormattedValue(row2Header, row2Header.Length));
                }
                headers.Append("\r\n");
                
                result.Bytes = Encoding.UTF8.GetBytes(headers + string.Concat(Bookings));
            }
            catch (Exception)
            {
                result.Valid = false;

                result.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }
            return result;
        }

        /// <summary>
        /// Formats the booking at once with the current Period, AdministrationId and BookDocumentId
        /// and stores the text. Bookings of any other type add nothing, yet the result is still
        /// valid.
        /// </summary>
        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result() { Valid = true };
            switch (BookingType)
            {
                case BookingType.Sales:
                    Bookings.Add(FileFormatSales(booking));
                    break;
                case BookingType.Purchase:
                    Bookings.Add(FileFormatPurchase(booking));
                    break;
                default:
                    break;
            }

            return Task.FromResult(result);
        }

        public void SetAdministrationId(int? adminId)
        {
            AdministrationId = adminId;
        }

        /// <summary>
        /// Affects only bookings added after this call, because the value is baked into text that
        /// is already stored.
        /// </summary>
        public void SetPeriod(int? period)
        {
            Period = period;
        }

        public void SetBookDocumentId(int? documentId)
        {
            BookDocumentId = documentId;
        }

        /// <summary>
        /// Writes one quoted, semicolon-separated row per relation after a fixed header row. Double
        /// quotes inside name, street and city are doubled; other fields go in as they are, and
        /// street and house number share the address column. A null list throws inside the try and
        /// gives an invalid result.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            var result = new FileResult()
            {
                Valid = true,
                FileExtension = "csv"
            };

            List<string> relationItems = new List<string>();
            switch (BookingType)
            {
                case CalvaDor.AccountancyBookingLibrary.Entities.BookingType.Sales:
                    result.FileName = "Afas-deb";
                    break;
                case CalvaDor.AccountancyBookingLibrary.Entities.BookingType.Purchase:
                    result.FileName = "Afas-cred";
                    break;
                default:
                    break;
            }
            try
            {
                // The header row ends with a semicolon before the line break; data rows do not.
                relationItems.Add("\"Relatienummer\";\"Bedrijfsnaam\";\"Adres\";\"Postcode\";\"Plaats\";\"Zoekcode\";\"Telefoon\";\"Fax\";\"Banknummer\";\"BTW-Nummer\";\"Land\";\r\n");

                string relationItem = String.Empty;

                foreach (var relation in relations)
                {
                    relationItem = "\"" + relation.Code + "\";\"" + relation.Name?.Replace("\"", "\"\"") + "\";\"" + relation.Street?.Replace("\"", "\"\"") + " " + relation.HouseNumber + "\";\"" + relation.ZipCode + "\";\"" + relation.City?.Replace("\"", "\"\"") + "\";\"" + relation.SearchCode + "\";";
                    relationItem = relationItem + "\"" + relation.Telephone + "\";\"" + relation.Fax + "\";\"" + relation.Iban + "\";\"" + relation.VatNumber + "\";\"" + relation.Country + "\"\r\n";

                    relationItems.Add(relationItem);
                }

                result.Bytes = Encoding.UTF8.GetBytes(string.Concat(relationItems));
            }
            catch (Exception)
            {
                result.Valid = false;

                result.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return Task.FromResult(result);
        }

        private enum Align
        {
            None,
            Left,
            Right
        }
    }
}
