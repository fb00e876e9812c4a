/*
 * Builds an Exact Online XML import file by collecting one GLTransaction element per booking and
 * writing them all out at the end. DoBookingService runs once per booking and picks
 * FileFormatSales or FileFormatPurchase by BookingType; both call CreateGlTransaction, and the
 * result is appended to the shared GLTransactions list. CreateFile then wraps every collected
 * transaction in an eExact/GLTransactions root and returns it as UTF-8 bytes. CreateGlTransaction
 * stores the date, fiscal year, period and description elements in properties that the line
 * helpers read, so each line reflects the booking currently being built. Sign changes for
 * purchases are applied to the caller's Booking and BookingRule objects in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService.ExactOnline
{
    /// <summary>
    /// Export to XML from Exact Online
    /// </summary>
    internal class ExactOnlineFileService : BookingService, IFileService, IHasPeriod
    {
        /// <summary>
        /// Only UseVatLine and HideVatLineWithZeroValue are read in this class; CreateGlTransaction
        /// consults them for every booking.
        /// </summary>
        private readonly ExactOnlineFileServiceConfig _Config;        

        /// <summary>
        /// These defaults write one VAT line per VAT card, including lines whose VAT amount is
        /// zero.
        /// </summary>
        public ExactOnlineFileService(bool exportByProjectRace)
        {
            Name = SoftwareService.ExactOnline_XML_FileService;

            // Enable validations
            Validation.EnableDescription();
            Validation.EnableCustomerCard();
            Validation.EnableAmountBookingRule();
            Validation.EnableRelationCity();
            Validation.EnableRelationCountry();
            Validation.EnableRelationSearchCode();
            Validation.EnableRelationStreet();
            Validation.EnableJournalCode();

            _Config = new ExactOnlineFileServiceConfig
            {
                ExportByProjectRace = exportByProjectRace,
                // Custom BTW codes will be used to create correct BTW lines, this could be different per Exact Online Customer
                UseVatLine = true,
                HideVatLineWithZeroValue = false
            };
        }

        /// <summary>
        /// The config is stored as given, with no null check, and is read later by
        /// CreateGlTransaction.
        /// </summary>
        public ExactOnlineFileService(ExactOnlineFileServiceConfig config)
        {
            Name = SoftwareService.ExactOnline_XML_FileService;

            // Enable validations
            Validation.EnableDescription();
            Validation.EnableCustomerCard();
            Validation.EnableAmountBookingRule();
            Validation.EnableRelationCity();
            Validation.EnableRelationCountry();
            Validation.EnableRelationSearchCode();
            Validation.EnableRelationStreet();
            Validation.EnableJournalCode();

            _Config = config;
        }
        
        /// <summary>
        /// These four properties hold the elements for the booking being transformed and are
        /// overwritten by CreateGlTransaction for each booking.
        /// </summary>
        protected XElement Date { get; set; }
        protected XElement FinYear { get; set; }
        protected XElement FinPeriod { get; set; }
        protected XElement Description { get; set; }
        /// <summary>
        /// Grows by one entry per processed booking and is never cleared here, so CreateFile writes
        /// every booking this instance has handled.
        /// </summary>
        protected List<XElement> GLTransactions = new List<XElement>();

        protected virtual XElement FileFormatPurchase(Booking booking)
        {
            var amountFactor = -1;

            booking.InvoicePrice *= amountFactor;

            return CreateGlTransaction(booking);
        }

        protected virtual XElement FileFormatSales(Booking booking)
        {
            return CreateGlTransaction(booking);
        }

        /// <summary>
        /// Any exception while building the document is caught and reported as Valid = false with a
        /// fixed error message instead of being thrown.
        /// </summary>
        public FileResult CreateFile()
        {
            var fileResult = new FileResult
            {
                Valid = true
            };

            try
            {
                XNamespace xmlns = "http://www.w3.org/2001/XMLSchema";
                XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

                // Filename
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "ExactOnlineVk";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "ExactOnlineIk";
                        break;
                }
                // Extension
                fileResult.FileExtension = "xml";
                
                var xDoc =
                    new XDocument {Declaration = new XDeclaration("1.0", "utf-8", null)};
                // The root declares the xsi and xsd prefixes so that the namespace declarations
                // appear in the output.
                var root = new XElement("eExact",
                    new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", xmlns));

                var gltransactions = new XElement("GLTransactions");
                foreach (var g in GLTransactions)
                {
                    gltransactions.Add(g);
                }

                root.Add(gltransactions);

                xDoc.Add(root);

                // XDocument.ToString() leaves out the XML declaration, so a fixed declaration
                // without an encoding is prepended, followed by CRLF. The declaration set on xDoc
                // never appears in the text.
                var xmlString = $"<?xml version=\"1.0\"?>\r\n{xDoc}";

                fileResult.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception)
            {
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return fileResult;
        }

        /// <summary>
        /// The returned Result is always valid. For a BookingType other than sales or purchase,
        /// entry stays null; LINQ to XML ignores null content, so such a booking adds nothing to
        /// the file.
        /// </summary>
        protected override System.Threading.Tasks.Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result
            {
                Valid = true
            };

            XElement entry = null;

            switch (BookingType)
            {
                case BookingType.Sales:
                    entry = FileFormatSales(booking);
                    break;
                case BookingType.Purchase:
                    entry = FileFormatPurchase(booking);
                    break;
            }

            GLTransactions.Add(entry);

            return System.Threading.Tasks.Task.FromResult(result);
        }

        /// <summary>
        /// Stays null until SetPeriod is called; CreateFinPeriod then writes FinPeriod without a
        /// number attribute.
        /// </summary>
        protected int? Period;
        public void SetPeriod(int? period)
        {
            Period = period;
        }

        protected static XElement CreateDate(DateTime invoiceDate)
        {
            return new XElement("Date", $"{invoiceDate:yyyy-MM-dd}");
        }

        protected static XElement CreateJournal(string journalCode)
        {
            return new XElement("Journal", new XAttribute("code", journalCode));
        }

        protected static XElement CreateFinYear(int year)
        {
            return new XElement("FinYear", new XAttribute("number", year));
        }

        /// <summary>
        /// DateStart and DateEnd both hold default(DateTime) in yyyy-MM-dd form, never a date taken
        /// from the booking.
        /// </summary>
        protected static XElement CreateFinPeriod(int? period)
        {
            var element = new XElement("FinPeriod", period == null ? null : new XAttribute("number", period));
            var dt = $"{new DateTime():yyyy-MM-dd}";

            element.Add(new XElement("DateStart", dt));
            element.Add(new XElement("DateEnd", dt));

            return element;
        }

        /// <summary>
        /// Empty Phone, Language and PostalCode elements are written when those values are missing.
        /// AddressNo is fixed to "1". A BankAccount block with currency EUR is added only when an
        /// IBAN is present.
        /// </summary>
        protected static XElement CreateAccount(Relation relation)
        {
            var account = new XElement("Account",
                new XAttribute("code", relation.Code),
                new XAttribute("searchcode", relation.SearchCode));

            account.Add(new XElement("Name", relation.Name));
            account.Add(string.IsNullOrEmpty(relation.Telephone) ? new XElement("Phone") : new XElement("Phone", relation.Telephone));
            account.Add(new XElement("Fax"));
            account.Add(string.IsNullOrEmpty(relation.Language) ? new XElement("Language") : new XElement("Language", new XAttribute("code", relation.Language)));


            var address = new XElement("Address", new XAttribute("default", "true"));
            address.Add(new XElement("AddressLine1", relation.Street));
            address.Add(new XElement("AddressNo", "1"));
            address.Add(string.IsNullOrEmpty(relation.ZipCode) ? new XElement("PostalCode") : new XElement("PostalCode", relation.ZipCode));
            address.Add(new XElement("City", relation.City));
            address.Add(new XElement("Country", new XAttribute("code", relation.Country)));
            account.Add(address);

            if (!string.IsNullOrEmpty(relation.Iban))
            {
                var bankinfo = new XElement("BankAccount", new XAttribute("code", relation.Iban), new XAttribute("default", "true"));
                bankinfo.Add(new XElement("Currency", new XAttribute("code", "EUR")));
                bankinfo.Add(new XElement("BICCode", relation.Bic));
                bankinfo.Add(new XElement("IBAN", relation.Iban));
                account.Add(bankinfo);
            }

            account.Add(new XElement("VATNumber", relation.VatNumber));
            account.Add(new XElement("ChamberOfCommerce", relation.Kvk));

            return account;
        }
        protected static XElement CreateDescription(string description)
        {
            return new XElement("Description", description);
        }

        protected static XElement CreateGLAccount(string ledger)
        {
            return new XElement("GLAccount", new XAttribute("code", ledger));
        }

        protected static XElement CreateReference(string invoiceNumber)
        {
            var references = new XElement("References");
            references.Add(new XElement("YourRef", invoiceNumber));
            return references;
        }

        protected static XElement CreateQuantity(decimal quantity)
        {
            return new XElement("Quantity", quantity);
        }

        private static XElement CreateAmount(decimal value, decimal VatBaseAmount)
        {
            var amount = new XElement("Amount");
            amount.Add(new XElement("Currency", new XAttribute("code", "EUR")));
            amount.Add(new XElement("Value", value));
            amount.Add(new XElement("VATBaseAmount", VatBaseAmount));
            return amount;
        }

        /// <summary>
        /// With btw false, Value is the rule's exclusive price; with btw true, it is the VAT
        /// amount. VATBaseAmount is always the exclusive price. Btw.Code is read in both cases, so
        /// every rule passed here needs a non-null Btw.
        /// </summary>
        private static XElement CreateAmountBookingRule(BookingRule br, bool btw = false)
        {
            var amount = new XElement("Amount");
            amount.Add(new XElement("Currency", new XAttribute("code", "EUR")));
            amount.Add(new XElement("Value", btw ? br.Btw.Price : br.PriceExclusive.Value));
            amount.Add(new XElement("VAT", new XAttribute("code", br.Btw.Code)));
            amount.Add(new XElement("VATBaseAmount", br.PriceExclusive.Value));
            return amount;
        }

        private XElement CreateGlTransactionLineZero(Booking booking)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", 0));
            // Date, FinYear and FinPeriod may already have a parent. LINQ to XML clones an element
            // that already has a parent, so each line gets its own copy.
            lijn.Add(Date);
            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(booking.CustomerCard));
            lijn.Add(Description);
            lijn.Add(CreateAmount(booking.InvoicePrice.Value, booking.InvoicePrice.Value));
            lijn.Add(CreateReference(booking.InvoiceNumber));
            return lijn;
        }

        /// <summary>
        /// A Costcenter element is added only when the rule has a project code. Amount.Value and
        /// PriceExclusive.Value must be non-null here.
        /// </summary>
        private XElement CreateGlTransactionLineBookingRule(BookingRule bookingRule, int line)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", line));
            lijn.Add(Date);
            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(bookingRule.Ledger));
            lijn.Add(Description);
            if (!string.IsNullOrEmpty(bookingRule.ProjectCode))
            {
                var costCenter = new XElement("Costcenter", new XAttribute("code", bookingRule.ProjectCode));
                costCenter.Add(new XElement("Description", bookingRule.ProjectDescription));
                lijn.Add(costCenter);
            }
            lijn.Add(CreateQuantity(bookingRule.Amount.Value));
            lijn.Add(CreateAmountBookingRule(bookingRule));
            return lijn;
        }

        /// <summary>
        /// Every VAT line uses the fixed line number 9999. VATType is "A" for purchases and "O" for
        /// anything else, and it sits directly after Date.
        /// </summary>
        private XElement CreateGlTransactionLineBTW(BookingRule bookingRule)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", 9999));
            lijn.Add(Date);
            
            // BTW Type = Aankoop
            var type = "O";
            
            if (BookingType == BookingType.Purchase)
            {
                type = "A";
            }

            lijn.Add(new XElement("VATType", type));

            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(bookingRule.Btw.Card));
            lijn.Add(Description);
            lijn.Add(CreateAmountBookingRule(bookingRule, true));

            return lijn;
        }

        /// <summary>
        /// For example, take a purchase with two rules on VAT card V, with exclusive prices 100 and
        /// 50 and VAT 21 and 10.5. The exclusive prices become -100 and -50 before their lines are
        /// built, and the VAT amounts become -21 and -10.5. The map keeps the first rule object and
        /// adds the second into it, giving -150 and -31.5. This yields a single VAT line with Value
        /// -31.5 and base -150.
        /// </summary>
        private XElement CreateGlTransaction(Booking booking)
        {
            var amountFactor = -1;
            var glTransaction = new XElement("GLTransaction", new XAttribute("entry", booking.InvoiceNumber));
            Date = CreateDate(booking.InvoiceDate.Value);
            FinYear = CreateFinYear(booking.InvoiceDate.Value.Year);
            FinPeriod = CreateFinPeriod(Period);
            Description = CreateDescription(booking.Description);

            glTransaction.Add(CreateJournal(booking.JournalCode));
            glTransaction.Add(FinYear);
            glTransaction.Add(FinPeriod);
            glTransaction.Add(CreateAccount(booking.Relation));
            var lijn = CreateGlTransactionLineZero(booking);
            glTransaction.Add(lijn);

            var lineNumber = 1;
            var map = new Dictionary<string, BookingRule>();

            foreach (var bookingRule in booking.BookingRules)
            {
                if (BookingType == BookingType.Purchase)
                {
                    bookingRule.PriceExclusive *= amountFactor;
                }

                // The rule line is built before any merge, and LINQ to XML keeps each value as it
                // was at creation, so this line keeps the rule's own amount.
                var line = CreateGlTransactionLineBookingRule(bookingRule, lineNumber);
                
                if(bookingRule.Btw != null)
                {
                    if (BookingType == BookingType.Purchase)
                    {
                        bookingRule.Btw.Price *= amountFactor;
                    }

                    // BTW code in de map stoppen
                    if (map.ContainsKey(bookingRule.Btw.Card))
                    {
                        // Merging writes into the first BookingRule for this card, so that rule in
                        // the caller's booking ends up holding the card totals.
                        map[bookingRule.Btw.Card].PriceExclusive +=
                            bookingRule.PriceExclusive;
                        map[bookingRule.Btw.Card].Btw.Price +=
                            bookingRule.Btw.Price;
                    }
                    else
                    {
                        map.Add(bookingRule.Btw.Card, bookingRule);
                    }
                }

                lineNumber++;

                glTransaction.Add(line);
            }

            // When VAT lines are disabled, the merged totals are still computed but not written.
            if (!_Config.UseVatLine)
            {
                return glTransaction;
            }

            // BTW regel uit de map halen per buckinRule
            foreach (var btw in map)
            {
                var lijnBtw = CreateGlTransactionLineBTW(btw.Value);
                var add = true;

                // When zero-value lines are hidden, a VAT total that is null or exactly 0 is also
                // dropped.
                if (_Config.HideVatLineWithZeroValue)
                {
                    if (btw.Value.Btw.Price != null)
                    {
                        add = btw.Value.Btw.Price != 0;
                    }
                    else
                    {
                        add = false;
                    }
                }

                if (add)
                {
                    glTransaction.Add(lijnBtw);
                }
            }

            return glTransaction;
        }
    }
}
