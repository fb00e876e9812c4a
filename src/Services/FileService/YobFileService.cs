/*
 * Collects bookings as Yob transaction elements and writes them as an XML file, and can also write
 * a quoted comma-separated relation file. DoBookingService turns each booking rule into one
 * transact element and appends it to Transacts. CreateFile wraps every collected element in a
 * VFPData root and returns the document as UTF-8 bytes. The period is read when a booking is
 * formatted, so SetPeriod must be called before bookings are added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class YobFileService : BookingService, IFileService, IRelationService, IHasPeriod
    {
        private int Bookings = 0;
        private int? Period;
        private readonly List<XElement> Transacts = new List<XElement>();

        /// <summary>
        /// Customer card and transaction date are written into every transaction, so their
        /// validation is switched on only when the service books.
        /// </summary>
        public YobFileService(bool bookingService = true)
        {
            Name = SoftwareService.Yob_XML_FileService;
            if (bookingService)
            {
                Validation.EnableCustomerCard();
                Validation.EnableTransactionDate();
            }
        }
        private List<XElement> CreateBooking(Booking booking)
        {
            var xLines = new List<XElement>();

            foreach (BookingRule bookingRule in booking.BookingRules)
            {
                // Each rule repeats the booking-level data, header and line description both set
                // to the booking description, so every transact element stands on its own.
                XElement transact = new XElement("transact");

                transact.Add(new XElement("dj_code", booking.CustomerCard));
                // A null period gives an empty element.
                transact.Add(new XElement("period", Period));
                transact.Add(new XElement("hdr_desc", booking.Description));
                transact.Add(new XElement("sub_nr", booking.Relation.Code));
                // Uses the transaction date, not the invoice date; a null value formats as empty
                // text.
                transact.Add(new XElement("inv_date", String.Format("{0:yyyy-MM-dd}", booking.TransactionDate)));
                transact.Add(new XElement("inv_nr", booking.InvoiceNumber));
                transact.Add(new XElement("acct_nr", bookingRule.Ledger));
                transact.Add(new XElement("trn_desc", booking.Description));
                // Nullable addition: if either the price excluding VAT or the VAT price is null
                // the sum is null and the element is left empty, e.g. 100 plus 21 gives 121.
                transact.Add(new XElement("amount", bookingRule.PriceExclusive + bookingRule.Btw.Price));
                transact.Add(new XElement("vat_code", bookingRule.Btw.Card));
                transact.Add(new XElement("vat_amt", bookingRule.Btw.Price));
                // Cost and profit-centre codes are always written as empty elements.
                transact.Add(new XElement("cost_code"));
                transact.Add(new XElement("pc_code"));

                xLines.Add(transact);
            }
            return xLines;
        }
        public FileResult CreateFile()
        {
            FileResult fileResult = new FileResult { Valid = true };
            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "Yob-vk";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "Yob-ik";
                        break;
                }

                fileResult.FileExtension = "xml";

                XDocument xDocument = new XDocument();

                xDocument.Declaration = new XDeclaration("1.0", "utf-8", null);

                XElement xElement = new XElement("VFPData");

                foreach (XElement t in Transacts)
                {
                    xElement.Add(t);
                }
                xDocument.Add(xElement);

                // XDocument.ToString leaves out the declaration, so it is written by hand on its
                // own line ahead of the document.
                string output = xDocument.Declaration.ToString() + "\r\n" + xDocument.ToString();

                // GetBytes adds no byte order mark, so the bytes start directly with the
                // declaration.
                fileResult.Bytes = System.Text.Encoding.UTF8.GetBytes(output);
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
            Transacts.AddRange(CreateBooking(booking));
            Bookings++;
            return Task.FromResult(result);
        }

        public void SetPeriod(int? period)
        {
            Period = period;
        }

        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            FileResult fileResult = new FileResult { Valid = true, FileExtension = "csv" };
            List<string> List = new List<string>();

            switch (BookingType)
            {
                case BookingType.Sales:
                    fileResult.FileName = "Yob-deb";
                    break;
                case BookingType.Purchase:
                    fileResult.FileName = "Yob-cred";
                    break;

            }
            try
            {
                string rel_cust_item = String.Empty;
                foreach (Relation relation in relations)
                {
                    // Every field is wrapped in double quotes; quotes inside name, street and city
                    // are doubled so those values stay inside their field. Street and house number
                    // share one field, joined by a space.
                    rel_cust_item = "\"" + relation.Code + "\",\"" + relation.Name?.Replace("\"", "\"\"") + "\",\"" + relation.Street?.Replace("\"", "\"\"") + " " + relation.HouseNumber + "\",\"\",\"" +
                                                         relation.ZipCode + "\",\"" + relation.City?.Replace("\"", "\"\"") + "\",\"\",\"" + relation.SearchCode + "\",\"\",";
                    // Telephone and fax, then IBAN and BIC after a run of empty quoted columns;
                    // some columns are written as nothing between commas.
                    rel_cust_item += "\"" + relation.Telephone + "\",\"" + relation.Fax + "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"" + relation.Iban + "\",\"" + relation.Bic +
                                    "\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\"";
                    // Email and VAT number are the last filled columns, each followed by fixed
                    // empty ones.
                    rel_cust_item += ",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\",\"" + relation.Email + "\",\"\",,,,,,,,,,\"\",\"" + relation.VatNumber +
                                     "\",\"\",\"\"\r\n";
                    List.Add(rel_cust_item);
                }
                fileResult.Bytes = System.Text.Encoding.UTF8.GetBytes(String.Concat(List));
            }
            catch (Exception)
            {
                // Any exception, such as from a null relation list, leaves an invalid result
                // without bytes.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }
            return Task.FromResult(fileResult);
        }
    }
}
