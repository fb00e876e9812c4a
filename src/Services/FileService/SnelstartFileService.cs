/*
 * Builds a semicolon-separated journal of bookings and outputs it either as CSV text or as an xlsx
 * worksheet, plus a separate relation CSV. The FileType given to the constructor sets Name and
 * decides which output CreateFile produces. BookingType, held by the base class, decides the file
 * names and the side of each amount: sales put the invoice total in the debit column and the rule
 * amounts in credit, while purchases do the reverse. Each processed booking is stored in Bookings
 * as one multi-line string. CreateCSV and CreateExcel both read that list, and the Excel path
 * splits the strings back into rows and cells. Bookings must be processed before CreateFile.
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

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class SnelstartFileService : BookingService, IFileService, IRelationService
    {
        /// <summary>
        /// Ten column names; CreateExcel splits this into the header row and styles A1:J1, which
        /// spans exactly these ten columns.
        /// </summary>
        private static readonly string Header = "fldDagboek;fldBoekingcode;fldDatum;fldGrootboeknummer;fldDebet;fldCredit;fldVolgnummer;fldOmschrijving;fldRelatiecode;fldFactuurnummer";
        private readonly FileType FileType;
        private readonly List<string> Bookings = new List<string>();
        public SnelstartFileService(FileType fileType) : base()
        {
            FileType = fileType;

            switch (fileType)
            {
                case FileType.Excel:
                    Name = SoftwareService.Snelstart_Excel_FileService;
                    break;
                case FileType.csv:
                    Name = SoftwareService.Snelstart_CSV_FileService;
                    break;

            }
            // Only this constructor enables the customer-card check; the parameterless one sets
            // neither Name nor FileType.
            Validation.EnableCustomerCard();
        }
        public SnelstartFileService() : base()
        {

        }

        /// <summary>
        /// Writes one total line booking the invoice price as credit on the CustomerCard ledger,
        /// then two debit lines per rule: the net amount on the rule's ledger and the VAT amount on
        /// the VAT card. For example, an invoice of 121 with one rule of 100 net and 21 VAT gives
        /// three lines: credit 121, debit 100 and debit 21. InvoiceDate, InvoicePrice and the rule
        /// prices are read with .Value, so they must be set.
        /// </summary>
        private string FileFormatPurchase(Booking booking)
        {
            var sb = new StringBuilder();
            // Semicolons in the description become commas so that it stays a single field when
            // CreateExcel splits on ';'.
            var description = booking.Description?.Replace(";", ",");
            // The customer card fills both the journal and the ledger column, and BookNumber fills
            // both the booking code and the sequence number; each line ends with ';' before CRLF.
            sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{booking.CustomerCard};{0};{booking.InvoicePrice.Value};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
            foreach (var br in booking.BookingRules)
            {
                sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{br.Ledger};{br.PriceExclusive.Value};{0};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
                sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{br.Btw.Card};{br.Btw.Price.Value};{0};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Mirror of FileFormatPurchase with the sides swapped: the total goes to debit and the
        /// rule net and VAT amounts go to credit.
        /// </summary>
        private string FileFormatSales(Booking booking)
        {
            var sb = new StringBuilder();
            var description = booking.Description?.Replace(";", ",");
            sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{booking.CustomerCard};{booking.InvoicePrice.Value};{0};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
            foreach (var br in booking.BookingRules)
            {
                sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{br.Ledger};{0};{br.PriceExclusive.Value};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
                sb.Append($"{booking.CustomerCard};{booking.BookNumber};{booking.InvoiceDate.Value:yyyy-MM-dd};{br.Btw.Card};{0};{br.Btw.Price.Value};{booking.BookNumber};{description};{booking.Relation.Code};{booking.InvoiceNumber};\r\n");
            }

            return sb.ToString();
        }

        public FileResult CreateFile()
        {

            // Any file type other than Excel falls through to CSV.
            switch (FileType)
            {
                case FileType.Excel:
                    return (CreateExcel());

                case FileType.csv:
                    return CreateCSV();
                default:
                    return CreateCSV();
            }

        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result() { Valid = true };

            // Booking types other than Sales and Purchase add nothing but still report a valid
            // result.
            switch (BookingType)
            {
                case BookingType.Sales:
                    Bookings.Add(FileFormatSales(booking)); break;

                case BookingType.Purchase:
                    Bookings.Add(FileFormatPurchase(booking)); break;

            }

            return Task.FromResult(result);

        }

        private FileResult CreateCSV()
        {
            var file = new FileResult() { Valid = true };

            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        file.FileName = "SNELSTART_JP_Verkoop"; break;
                    case BookingType.Purchase:
                        file.FileName = "SNELSTART_JP_Inkoop"; break;
                }
                file.FileExtension = "csv";

                // Every stored booking already ends in CRLF, so plain concatenation after the
                // header line gives one row per line; with no bookings the file holds only the
                // header.
                file.Bytes = System.Text.Encoding.UTF8.GetBytes(Header + "\r\n" + string.Concat(Bookings));
            }
            catch (Exception ex)
            {
                file.Valid = false;
                file.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return file;
        }

        private FileResult CreateExcel()
        {
            var file = new FileResult() { Valid = true };
            try
            {

                switch (BookingType)
                {
                    case BookingType.Sales:
                        file.FileName = "SNELSTART_JP_Verkoop"; break;
                    case BookingType.Purchase:
                        file.FileName = "SNELSTART_JP_Inkoop"; break;
                }
                file.FileExtension = "xlsx";

                List<string[]> headerValues = new List<string[]>();

                headerValues.Add(Header.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

                List<string> details = new List<string>();

                foreach (var d in Bookings)
                {
                    // RemoveEmptyEntries drops the empty piece that follows each booking's final
                    // CRLF.
                    details.AddRange(d.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                }

                List<string[]> bookingValues = new List<string[]>();

                foreach (var booking in details)
                {
                    // TrimEnd removes the trailing separator so no extra empty cell appears; it
                    // also strips trailing empty fields, which simply leaves those cells blank.
                    bookingValues.Add(booking.TrimEnd(';').Split(';'));
                }

                var workbook = new XLWorkbook();
                // The worksheet is named after the file name chosen above.
                var sheet = workbook.Worksheets.Add(file.FileName);
                sheet.Cell(1, 1).InsertData(headerValues);
                // Data starts on row 2, directly under the single header row inserted in row 1.
                sheet.Cell(2, 1).InsertData(bookingValues);

                var header = sheet.Range("A1:J1");
                header.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                header.Style.Font.Bold = true;
                header.Style.Font.FontColor = XLColor.White;
                header.Style.Fill.BackgroundColor = XLColor.SteelBlue;

                // The autofilter covers the header and all data rows, because RangeUsed spans
                // every filled cell.
                sheet.RangeUsed().SetAutoFilter();

                var stream = new MemoryStream();
                workbook.SaveAs(stream);
                // ToArray copies the whole buffer regardless of the stream position left by
                // SaveAs.
                file.Bytes = stream.ToArray();
            }

            catch (Exception ex)
            {
                file.Valid = false;
                file.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return file;


        }

        /// <summary>
        /// Writes a header line and then one semicolon line per relation. The contact person and
        /// bank number columns stay empty, and street and house number share the address field
        /// separated by a space. An empty list yields only the header. The file name is set outside
        /// the try, and only the content building is guarded.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            var file = new FileResult() { Valid = true, FileExtension = "csv" };

            List<string> content = new List<string>();

            switch (BookingType)
            {
                case BookingType.Sales:
                    file.FileName = "Snelstart-deb"; break;
                case BookingType.Purchase:
                    file.FileName = "Snelstart-cred"; break;
            }

            try
            {
                content.Add("Relatiecode;Naam;Contactpersoon;Adres;Postcode;Plaats;Telefoon;Fax;Banknummer;Iban;Bic;Email\r\n");
                string rec = string.Empty;
                foreach (var r in relations)
                {
                    rec = $"{r.Code};{r.Name};;{r.Street} {r.HouseNumber};{r.ZipCode};{r.City};";
                    rec += $"{r.Telephone};{r.Fax};;{r.Iban};{r.Bic};{r.Email};\r\n";
                    content.Add(rec);
                }

                file.Bytes = Encoding.UTF8.GetBytes(string.Concat(content));
            }
            catch (Exception ex)
            {
                file.Valid = false;
                file.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return Task.FromResult(file);
        }
    }
}
