/*
 * Builds a quoted, semicolon-separated booking file and a relation file. DoBookingService formats
 * each booking into text right away, choosing purchase or sales by BookingType, and stores it in
 * Bookings. CreateFile adds one header row and encodes everything as UTF-8. Each booking gives a
 * relation line with the invoice total, one line per rule, and a second line on the VAT card when
 * a rule has a VAT amount. Amounts always use a dot as the decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class AfasFileService : BookingService, IFileService, IRelationService
    {
        /// <summary>
        /// Text per booking. CreateFile also inserts the header row into this list at index 0.
        /// </summary>
        private readonly List<string> Bookings = new List<string>();

        public AfasFileService(bool bookingService = true)
        {
            Name = SoftwareService.Afas_CSV_FileService;
            if(bookingService)
                Validation.EnableAmountBookingRule();
        }

        /// <summary>
        /// Quotes the value, doubles any embedded quotes and appends the separator, so a"b becomes
        /// "a""b";. A null value gives an empty quoted field.
        /// </summary>
        private string CreateFormattedValue(object value)
        {
            return string.Format("\"{0}\";", value?.ToString().Replace("\"", "\"\""));
        }

        /// <summary>
        /// Column order matches the CreateFile header: account, relation, booking date and document
        /// date (both the invoice date), empty document number, invoice number, description, debit,
        /// credit, VAT code and quantity. Relation, InvoiceDate and InvoicePrice must be set, or
        /// the dereference or .Value throws.
        /// </summary>
        private string FileFormatPurchase(Booking booking)
        {
            StringBuilder result = new StringBuilder();

            string relationCode = CreateFormattedValue(booking.Relation.Code);
            string invoiceDate = CreateFormattedValue(string.Format("{0:dd-MM-yyyy}", booking.InvoiceDate.Value));
            string invoiceNumber = CreateFormattedValue(booking.InvoiceNumber);
            string description = CreateFormattedValue(booking.Description);

            // Relation line: debit 0, the invoice price as credit, an empty VAT code and quantity
            // 0. Replacing commas turns a culture-formatted 12,50 into 12.50.
            result.Append(string.Format("\"\";{0}{1}{2}\"\";{3}{4}{5};{6};\"\";{7};\r\n", relationCode, invoiceDate, invoiceDate, invoiceNumber, description, 0, booking.InvoicePrice.Value.ToString().Replace(",", "."), 0));
            foreach (BookingRule line in booking.BookingRules)
            {
                string amount = line.Amount.Value.ToString().Replace(",", ".");
                string btwCode = CreateFormattedValue(line.Btw?.Code);
                // A rule with a non-zero VAT amount gets its net amount on its ledger, plus a
                // second line that books the VAT on the Btw card. Both lines carry the rule's
                // Amount as quantity.
                if (line.Btw != null && line.Btw.Price != 0)
                {
                    result.Append(string.Format("{0}\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", CreateFormattedValue(line.Ledger), invoiceDate, invoiceDate, invoiceNumber, description, line.PriceExclusive.Value.ToString().Replace(",", "."), 0, btwCode, amount));
                    result.Append(string.Format("\"{0}\";\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", line.Btw.Card, invoiceDate, invoiceDate, invoiceNumber, description, line.Btw.Price.Value.ToString().Replace(",", "."), 0, btwCode, amount));
                    continue;
                }

                result.Append(string.Format("{0}\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", CreateFormattedValue(line.Ledger), invoiceDate, invoiceDate, invoiceNumber, description, line.PriceExclusive.Value.ToString().Replace(",", "."), 0, btwCode, amount));
            }

            return result.ToString();
        }

        /// <summary>
        /// Mirror of the purchase layout: the invoice total is debited on the relation, and each
        /// rule's net and VAT amounts are credited. For example, a 121 debit is set against a 100
        /// rule and 21 VAT on credit. The relation line describes itself with the relation name and
        /// invoice number.
        /// </summary>
        private string FileFormatSales(Booking booking)
        {
            StringBuilder result = new StringBuilder();

            string relationCode = CreateFormattedValue(booking.Relation.Code);
            string invoiceDate = CreateFormattedValue(string.Format("{0:dd-MM-yyyy}", booking.InvoiceDate.Value));
            string invoiceNumber = CreateFormattedValue(booking.InvoiceNumber);
            string invoiceDescription = CreateFormattedValue(booking.Relation.Name + " " + booking.InvoiceNumber);
            string description = CreateFormattedValue(booking.Description);

            result.Append(string.Format("\"\";{0}{1}{2}\"\";{3}{4}{5};{6};\"\";{7};\r\n", relationCode, invoiceDate, invoiceDate, invoiceNumber, invoiceDescription, booking.InvoicePrice.Value.ToString().Replace(",", "."), 0, 0));
            foreach (BookingRule line in booking.BookingRules)
            {
                string amount = line.Amount.Value.ToString().Replace(",", ".");
                string btwCode = CreateFormattedValue(line.Btw?.Code);
                if (line.Btw != null && line.Btw.Price != 0)
                {
                    result.Append(string.Format("{0}\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", CreateFormattedValue(line.Ledger), invoiceDate, invoiceDate, invoiceNumber, description, 0, line.PriceExclusive.Value.ToString().Replace(",", "."), btwCode, amount));
                    result.Append(string.Format("\"{0}\";\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", line.Btw.Card, invoiceDate, invoiceDate, invoiceNumber, description, 0, line.Btw.Price.Value.ToString().Replace(",", "."), btwCode, amount));
                    continue;
                }

                result.Append(string.Format("{0}\"\";{1}{2}\"\";{3}{4}{5};{6};{7}{8};\r\n", CreateFormattedValue(line.Ledger), invoiceDate, invoiceDate, invoiceNumber, description, 0, line.PriceExclusive.Value.ToString().Replace(",", "."), btwCode, amount));
            }

            return result.ToString();
        }

        /// <summary>
        /// Inserts the header into Bookings itself, so each further call adds another header row at
        /// the front. Errors are caught, mark the result invalid and add a generic message.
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
                        result.FileName = "Verkoop";
                        break;
                    case BookingType.Purchase:
                        result.FileName = "Inkoop";
                        break;
                    default:
                        break;
                }

                result.FileExtension = "csv";

                var headers = new StringBuilder();

                List<string> row = new List<string> { "Rekeningnummer", "Deb/Cre nr", "Datum boeking", "Boekstukdatum", "Boekstuknummer", "Factuurnummer", "Omschrijving boeking", "Bedrag debet", "Bedrag credit", "BTW-Code", "Aantal" };
                foreach (string rowHeader in row)
                {
                    headers.Append(CreateFormattedValue(rowHeader));
                }
                headers.Append("\r\n");

                Bookings.Insert(0, headers.ToString());
                result.Bytes = Encoding.UTF8.GetBytes(string.Concat(Bookings));
            }
            catch (Exception)
            {
                result.Valid = false;

                result.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }
            return result;
        }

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

        /// <summary>
        /// Writes a header row and one quoted row per relation. Field values are inserted without
        /// doubling embedded quotes, and street and house number share the address column. A null
        /// list is caught and gives an invalid result.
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
                relationItems.Add("\"Relatienummer\";\"Bedrijfsnaam\";\"Adres\";\"Postcode\";\"Plaats\";\"Zoekcode\";\"Telefoon\";\"Fax\";\"Banknummer\";\"BTW-Nummer\";\"Land\";\r\n");

                string relationItem = String.Empty;

                foreach (var relation in relations)
                {
                    relationItem = "\"" + relation.Code + "\";\"" + relation.Name + "\";\"" + relation.Street + " " + relation.HouseNumber + "\";\"" + relation.ZipCode + "\";\"" + relation.City + "\";\"" + relation.SearchCode + "\";";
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
    }
}
