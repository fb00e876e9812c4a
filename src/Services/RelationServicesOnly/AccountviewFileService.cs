/*
 * Turns a list of relations into one UTF-8 CSV file for an accounting package, as debtors for
 * sales and as creditors for purchases. CreateRelationFile picks the row builder from the
 * inherited BookingType and joins the rows it returns into the file bytes. Any failure while
 * building is reported through the FileResult rather than thrown. Posting bookings is not
 * supported by this service.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.RelationServicesOnly
{
    /// <summary>
    /// Serves only relation exports; the BookingService base supplies BookingType and Name, and its
    /// booking hook is refused below.
    /// </summary>
    class AccountviewFileService : BookingService, IRelationService
    {
        public AccountviewFileService() : base()
        {
            Name = SoftwareService.Accountview_CSV_FileService;
        }


        /// <summary>
        /// Builds one creditor row per relation, each ending in CRLF so that simply joining the
        /// rows yields the file. Name, Street and City have embedded quotes doubled, so a name like
        /// A "B" becomes "A ""B""". Every other value is inserted as is. Street and HouseNumber
        /// share one field, joined by a space. Some empty columns are quoted and others are bare,
        /// and the file layout depends on those positions. An empty list gives an empty list.
        /// </summary>
        private List<string> CreateCreditorstrings(List<Relation> relations)
        {
            List<string> bytes = new List<string>();
            string rowString = string.Empty;
            foreach (Relation relation in relations)
            {
                rowString = $"\"{relation.Code}\",\"{relation.Name?.Replace("\"", "\"\"")}\",\"{relation.Street?.Replace("\"", "\"\"")} {relation.HouseNumber}\",\"\",\"{relation.ZipCode}\",\"{relation.City?.Replace("\"", "\"\"")}\",\"{relation.Country}\",\"\",\"\"," +
                            $"\"{relation.Telephone}\",\"{relation.Fax}\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\"" +
                            $",\"\",\"\",\"\",\"\",\"\",,\"\",\"\",\"{relation.Iban}\",\"{relation.Bic}\",,,,,,,,,,,\"{relation.VatNumber}\",\"\"" +
                            $"\r\n";
                bytes.Add(rowString);
            }

            return bytes;
        }


        /// <summary>
        /// Uses the same escaping and CRLF endings as the creditor rows, but the empty columns at
        /// the end differ, so Iban, Bic and VatNumber land in other column positions than in the
        /// creditor layout.
        /// </summary>
        private List<string> CreateDebtorstrings(List<Relation> relations)
        {
            List<string> bytes = new List<string>();
            string rowString = string.Empty;
            foreach (Relation relation in relations)
            {
                rowString = $"\"{relation.Code}\",\"{relation.Name?.Replace("\"", "\"\"")}\",\"{relation.Street?.Replace("\"", "\"\"")} {relation.HouseNumber}\",\"\",\"{relation.ZipCode}\",\"{relation.City?.Replace("\"", "\"\"")}\",\"{relation.Country}\",\"\",\"\"," +
                            $"\"{relation.Telephone}\",\"{relation.Fax}\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\"" +
                            $",\"\",\"\",\"\",\"\",\"\",\"\",,\"\",\"\",\"\",\"{relation.Iban}\",\"{relation.Bic}\",,,,,,,,,,\"\",\"{relation.VatNumber}\",\"\"" +
                            $"\r\n";
                bytes.Add(rowString);
            }

            return bytes;
        }

        /// <summary>
        /// Sales selects the debtor layout and Purchase the creditor layout. Any other BookingType
        /// leaves FileName unset and the row list empty, which still gives a valid result with zero
        /// bytes. The result is returned as an already completed task.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            var fileResult = new FileResult()
            {
                Valid = true,
                FileExtension = "csv"

            };
            List<string> bytes = new List<string>();
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = $"Accountview-deb";
                        bytes = CreateDebtorstrings(relations);

                        break;

                    case BookingType.Purchase:
                        bytes = CreateCreditorstrings(relations);
                        fileResult.FileName = $"Accountview-cred";
                        break;
                }

                // Rows are joined with no separator because each row already ends in CRLF.
                fileResult.Bytes = Encoding.UTF8.GetBytes(string.Concat(bytes));
            }
            catch (Exception e)
            {
                // Any exception marks the result invalid and adds a fixed Dutch message instead of
                // propagating.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return Task.FromResult(fileResult);
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            // Relation-only service: every booking request ends in NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
