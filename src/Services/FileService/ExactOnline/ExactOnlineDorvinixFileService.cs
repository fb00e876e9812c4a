/*
 * Builds an Exact Online XML import file of general ledger transactions, one transaction per sales
 * or purchase booking. Each booking passed through DoBookingService is turned by
 * CreateGlTransaction into a GLTransaction element and kept in GLTransactions. CreateFile later
 * wraps everything collected so far in an eExact root and returns it as UTF-8 bytes. The journal
 * type and period must be set before bookings are processed, because both are read while each
 * transaction is built. Sign handling makes each transaction balance: the invoice line and the
 * rule lines carry opposite signs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService.ExactOnline
{
    internal class ExactOnlineDorvinixFileService : BookingService, IFileService, IHasPeriod
    {
        /// <summary>
        /// Decides whether VAT lines are written and whether zero-value VAT lines are left out;
        /// CreateGlTransaction reads it.
        /// </summary>
        private readonly ExactOnlineFileServiceConfig _Config = null;
        /// <summary>
        /// Optional period number written on every FinPeriod element; it stays null unless
        /// SetPeriod is called.
        /// </summary>
        protected int? Period = null;

        #region Boekingsregel

        /// <summary>
        /// These four elements are rebuilt at the start of each CreateGlTransaction and reused by
        /// every line of that transaction. Once an element has a parent, LINQ to XML clones it on
        /// each later Add, so every line gets its own copy.
        /// </summary>
        protected XElement Date { get; set; }
        protected XElement FinYear { get; set; }
        protected XElement FinPeriod { get; set; }
        protected XElement Description { get; set; }
        /// <summary>
        /// Grows with each processed booking and is never cleared here, so CreateFile outputs every
        /// booking handled by this instance.
        /// </summary>
        protected List<XElement> GLTransactions = new List<XElement>();

        #endregion

        public ExactOnlineDorvinixFileService(bool exportByProjectRace)
        {
            Name = SoftwareService.ExactOnline_Dorvinix_XML_FileService;
            Validation.EnableDescription();
            Validation.EnableCustomerCard();
            Validation.EnableAmountBookingRule();
            Validation.EnableRelationCity();
            Validation.EnableRelationCountry();
            Validation.EnableRelationSearchCode();
            Validation.EnableRelationStreet();
            Validation.EnableJournalCode();

            // Enables VAT lines and keeps zero-value VAT lines, so every VAT card found in a
            // booking gets a line.
            _Config = new ExactOnlineFileServiceConfig() { ExportByProjectRace = exportByProjectRace, UseVatLine = true, HideVatLineWithZeroValue = false };
        }

        public ExactOnlineDorvinixFileService(ExactOnlineFileServiceConfig config)
        {
            Name = SoftwareService.ExactOnline_Dorvinix_XML_FileService;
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

        protected virtual XElement FileFormatPurchase(Booking booking)
        {
            // Een inkoopfactuur wordt altijd aangeleverd als een positief bedrag
            booking.InvoicePrice *= -1;
            // InvoicePrice is changed on the caller's booking object itself. For a purchase of 121
            // the invoice line becomes -121 while rule and VAT lines stay positive.
            return CreateGlTransaction(booking);
        }

        protected virtual XElement FileFormatSales(Booking booking)
        {
            // Sales keep a positive invoice amount; CreateGlTransaction negates the rule and VAT
            // amounts instead.
            return CreateGlTransaction(booking);
        }

        public FileResult CreateFile()
        {
            var fileResult = new FileResult() { Valid = true };
            try
            {
                XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
                XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
                // Only Sales and Purchase set a file name; any other booking type leaves FileName
                // unset.
                switch (this.BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "ExactOnlineVk";
                        break;

                    case BookingType.Purchase:
                        fileResult.FileName = "ExactOnlineIk";
                        break;
                }

                fileResult.FileExtension = "xml";

                var document = new XDocument()
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                var eExact = new XElement
                (
                    "eExact",
                    new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                    new XAttribute(XNamespace.Xmlns + "xsd", xsd)
                );

                var glTransactions = new XElement("GLTransactions");
                foreach (var glTransaction in GLTransactions)
                {
                    glTransactions.Add(glTransaction);
                }
                eExact.Add(glTransactions);
                document.Add(eExact);

                // The XML header is supplied by this hand-written prefix before the document text
                // is encoded as UTF-8.
                var xmlString = string.Format("<?xml version=\"1.0\"?>\r\n{0}", document);

                fileResult.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception ex)
            {
                // Any exception yields an invalid result with a message; the inner exception's
                // message is appended when there is one.
                fileResult.Valid = false;
                if (ex.InnerException != null)
                {
                    fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand. Error: " + ex.Message + Environment.NewLine + ex.InnerException.Message);
                }
                else
                {
                    fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand. Error: " + ex.Message);
                }
            }
            return fileResult;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result() { Valid = true };

            XElement xElement = null;
            // For a booking type other than Sales or Purchase no transaction is built and xElement
            // stays null.
            switch (this.BookingType)
            {
                case BookingType.Sales:
                    xElement = FileFormatSales(booking);

                    break;
                case BookingType.Purchase:
                    xElement = FileFormatPurchase(booking);
                    break;
            }

            // LINQ to XML ignores null content, so a null entry here adds nothing to the file when
            // CreateFile runs.
            this.GLTransactions.Add(xElement);

            return Task.FromResult(result);
        }

        public void SetPeriod(int? period)
        {
            // Only bookings processed after this call get the period in their FinPeriod element.
            this.Period = period;
        }

        #region CreateElement

        protected static XElement CreateDate(DateTime invoiceDate)
        {
            // Produces e.g. "2024-03-05" for the fifth of March 2024.
            return new XElement("Date", string.Format("{0:yyyy-MM-dd}", invoiceDate));
        }

        protected static XElement CreateJournal(string journalCode)
        {
            return new XElement("Journal", new XAttribute("code", journalCode));
        }

        protected static XElement CreateFinYear(int year)
        {
            return new XElement("FinYear", new XAttribute("number", year));
        }

        protected static XElement CreateFinPeriod(int? period)
        {
            // A null period leaves out the number attribute, because XElement ignores null
            // content.
            XElement element = new XElement("FinPeriod", period == null ? null : new XAttribute("number", period));
            // A default DateTime formats as "0001-01-01", which is written as both DateStart and
            // DateEnd.
            string emptyDate = string.Format("{0:yyyy-MM-dd}", new DateTime());
            element.Add(new XElement("DateStart", emptyDate));
            element.Add(new XElement("DateEnd", emptyDate));
            return element;
        }

        protected static XElement CreateAccount(Relation relation)
        {
            // Both the relation code and its search code are written as attributes of the single
            // Account element.
            return new XElement("Account",
                new XAttribute("code", relation.Code),
                new XAttribute("searchcode", relation.SearchCode)
            );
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
            XElement element = new XElement("References");
            element.Add(new XElement("YourRef", invoiceNumber));
            return element;
        }

        protected static XElement CreateQuantity(decimal quantity)
        {
            return new XElement("Quantity", quantity);
        }

        private static XElement CreateAmount(decimal value, decimal VatBaseAmount)
        {
            // Used only for line zero, where value and VAT base are the same invoice amount.
            XElement element = new XElement("Amount");
            element.Add(new XElement("Currency", new XAttribute("code", "EUR")));
            element.Add(new XElement("Value", value));
            element.Add(new XElement("VATBaseAmount", VatBaseAmount));
            return element;
        }

        private static XElement CreateAmountBookingRule(BookingRule br, bool btw = false)
        {
            XElement element = new XElement("Amount");
            element.Add(new XElement("Currency", new XAttribute("code", "EUR")));
            // On a VAT line the value is the VAT amount; on a rule line it is the price excluding
            // VAT. The VAT base is always the price excluding VAT.
            element.Add(new XElement("Value", !btw ? br.PriceExclusive.Value : br.Btw.Price));
            // The VAT child is written only when the rule has a VAT entry with a code.
            element.Add(br.Btw?.Code == null ? null : new XElement("VAT", new XAttribute("code", br.Btw.Code)));
            element.Add(new XElement("VATBaseAmount", br.PriceExclusive.Value));
            return element;
        }

        private static XElement CreateForeignAmountBookingRule(BookingRule br, bool btw = false)
        {
            XElement element = new XElement("ForeignAmount");
            // An exception here is swallowed, so the element returned holds only the children
            // added before the failure.
            try
            {
                element.Add(new XElement("Currency", new XAttribute("code", "EUR")));
                element.Add(new XElement("Value", br.PriceExclusive.Value));
                // The rate is fixed at 1, so the foreign amount equals the euro amount.
                element.Add(new XElement("Rate", "1"));
                // Without a VAT entry the percentage and VAT amount fall back to 0.
                element.Add(new XElement("VATPercentage", br.Btw?.Percentage ?? 0));
                element.Add(new XElement("VATBaseAmount", br.PriceExclusive.Value));
                element.Add(new XElement("VATAmount", br.Btw?.Price ?? 0));
                element.Add(CreatePaymentDiscountAmount());
            }
            catch (Exception)
            {
            }

            return element;
        }

        private static XElement CreatePaymentDiscountAmount()
        {
            XElement element = new XElement("PaymentDiscountAmount");
            element.Add(new XElement("Value", "0"));
            return element;
        }

        #endregion CreateElement

        private XElement CreateGlTransactionLineZero(Booking booking)
        {
            var GLTransactionLineZero = new XElement("GLTransactionLine", new XAttribute("line", 0));
            GLTransactionLineZero.Add(Date);
            GLTransactionLineZero.Add(FinYear);
            GLTransactionLineZero.Add(FinPeriod);
            GLTransactionLineZero.Add(CreateGLAccount(booking.CustomerCard));
            GLTransactionLineZero.Add(Description);
            // InvoicePrice is already negated for purchases by FileFormatPurchase before this
            // runs.
            GLTransactionLineZero.Add(CreateAmount(booking.InvoicePrice.Value, booking.InvoicePrice.Value));
            GLTransactionLineZero.Add(CreateReference(booking.InvoiceNumber));

            return GLTransactionLineZero;
        }

        private XElement CreateGlTransactionLineBookingRule(BookingRule bookingRule, int line)
        {
            var GLTransactionLine = new XElement("GLTransactionLine", new XAttribute("line", line));
            GLTransactionLine.Add(Date);
            GLTransactionLine.Add(FinYear);
            GLTransactionLine.Add(FinPeriod);
            GLTransactionLine.Add(CreateGLAccount(bookingRule.Ledger));
            GLTransactionLine.Add(Description);

            // A cost centre is written only when the rule has a project code, with the project
            // description nested inside it.
            if (!string.IsNullOrEmpty(bookingRule.ProjectCode))
            {
                var Costcenter = new XElement("Costcenter", new XAttribute("code", bookingRule.ProjectCode));
                Costcenter.Add(new XElement("Description", bookingRule.ProjectDescription));
                GLTransactionLine.Add(Costcenter);
            }

            GLTransactionLine.Add(CreateQuantity(bookingRule.Amount.Value));
            GLTransactionLine.Add(CreateAmountBookingRule(bookingRule));
            GLTransactionLine.Add(CreateForeignAmountBookingRule(bookingRule, true));

            return GLTransactionLine;
        }

        private XElement CreateGlTransactionLineBTW(BookingRule bookingRule)
        {
            // All VAT lines use the fixed line number 9999, so several VAT cards in one booking
            // give repeated line numbers.
            var GLTransactionLine = new XElement("GLTransactionLine", new XAttribute("line", 9999));
            GLTransactionLine.Add(Date);
            var vatType = "O";
            // Sales bookings get VAT type "A"; every other type gets "O".
            if (this.BookingType == BookingType.Sales)
            {
                vatType = "A";
            }
            GLTransactionLine.Add(new XElement("VATType", vatType));
            GLTransactionLine.Add(FinYear);
            GLTransactionLine.Add(FinPeriod);
            // Btw must be non-null here; only rules with a VAT entry reach VatCardTotal, which
            // feeds this method.
            GLTransactionLine.Add(CreateGLAccount(bookingRule.Btw.Card));
            GLTransactionLine.Add(Description);
            GLTransactionLine.Add(CreateAmountBookingRule(bookingRule, true));
            GLTransactionLine.Add(CreateForeignAmountBookingRule(bookingRule, true));
            return GLTransactionLine;
        }

        private XElement CreateGlTransaction(Booking booking)
        {
            int reverse = -1;
            var GLTransaction = new XElement("GLTransaction");

            // InvoiceDate must have a value; the shared elements are replaced here so lines of
            // earlier transactions keep their own values.
            Date = CreateDate(booking.InvoiceDate.Value);
            FinYear = CreateFinYear(booking.InvoiceDate.Value.Year);
            FinPeriod = CreateFinPeriod(Period);
            Description = CreateDescription(booking.Description);

            GLTransaction.Add(CreateJournal(booking.JournalCode));
            GLTransaction.Add(FinYear);
            GLTransaction.Add(FinPeriod);
            GLTransaction.Add(CreateAccount(booking.Relation));

            var GLTransactionLineZero = CreateGlTransactionLineZero(booking);
            GLTransaction.Add(GLTransactionLineZero);

            int FileLine = 1;
            // Maps each VAT card to the first booking rule that used it; that rule object then
            // gathers the totals for the card.
            var VatCardTotal = new Dictionary<string, BookingRule>();

            foreach (var bookingRule in booking.BookingRules)
            {
                if (this.BookingType == BookingType.Sales)
                {
                    bookingRule.PriceExclusive = bookingRule.PriceExclusive * reverse;
                }

                if (bookingRule.Btw != null)
                {
                    if (this.BookingType == BookingType.Sales)
                    {
                        bookingRule.Btw.Price = bookingRule.Btw.Price * reverse;
                    }

                    if (VatCardTotal.ContainsKey(bookingRule.Btw.Card))
                    {
                        // Later rules on the same card add into the stored first rule. Its own
                        // line was written in an earlier pass, so that line keeps the original
                        // values. Rules of 100/21 and 50/10.5 on one card give a VAT line of 31.5
                        // with a VAT base of 150.
                        VatCardTotal[bookingRule.Btw.Card].PriceExclusive += bookingRule.PriceExclusive;
                        VatCardTotal[bookingRule.Btw.Card].Btw.Price += bookingRule.Btw.Price;
                    }
                    else
                    {
                        VatCardTotal.Add(bookingRule.Btw.Card, bookingRule);
                    }
                }

                // The line is built after the sign change, so it shows the negated sales amounts.
                var GLTransactionLine = CreateGlTransactionLineBookingRule(bookingRule, FileLine);
                FileLine++;
                GLTransaction.Add(GLTransactionLine);
            }

            if (_Config.UseVatLine)
            {
                foreach (var item in VatCardTotal)
                {
                    var GLTransactionLine = CreateGlTransactionLineBTW(item.Value);

                    bool addEntry = true;
                    // When hiding is on, a VAT line is left out if its total is null or zero; when
                    // it is off, every card gets its line.
                    if (_Config.HideVatLineWithZeroValue)
                    {
                        if (item.Value.Btw.Price != null)
                        {
                            addEntry = item.Value.Btw.Price != 0;
                        }
                        else
                        {
                            addEntry = false;
                        }
                    }

                    if (addEntry)
                    {
                        GLTransaction.Add(GLTransactionLine);
                    }
                }
            }

            return GLTransaction;
        }
    }
}
