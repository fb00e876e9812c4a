/*
 * Collects bookings as semicolon-separated Visma eAccounting lines and writes them as a UTF-8 CSV
 * file. DoBookingService formats each booking into one line per booking rule and appends the text
 * to _bookings. CreateFile puts a header row at the front of that list and encodes the whole list
 * as bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class VismaEaccountingFileService : BookingService, IFileService
    {
        /// <summary>
        /// One string per added booking; CreateFile inserts the header row as the first entry.
        /// </summary>
        private readonly List<string> _bookings = new List<string>();

        public VismaEaccountingFileService()
        {
            Name = SoftwareService.VismaEaccounting_CSV_FileService;
        }
        private string FileFormatBooking(Booking booking)
        {
            StringBuilder sb = new StringBuilder();

            foreach (BookingRule regel in booking.BookingRules)
            {
                // Missing prices count as zero, e.g. 100 excluding VAT with no VAT price gives
                // 100.
                decimal plusBtw = 0;
                if (regel.PriceExclusive.HasValue)
                    plusBtw += regel.PriceExclusive.Value;

                if (regel.Btw.Price.HasValue)
                    plusBtw += regel.Btw.Price.Value;

                // A non-negative total fills the seventh column, under the Credit title, and
                // leaves the sixth empty; a negative one is made positive and placed in the sixth,
                // Debet, column. For example, -100 plus -21 VAT writes 121 in Debet. The amount is
                // formatted with the current culture.
                if (plusBtw >= 0)
                {
                    sb.Append(String.Format("{0};{1};{2:dd-MM-yyyy};{3};{4};;{5}\r\n", booking.Relation.Code,
                                                                                        booking.InvoiceNumber,
                                                                                        booking.InvoiceDate,
                                                                                        booking.Description,
                                                                                        regel.Ledger,
                                                                                        plusBtw));
                }
                else
                {
                    sb.Append(String.Format("{0};{1};{2:dd-MM-yyyy};{3};{4};{5};\r\n", booking.Relation.Code,
                                                                                        booking.InvoiceNumber,
                                                                                        booking.InvoiceDate,
                                                                                        booking.Description,
                                                                                        regel.Ledger,
                                                                                        plusBtw * -1));
                }

            }
            return sb.ToString();
        }
        public FileResult CreateFile()
        {
            FileResult fileResult = new FileResult { Valid = true };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "Verkoop";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "Inkoop";
                        break;
                }
                fileResult.FileExtension = "csv";
                StringBuilder sb = new StringBuilder();
                // Seven titles, each ending in a semicolon, joined into one line that matches the
                // seven fields of each booking line.
                List<string> headerFields = new List<string> {
                    "DebiteurNummer;",
                    "FactuurNummer;",
                    "FactuurDatum;",
                    "Omschrijving;",
                    "RekeningNummer;",
                    "Debet;",
                    "Credit;"
                };
                foreach (string Header in headerFields)
                {
                    sb.Append(Header);
                }

                sb.Append("\r\n");
                // The header goes into the stored list itself, ahead of every booking collected so
                // far.
                _bookings.Insert(0, sb.ToString());
                fileResult.Bytes = System.Text.Encoding.UTF8.GetBytes(String.Concat(_bookings));
            }
            catch (Exception)
            {
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return fileResult;
        }
        protected override Task<Result> DoBookingService(Booking booking)
        {
            Result result = new Result();
            result.Valid = true;
            _bookings.Add(FileFormatBooking(booking));
            return Task.FromResult(result);
        }
    }
}
