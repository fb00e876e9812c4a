/*
 * Turns each booking into flat "boe" rows, one per booking rule, keeps them in Boe, and CreateFile
 * writes every kept row under a "boekingsregels" root. Period and PeriodYear are copied into rows
 * when a booking is processed, so SetPeriod and SetPeriodYear must be called before the bookings
 * are processed, not just before CreateFile. CreateBooking changes the signs of prices on the
 * Booking object it receives. CreateRelationFile builds a debtor or creditor file only from the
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
    /// Methods that are specific to Muis
    /// </summary>
    internal class MuisFileService : BookingService, IFileService, IRelationService, IHasPeriod, IHasPeriodYear
    {
        #region private properties
        private int Bookings;
        /// <summary>
        /// A null period or year is written as an empty jr or pn element.
        /// </summary>
        private int? Period;
        private int? PeriodYear;
        /// <summary>
        /// Rows from all processed bookings, in order; nothing clears the list, so repeated
        /// CreateFile calls include earlier rows.
        /// </summary>
        private readonly List<XElement> Boe = new List<XElement>();
        #endregion

        #region public methods
        /// <summary>
        /// When bookingService is true, it checks the journal code and customer card, which
        /// CreateBooking writes into dagb and grb.
        /// </summary>
        public MuisFileService(bool bookingService = true)
        {
            Name = SoftwareService.Muis_XML_FileService;

            if (bookingService)
            {
                Validation.EnableJournalCode();
                Validation.EnableCustomerCard();
            }
        }
        #endregion

        #region overriden methods

        /// <summary>
        /// Format Booking for Muis Xml file
        /// </summary>        
        private List<XElement> CreateBooking(Booking booking)
        {
            // rowNr restarts at 0 for every booking, so rg numbers rows within one booking only.
            var rowNr = 0;
            var BoeReturn = new List<XElement>();
            const int multiply = -1;

            // Switch prefix if bookingtype is Purchase
            if (this.BookingType == BookingType.Purchase)
            {
                // For Purchase, this negates InvoicePrice on the caller's Booking object itself,
                // so the change stays after this call.
                booking.InvoicePrice = booking.InvoicePrice * multiply;
            }
            else
            {
                if (this.BookingType == BookingType.Sales)
                {
                    // Turn the VAT price negative for sales
                    foreach (var bookingRule in booking.BookingRules)
                    {
                        if (bookingRule.Btw != null)
                        {
                            // For Sales, this negates each rule's VAT amount on the caller's
                            // objects, so the VAT values written below are negative for sales.
                            bookingRule.Btw.Price = bookingRule.Btw.Price * multiply;
                        }
                    }
                }
            }

            foreach (var bookingRule in booking.BookingRules)
            {
                var boe = new XElement("boe");
                boe.Add(new XElement("adm", 0));
                boe.Add(new XElement("autoboe", "J"));
                // For Sales, PriceExclusive 100 with VAT 21, already negated to -21, gives 100 -
                // (-21) = 121; for Purchase, the same rule gives -100 - 21 = -121. Without VAT the
                // amount is plus or minus PriceExclusive, and a null PriceExclusive gives an empty
                // element.
                var rulePrice = (this.BookingType == BookingType.Purchase ? multiply : 1) * bookingRule.PriceExclusive - (bookingRule.Btw?.Price ?? 0);
                boe.Add(new XElement("bedr", rulePrice));
                boe.Add(new XElement("bedrboek", rulePrice));
                // When the rule has no VAT, these elements are written empty.
                boe.Add(new XElement("bedrbtw", bookingRule.Btw?.Price));
                boe.Add(new XElement("bedrbtwber", bookingRule.Btw?.Price));
                boe.Add(new XElement("bedrbtwglad", 0));
                boe.Add(new XElement("bedrincl", rulePrice));
                boe.Add(new XElement("btw", bookingRule.Btw?.Card));
                // The relation code goes into cre for Purchase and deb otherwise, and again into
                // rek.
                boe.Add(this.BookingType == BookingType.Purchase ? new XElement("cre", booking.Relation.Code) : new XElement("deb", booking.Relation.Code));
                boe.Add(new XElement("dagb", booking.JournalCode));
                // A null InvoiceDate formats to an empty string.
                boe.Add(new XElement("dat", string.Format("{0:yyyy-MM-dd}", booking.InvoiceDate)));
                // The side is always D, and the amounts carry the sign instead.
                boe.Add(new XElement("dc", "D"));
                boe.Add(new XElement("fact", booking.InvoiceNumber));
                boe.Add(new XElement("grb", booking.CustomerCard));
                boe.Add(new XElement("jr", this.PeriodYear));
                boe.Add(new XElement("omschr", booking.Description));
                boe.Add(new XElement("pn", this.Period));
                boe.Add(new XElement("rek", booking.Relation.Code));
                boe.Add(new XElement("rg", rowNr));
                boe.Add(new XElement("tegrek", bookingRule.Ledger));

                BoeReturn.Add(boe);

                rowNr++;
            }

            return BoeReturn;
        }

        /// <inheritdoc/>
        public FileResult CreateFile()
        {
            FileResult result = new FileResult { Valid = true };

            try
            {
                switch (this.BookingType)
                {
                    case BookingType.Sales:
                        result.FileName = "Muis-vk";
                        break;
                    case BookingType.Purchase:
                        result.FileName = "Muis-ik";
                        break;
                }

                result.FileExtension = "xml";

                XNamespace xsdNamespace = "http://www.w3.org/2001/XMLSchema";
                XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

                var doc = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                // The attribute is written as xsinoNamespaceSchemaLocation and turned into
                // xsi:noNamespaceSchemaLocation by the text replacement after serialization.
                var schemaLocation = new XAttribute("xsinoNamespaceSchemaLocation", "imuis_boekingsregel.xsd");
                // The root declares the xsi and xsd namespace prefixes and the schema version
                // attributes.
                var boekingsRegels = new XElement("boekingsregels",
                  new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace),
                  new XAttribute(XNamespace.Xmlns + "xsd", xsdNamespace),
                  schemaLocation,
                  new XAttribute("schemaVersion", "1971"),
                  new XAttribute("ignoreSchemaVersion", "true")
                );

                foreach (var boe in Boe)
                {
                    boekingsRegels.Add(boe);
                }

                doc.Add(boekingsRegels);

                // XDocument.ToString leaves out the declaration, so it is prepended here with
                // CRLF.
                var xmlString = doc.Declaration + "\r\n" + doc.ToString();

                // This renames the schema-location attribute in the serialized text, and any other
                // occurrence of the same text is rewritten as well.
                xmlString = xmlString.Replace("xsinoNamespaceSchemaLocation", "xsi:noNamespaceSchemaLocation");

                result.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception)
            {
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

            // Rows are built when the booking is processed, so the Period and PeriodYear in force
            // at that moment are the ones written.
            this.Boe.AddRange(this.CreateBooking(booking));
            this.Bookings++;

            return Task.FromResult(result);
        }

        /// <inheritdoc/>
        public void SetPeriod(int? period)
        {
            Period = period;
        }

        /// <inheritdoc/>
        public void SetPeriodYear(int? year)
        {
            PeriodYear = year;
        }
        #endregion

        /// <summary>
        /// The file name is chosen before the try block; types other than Sales and Purchase leave
        /// it unset.
        /// </summary>
        public Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            FileResult result = new FileResult { Valid = true, FileExtension = "xml" };
            switch (this.BookingType)
            {
                case BookingType.Sales:
                    result.FileName = "Muis-deb";
                    break;
                case BookingType.Purchase:
                    result.FileName = "Muis-cred";
                    break;
            }

            try
            {

                var doc = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                XNamespace xsdNamespace = "http://www.w3.org/2001/XMLSchema";
                XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
                // The schema file and root name depend on the type: debtor names for Sales, and
                // creditor names otherwise.
                var schemaLocation = new XAttribute("xsinoNamespaceSchemaLocation", this.BookingType == BookingType.Sales ? "imuis_debiteur.xsd" : "imuis_crediteur.xsd");
                var XMLRel = new XElement(this.BookingType == BookingType.Sales ? "debiteuren" : "crediteuren",
                    new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace),
                    new XAttribute(XNamespace.Xmlns + "xsd", xsdNamespace),
                    schemaLocation,
                    new XAttribute("schemaVersion", "1971"),
                    new XAttribute("ignoreSchemaVersion", "true"));

                foreach (var relation in relations)
                {
                    var rel = this.BookingType == BookingType.Sales ? new XElement("deb") : new XElement("cre");

                    rel.Add(new XElement("aanhef"));
                    // adres joins street and house number with a space, while straat below holds
                    // the street alone.
                    rel.Add(new XElement("adres", relation.Street + " " + relation.HouseNumber));
                    rel.Add(new XElement("betcond", relation.PaymentTerm));
                    rel.Add(new XElement("bnkiban", relation.Iban));
                    rel.Add(new XElement("btwnr", relation.VatNumber));
                    // Only debtor records get dageerstectr, and it is fixed at 0.
                    if (this.BookingType == BookingType.Sales)
                    {
                        rel.Add(new XElement("dageerstectr", 0));
                    }

                    rel.Add(new XElement("kvknr", relation.Kvk));
                    rel.Add(new XElement("naam", relation.Name));
                    rel.Add(new XElement("nr", relation.Code));
                    rel.Add(new XElement("plaats", relation.City));
                    rel.Add(new XElement("postcd", relation.ZipCode));
                    rel.Add(new XElement("sluitrek", relation.ClosingAccount));
                    rel.Add(new XElement("straat", relation.Street));
                    rel.Add(new XElement("zksl", relation.SearchCode));

                    XMLRel.Add(rel);
                }

                doc.Add(XMLRel);

                var xmlString = doc.Declaration + "\r\n" + doc.ToString();

                xmlString = xmlString.Replace("xsinoNamespaceSchemaLocation", "xsi:noNamespaceSchemaLocation");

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
