/*
 * Turns each booking passed to DoBookingService straight into a GLEntry XML element and stores it
 * in Bookings, and CreateFile later wraps every stored entry under eExact/GLEntries and returns
 * UTF-8 bytes. CreateGLEntry fills the element properties for the current booking and rule, and
 * CreateFinEntryLine reads them, so they must be set before each line is built. The period is read
 * when an entry is built, so SetPeriod has to be called before the bookings are processed.
 * BookingType picks the journal type, the Debtor or Creditor element and the file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    /// <summary>
    /// Maakt een xml bestand aan voor Exact Globe
    /// </summary>
    internal class ExactGlobeFileService : BookingService, IFileService, IHasPeriod
    {
        /// <summary>
        /// When true, every entry line also carries a Costcenter element built from the booking
        /// rule's project code and description.
        /// </summary>
        private readonly bool ExportByProjectRace;

        /// <summary>
        /// Stays null until SetPeriod is called; in that case FinPeriod is written without a number
        /// attribute.
        /// </summary>
        private int? Period;
        /// <summary>
        /// These hold the parts of the entry line being built; they are overwritten per booking or
        /// per rule. An element that already has a parent is copied by LINQ to XML when added
        /// again, so sharing Date and the others across the lines of one booking gives each line
        /// its own copy.
        /// </summary>
        private XElement Date { get; set; }
        private XElement FinYear { get; set; }
        private XElement FinPeriod { get; set; }
        private XElement GlAccount { get; set; }
        private XElement Debtor { get; set; }
        private XElement Creditor { get; set; }
        private XElement FinReferences { get; set; }
        private XElement Quantity { get; set; }
        private XElement Amount { get; set; }
        private XElement Costcenter { get; set; }
        private XElement Delivery { get; set; }

        /// <summary>
        /// Entries are only ever appended here, so CreateFile writes every booking this instance
        /// has processed.
        /// </summary>
        private readonly List<XElement> Bookings = new List<XElement>();

        public ExactGlobeFileService(bool exportByProjectRace)
        {
            Name = SoftwareService.ExactGlobe_XML_FileService;
            ExportByProjectRace = exportByProjectRace;

            Validation.EnableJournalCode();
            Validation.EnableAmountBookingRule();
            Validation.EnableDescription();
            Validation.EnableCustomerCard();
        }

        private XElement FileFormatBooking(Booking booking)
        {
            return CreateGLEntry(booking);
        }

        /// <summary>
        /// Maakt het bestand aan 
        /// </summary>
        /// <returns>Geeft een FileResult terug</returns>
        public FileResult CreateFile()
        {
            var fileResult = new FileResult { Valid = true };

            try
            {

                // Any other booking type leaves FileName unset.
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "ExactGlobeVk";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "ExactGlobeIk";
                        break;
                }
                
                fileResult.FileExtension = "xml";

                XNamespace ns1 = "http://www.w3.org/2001/XMLSchema";
                XNamespace ns2 = "http://www.w3.org/2001/XMLSchema-instance";

                var document = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                // Only declares the xsi and xsd prefixes on the root; the elements themselves stay
                // in no namespace.
                var elements = new XElement("eExact",
                    new XAttribute(XNamespace.Xmlns + "xsi", ns2),
                    new XAttribute(XNamespace.Xmlns + "xsd", ns1));

                var subElements = new XElement("GLEntries");

                foreach (var booking in Bookings)
                {
                    subElements.Add(booking);

                }

                elements.Add(subElements);
                document.Add(elements);

                // XDocument.ToString leaves out the declaration, so a header giving only the
                // version is prepended by hand with a CRLF.
                var actualDocument = "<?xml version=\"1.0\"?>\r\n" + document.ToString();

                fileResult.Bytes = Encoding.UTF8.GetBytes(actualDocument);

            }
            catch (Exception)
            {
                // Any exception during building marks the result invalid with a generic message
                // and leaves Bytes unset.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return fileResult;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result
            {
                Valid = true
            };

            // The booking is converted right away and the result is always Valid; an exception
            // thrown while building the entry is not caught here and reaches the caller.
            Bookings.Add(FileFormatBooking(booking));

            return Task.FromResult(result);
        }

        public void SetPeriod(int? period)
        {
            Period = period;
        }

        private static XElement CreateDate(DateTime invoiceDate)
        {
            // The date is written as year-month-day with zero-padded month and day, without a time
            // part.
            return new XElement("Date", $"{invoiceDate:yyyy-MM-dd}");
        }

        private static XElement CreateFinYear(DateTime invoiceDate)
        {
            return new XElement("FinYear",
                new XAttribute("number", invoiceDate.Year));
        }

        private static XElement CreateFinPeriod(int? period)
        {
            return new XElement("FinPeriod",
                period == null ? null : new XAttribute("number", period));
        }

        private static XElement CreateFinReferences(string invoiceNumber)
        {
            var references = new XElement("FinReferences");
            references.Add(new XElement("YourRef", invoiceNumber));

            return references;
        }

        private static XElement CreateGLAccount(string ledger, string description)
        {
            var element = new XElement("GLAccount",
                new XAttribute("code", ledger));
            element.Add(new XElement("Description", description));

            return element;
        }

        private static XElement CreateDelivery(DateTime deliveryDate)
        {
            var delivery = new XElement("Delivery");
            delivery.Add(new XElement("Date", $"{deliveryDate:yyyy-MM-dd}"));

            return delivery;
        }

        private static XElement CreateQuantity(decimal amount)
        {
            // The invariant culture with "0.##" keeps at most two decimals and drops trailing
            // zeros; for example 3 becomes "3" and 1.236 becomes "1.24".
            return new XElement("Quantity", amount.ToString("0.##", CultureInfo.InvariantCulture));
        }

        private static XElement CreateAmountWithCheck(decimal price, string btwCode)
        {
            var credit = new XElement("Credit");
            var debit = new XElement("Debit");

            var amount = new XElement("Amount");
            amount.Add(new XElement("Currency",
                new XAttribute("code", "EUR")));

            // A negative price is written as its absolute value under Credit with Debit "0.00",
            // and Credit comes first; for example -12.50 gives Credit 12.50 and Debit 0.00. Zero
            // and positive prices take the else branch, with Debit first.
            if (price < 0)
            {
                credit.Add(Math.Abs(price));
                debit.Add("0.00");

                amount.Add(credit);
                amount.Add(debit);
            }
            else
            {
                debit.Add(Math.Abs(price));
                credit.Add("0.00");

                amount.Add(debit);
                amount.Add(credit);
            }

            amount.Add(new XElement("VAT",
                new XAttribute("code", btwCode)));

            return amount;
        }

        private static XElement CreateCostcenter(string code, string description)
        {
            var element = new XElement("Costcenter",
                new XAttribute("code", code));
            element.Add(new XElement("Description", description));
            return element;
        }

        private XElement CreateJournal(string journalCode, string description, string ledger)
        {
            // Purchase gives journal type "I"; every other booking type gives "V".
            var journalType = BookingType == BookingType.Purchase ? "I" : "V";

            var element = new XElement("Journal",
                new XAttribute("code", journalCode),
                new XAttribute("type", journalType));
            // The journal's GLAccount gets whatever ledger value the caller passes; CreateGLEntry
            // passes the booking's customer card.
            element.Add(CreateGLAccount(ledger, description));

            return element;
        }

        private static XElement CreateDebtor(string relationCode, string relationName)
        {
            // The relation code is written as both the code and the number attribute.
            var element = new XElement("Debtor",
                new XAttribute("code", relationCode),
                new XAttribute("number", relationCode));
            element.Add(new XElement("Name", relationName));
            return element;
        }

        private static XElement CreateCreditor(string relationCode, string relationName)
        {
            var element = new XElement("Creditor",
                new XAttribute("code", relationCode),
                new XAttribute("number", relationCode));
            element.Add(new XElement("Name", relationName));
            return element;
        }

        // Maakt de geboekte regel aan
        private XElement CreateFinEntryLine(int number, string description)
        {
            var finEntryLine = new XElement("FinEntryLine",
                new XAttribute("number", number));

            finEntryLine.Add(Date);
            finEntryLine.Add(FinYear);
            finEntryLine.Add(FinPeriod);
            finEntryLine.Add(GlAccount);
            // Only the element that matches the booking type is added; CreateGLEntry refreshes
            // that same one for each booking.
            finEntryLine.Add(BookingType == BookingType.Purchase ? Creditor : Debtor);
            finEntryLine.Add(new XElement("Description", description));
            // The order of the child elements is fixed by the order of these Add calls; the cost
            // center sits between Description and Quantity.
            if (ExportByProjectRace)
            {
                finEntryLine.Add(Costcenter);
            }
            finEntryLine.Add(Quantity);
            finEntryLine.Add(Amount);
            finEntryLine.Add(FinReferences);
            finEntryLine.Add(Delivery);

            return finEntryLine;
        }

        private XElement CreateGLEntry(Booking booking)
        {
            var element = new XElement("GLEntry");

            var journal = CreateJournal(booking.JournalCode, booking.Description, booking.CustomerCard);

            element.Add(journal);

            // InvoiceDate and TransactionDate must have values; .Value on an empty nullable throws
            // InvalidOperationException.
            Date = CreateDate(booking.InvoiceDate.Value);
            Delivery = CreateDelivery(booking.TransactionDate.Value);
            FinYear = CreateFinYear(booking.InvoiceDate.Value);
            FinPeriod = CreateFinPeriod(Period);

            if (BookingType == BookingType.Purchase)
            {
                Creditor = CreateCreditor(booking.Relation.Code, booking.Relation.Name);
            }
            else
            {
                Debtor = CreateDebtor(booking.Relation.Code, booking.Relation.Name);
            }
            FinReferences = CreateFinReferences(booking.InvoiceNumber);

            for (int i = 0; i < booking.BookingRules.Count; i++)
            {
                GlAccount = CreateGLAccount(booking.BookingRules[i].Ledger, booking.Description);

                // PriceExclusive, Amount and Btw must be set on every rule, or building the line
                // throws.
                Amount = CreateAmountWithCheck(booking.BookingRules[i].PriceExclusive.Value, booking.BookingRules[i].Btw.Code);

                Quantity = CreateQuantity(booking.BookingRules[i].Amount.Value);

                if (ExportByProjectRace)
                {
                    Costcenter = CreateCostcenter(booking.BookingRules[i].ProjectCode, booking.BookingRules[i].ProjectDescription);
                }

                element.Add(CreateFinEntryLine(i + 1, booking.Description));
            }

            return element;
        }
    }
}
