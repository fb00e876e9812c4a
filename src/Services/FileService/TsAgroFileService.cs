/*
 * Produces a comma-separated mutation file in which every booking becomes a numbered group of rows
 * with a fixed column layout, plus a relation export. BookingType chooses the purchase or sales
 * layout and the file names. The period set through SetPeriod is written into every row at the
 * moment DoBookingService formats the booking, not when CreateFile runs. Processed bookings
 * accumulate as strings in Bookings, and CreateFile concatenates them without a header. Unused
 * columns are filled with an empty quoted field, a 0 or nothing, so that every value keeps its
 * position.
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
    internal class TsAgroFileService : BookingService, IFileService, IRelationService, IHasPeriod
    {
        /// <summary>
        /// A null period interpolates as nothing, giving an empty quoted period field.
        /// </summary>
        private int? Period;
        private readonly List<string> Bookings = new List<string>();
        /// <summary>
        /// Two double-quote characters, an empty quoted field used as a column placeholder.
        /// </summary>
        private readonly string quotes = "\"\"";
        public TsAgroFileService(bool bookingService = true):base()
        {
            Name = SoftwareService.TsAgro_CSV_FileService;

            // The base validations are enabled only when constructed with true, which is the
            // default.
            if (bookingService)
            {
                Validation.EnableCustomerCard();
                Validation.EnableAmountBookingRule();
                Validation.EnableBookNumber();
                Validation.EnableAmountBookingRule();
            }

        }

        /// <summary>
        /// Row 0 carries the invoice total, marked I, with the relation code in field 11 and the
        /// price in field 13. Rows 1 to n hold one rule each, with the ledger in field 9, the net
        /// price in field 13, then the VAT card, VAT amount and rule amount further right. Decimals
        /// have ',' replaced by '.' so a comma-decimal culture value like 12,5 becomes 12.5 and
        /// doesn't split the field.
        /// </summary>
        private string FileFormatPurchase(Booking booking)
        {
            var sb = new StringBuilder();
            sb.Append("0," +
            $"\"I\",\"{booking.CustomerCard}\",\"{Period}\",{quotes}" +
            $",\"{booking.BookNumber}\",\"{booking.Description}\",\"{booking.InvoiceDate.Value:ddMMyy}\",{quotes},{quotes},\"{booking.Relation.Code}\"" +
            $",{quotes},{booking.InvoicePrice.Value.ToString().Replace(",", ".")},{quotes},{quotes},0,{quotes},0,{quotes},{quotes}" +
            $",{quotes},,{quotes},{quotes},{quotes},0,{quotes},{quotes},0,{quotes},{quotes},{quotes},{quotes},0,0,0,0,{quotes},{quotes},{quotes},{quotes}\r\n");

            int i = 1;

            foreach (var br in booking.BookingRules)
            {
                // The row counter continues from the total row, so three rules give rows numbered
                // 0 to 3.
                sb.Append($"{i},");
                sb.Append($"\"I\",\"{booking.CustomerCard}\",\"{Period}\",{quotes}" +
                    $",\"{booking.BookNumber}\",\"{booking.Description}\"," +
                    $"\"{booking.InvoiceDate.Value:ddMMyy}\",\"{br.Ledger}\",{quotes},{quotes}," +
                    $"{quotes},{br.PriceExclusive.Value.ToString().Replace(",", ".")},{quotes},{quotes},0,{quotes},0,{quotes},{quotes},\"{br.Btw.Card}\"," +
                    $"{br.Btw.Price.Value.ToString().Replace(",", ".")},{quotes},{quotes},{quotes},0,{quotes},{quotes},{br.Amount.Value.ToString().Replace(",", ".")},{quotes},{quotes},{quotes},{quotes},0,0,0,0,{quotes},{quotes},{quotes},{quotes}\r\n");
                i++;
            }


            return sb.ToString();
        }

        /// <summary>
        /// Same layout as FileFormatPurchase except for the V marker and the total row, where the
        /// relation code sits one column earlier, in field 10; the price stays in field 13.
        /// </summary>
        private string FileFormatSales(Booking booking)
        {
            var sb = new StringBuilder();
            sb.Append(
                $"0," +
                $"\"V\",\"{booking.CustomerCard}\",\"{Period}\",{quotes}" +
                $",\"{booking.BookNumber}\",\"{booking.Description}\"," +
                $"\"{booking.InvoiceDate.Value:ddMMyy}\",{quotes},\"{booking.Relation.Code}\"," +
                $"{quotes},{quotes},{booking.InvoicePrice.Value.ToString().Replace(",", ".")},{quotes},{quotes}," +
                $"0,{quotes},0,{quotes},{quotes},{quotes},,{quotes},{quotes},{quotes},0,{quotes},{quotes}," +
                $"0,{quotes},{quotes},{quotes},{quotes},0,0,0,0,{quotes},{quotes},{quotes},{quotes}\r\n");

            int i = 1;
            foreach (var br in booking.BookingRules)
            {
                sb.Append($"{i},");
                sb.Append($"\"V\",\"{booking.CustomerCard}\",\"{Period}\",{quotes}" +
                    $",\"{booking.BookNumber}\",\"{booking.Description}\"," +
                    $"\"{booking.InvoiceDate.Value:ddMMyy}\",\"{br.Ledger}\",{quotes},{quotes},{quotes}," +
                    $"{br.PriceExclusive.Value.ToString().Replace(",", ".")},{quotes},{quotes},0,{quotes},0,{quotes},{quotes},\"{br.Btw.Card}\"," +
                    $"{br.Btw.Price.Value.ToString().Replace(",", ".")},{quotes},{quotes},{quotes},0,{quotes}," +
                    $"{quotes},{br.Amount.Value.ToString().Replace(",", ".")},{quotes},{quotes},{quotes},{quotes},0,0,0,0,{quotes},{quotes},{quotes},{quotes}\r\n");
                i++;
            }

            return sb.ToString();
        }

        public FileResult CreateFile()
        {
            var file = new FileResult() { Valid = true };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        file.FileName = "FMUTAVRK"; break;
                    case BookingType.Purchase:
                        file.FileName = "FMUTAINK"; break;
                }
                file.FileExtension = "csv";

                // No header row is written, so an empty Bookings list produces an empty file.
                file.Bytes = Encoding.UTF8.GetBytes(string.Concat(Bookings));
            }
            catch (Exception ex)
            {
                file.Valid = false;
                file.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return file;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result() { Valid = true };
            // Booking types other than Sales and Purchase leave this empty, and an empty string is
            // still added.
            string allBookings = string.Empty;

            switch (BookingType)
            {
                case BookingType.Sales:
                    allBookings = FileFormatSales(booking); break;

                case BookingType.Purchase:
                    allBookings = FileFormatPurchase(booking); break;

            }
            Bookings.Add(allBookings);

            return Task.FromResult(result);

        }

        /// <summary>
        /// Affects only bookings processed after this call, because earlier ones are already
        /// formatted with the old period.
        /// </summary>
        public void SetPeriod(int? period)
        {
            Period = period;
        }

        /// <summary>
        /// Each relation becomes one comma-separated row with no header. Street and house number
        /// are joined by a space in field 3 and the search code sits in field 8, while the many
        /// empty placeholders hold IBAN, BIC, e-mail and VAT number at fixed positions further
        /// right. An empty list gives an empty file.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            var file = new FileResult() { Valid = true, FileExtension = "csv" };

            List<string> content = new List<string>();

            switch (BookingType)
            {
                case BookingType.Sales:
                    file.FileName = "TsAgro-deb"; break;
                case BookingType.Purchase:
                    file.FileName = "TsAgro-cred"; break;
            }

            try
            {
                string rec = string.Empty;
                foreach (var r in relations)
                {
                    rec = "\"" + r.Code + "\",\"" + r.Name + "\",\"" + r.Street + " " + r.HouseNumber + "\",\"\",\"" + r.ZipCode + "\",\"" + r.City + "\",\"\",\"" + r.SearchCode + "\",\"\",";
                    rec += "\"" + r.Telephone + "\",\"" + r.Fax + "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"" + r.Iban + "\",\"" + r.Bic + "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\"";
                    rec += ",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\",\"" + r.Email + "\",\"\",,,,,,,,,,\"\",\"" + r.VatNumber + "\",\"\",\"\"\r\n";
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
