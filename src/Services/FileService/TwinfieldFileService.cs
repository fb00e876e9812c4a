/*
 * Collects bookings as semicolon-separated Twinfield text lines and turns them into a one-sheet
 * Excel workbook, and can also write a comma-separated relation file. Each booking passed to
 * DoBookingService becomes one line for the invoice total plus one line per booking rule, stored
 * together as a single string in Bookings. CreateFile later splits those strings back into lines
 * and fields and writes them under the column titles from Header. Period and year are read when a
 * booking is formatted, so SetPeriod and SetPeriodYear must be called before bookings are added.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Utilities;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class TwinfieldFileService : BookingService, IFileService, IRelationService, IHasPeriod, IHasPeriodYear
    {
        /// <summary>
        /// Column titles for row 1, split on commas in CreateFile; their order matches the field
        /// order of the header and sub lines.
        /// </summary>
        private static readonly string Header = "code,valuta,factuurdatum,periode,factuurnummer,vervaldatum,nummer,grtboekrek,rel_kpl,prj_activa,bedrag,debitcredit,omschrijving,btwcode";

        private int? Period;
        private int? PeriodYear;
        /// <summary>
        /// One entry per added booking, each holding its header line and rule lines separated by
        /// CRLF.
        /// </summary>
        protected List<string> Bookings = new List<string>();

        /// <summary>
        /// Customer card, journal code and book number go into every booking line, so their
        /// validation is switched on only when the service books; passing false leaves them off.
        /// </summary>
        public TwinfieldFileService(bool bookingService = true)
        {
            Name = SoftwareService.Twinfield_Excel_FileService;
            if (bookingService)
            {
                Validation.EnableCustomerCard();
                Validation.EnableJournalCode();
                Validation.EnableBookNumber();
            }
        }
        protected string CreateBooking(Booking booking)
        {
            StringBuilder sb = new StringBuilder();
            // The value from SetMaxLenght(40) is stored back on the booking's own Relation, so the
            // change stays on that object after this method returns.
            booking.Relation.Name = booking.Relation.Name.SetMaxLenght(40);

            sb.Append(CreateHeaderLine(booking));

            foreach (BookingRule bookingRule in booking.BookingRules)
            {

                sb.Append(CreateSubLine(booking, bookingRule));
            }
            return sb.ToString();
        }
        private string CreateHeaderLine(Booking booking)
        {
            // Purchase totals go to credit and any other type, sales included, to debit;
            // CreateSubLine uses the opposite side for the rule lines.
            string creditORdebit = BookingType == BookingType.Purchase ? "credit" : "debit";

            // Fields follow Header: journal code, EUR, yyyyMMdd date, year and period joined by a
            // slash, invoice number, empty due date, book number, customer card, relation code,
            // empty project, total, side, then description with semicolons turned into commas so
            // it cannot split the field. A null year or period formats as empty text, so with
            // neither set the period field is just "/".
            return String.Format("{0};EUR;{1:yyyyMMdd};{2}/{3};{4};;{5};{6};{7};;{8};{9};{10};\r\n",
                booking.JournalCode,
                booking.InvoiceDate, PeriodYear,
                Period,
                booking.InvoiceNumber,
                booking.BookNumber,
                booking.CustomerCard,
                booking.Relation.Code,
                booking.InvoicePrice.ConvertToDotNumber(),
                creditORdebit,
                booking.Description?.Replace(";", ",").SetMaxLenght(40));
        }
        private string CreateSubLine(Booking booking, BookingRule bookingRule)
        {
            string creditORdebit = BookingType == BookingType.Purchase ? "debit" : "credit";

            // The ledger takes the column the header line fills with the customer card, the
            // relation and project columns stay empty, the amount is the rule's price excluding
            // VAT, and the VAT card fills the last column.
            return String.Format("{0};EUR;{1:yyyyMMdd};{2}/{3};{4};;{5};{6};;;{7};{8};{9};{10}\r\n",
                booking.JournalCode,
                booking.InvoiceDate,
                PeriodYear,
                Period,
                booking.InvoiceNumber,
                booking.BookNumber,
                bookingRule.Ledger,
                bookingRule.PriceExclusive.ConvertToDotNumber(),
                creditORdebit,
                booking.Description?.Replace(";", ",").SetMaxLenght(40),
                bookingRule.Btw.Card);
        }
        public FileResult CreateFile()
        {
            FileResult fileResult = new FileResult { Valid = true };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "Twinfield_Vrk";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "Twinfield_Ik";
                        break;
                }

                fileResult.FileExtension = "xlsx";
                List<string[]> headerFields = new List<string[]> {
                    Header.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                };
                List<string> fieldList = new List<string>();
                // Splitting on CRLF drops the empty piece after each final line break; each line
                // is then split on semicolons into one cell per field.
                foreach (var bookingString in Bookings)
                {
                    fieldList.AddRange(bookingString.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                }
                var bookingFields = new List<string[]>();
                foreach (var f in fieldList)
                {
                    bookingFields.Add(f.Split(';'));
                }
                var wb = new XLWorkbook();
                var ws = wb.Worksheets.Add(fileResult.FileName);
                ws.Cell(1, 1).InsertData(headerFields);

                // Booking rows start at row 2, directly under the header row.
                ws.Cell(2, 1).InsertData(bookingFields);
                ws.Cells(string.Format("K2:K{0}", bookingFields.Count() + 1));

                MemoryStream stream = new MemoryStream();
                wb.SaveAs(stream);
                fileResult.Bytes = stream.ToArray();
            }
            catch (Exception e)
            {
                fileResult.Valid = false;
                // With no inner exception this formats as empty text.
                fileResult.Errors.Add(string.Format("{0}", e.InnerException));
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return fileResult;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            Result result = new Result();
            result.Valid = true;
            Bookings.Add(CreateBooking(booking));
            return Task.FromResult(result);
        }

        public void SetPeriod(int? period)
        {
            Period = period;
        }

        public void SetPeriodYear(int? year)
        {
            PeriodYear = year;
        }

        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            // https://login.twinfield.com/help/documentatie/nl/webservices/datafiles.htm#Example_datafile

            FileResult fileResult = new FileResult { Valid = true, FileExtension = "csv" };
            List<string> List = new List<string>();
            switch (BookingType)
            {
                case BookingType.Sales:
                    fileResult.FileName = "Twinfield-deb";
                    break;
                case BookingType.Purchase:
                    fileResult.FileName = "Twinfield-cred";
                    break;
            }
            try
            {

                string rel_cust_item = string.Empty;
                string customer = BookingType == BookingType.Sales ? "," : string.Empty;
                string headers = BookingType == BookingType.Sales ? ",,,,,,,30,FALSE,,FALSE,,,,,,,,,,,"
                                                                  : ",,,,,,,,,,,,,,,,,,,30,FALSE,,,,,,";
                foreach (Relation relation in relations)
                {
                    // Unquoted comma-separated line: code, name, an extra empty column for sales
                    // only, TRUE, invoice, an empty column, street and house number joined by a
                    // space, an empty column, zip code, city, country, telephone, fax, VAT number,
                    // then the fixed trailing columns chosen above.
                    rel_cust_item = relation.Code + "," + relation.Name + "," + customer + "TRUE,invoice,,"
                                                                  + relation.Street + " " + relation.HouseNumber + ",,"
                                                                  + relation.ZipCode + "," + relation.City + "," + relation.Country + ",";
                    rel_cust_item += relation.Telephone +
                                     "," + relation.Fax +
                                     "," + relation.VatNumber + headers + "\r\n";
                    List.Add(rel_cust_item);
                }
                fileResult.Bytes = System.Text.Encoding.UTF8.GetBytes(String.Concat(List));
            }
            catch (Exception)
            {
                // A null relation list or relation throws inside the loop and ends here as an
                // invalid result without bytes.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }
            return Task.FromResult(fileResult);
        }
    }
}
