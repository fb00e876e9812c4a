using System.Collections.Generic;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService.ExactOnline
{
    /// <summary>
    /// Export to XML from Exact Online
    /// </summary>
    internal class ExactOnlineMDLFileService : ExactOnlineFileService, IFileService
    {
        public ExactOnlineMDLFileService(bool exportByProjectRace) : base(exportByProjectRace)
        {
            Name = SoftwareService.ExactOnline_MDL_XML_FileService;
        }

        protected override XElement FileFormatPurchase(Booking booking)
        {
            var amountFactor = -1;

            booking.InvoicePrice *= amountFactor;

            return CreateGlTransactionMDL(booking);
        }

        protected override XElement FileFormatSales(Booking booking)
        {
            var amountFactor = -1;

            foreach (var br in booking.BookingRules)
            {
                br.PriceExclusive *= amountFactor;
                if (br.Btw != null)
                {
                    br.Btw.Price *= amountFactor;
                }
            }

            return CreateGlTransactionMDL(booking);
        }

        private static XElement CreateAmountWithoutVat(decimal value)
        {
            var amount = new XElement("Amount");
            amount.Add(new XElement("Currency", new XAttribute("code", "EUR")));
            amount.Add(new XElement("Value", value));
            return amount;
        }

        private XElement CreateGlTransactionLineMDLZero(Booking booking)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", 0));
            lijn.Add(Date);
            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(booking.CustomerCard));
            lijn.Add(new XElement("Description", booking.Description));
            lijn.Add(CreateAccount(booking.Relation));
            lijn.Add(CreateAmountWithoutVat(booking.InvoicePrice.Value));
            lijn.Add(CreateReference(booking.InvoiceNumber));
            return lijn;
        }

        private XElement CreateGlTransactionLineMDLBookingRule(BookingRule bookingRule, int line, Booking booking)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", line));
            lijn.Add(Date);
            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(bookingRule.Ledger));
            lijn.Add(new XElement("Description", booking.Description));
            // The nullable Amount is passed directly, so a null quantity produces an empty
            // Quantity element instead of an exception.
            var quantity = new XElement("Quantity", bookingRule.Amount);
            lijn.Add(quantity);
            lijn.Add(CreateAmountWithoutVat(bookingRule.PriceExclusive.Value));
            return lijn;
        }

        private XElement CreateGlTransactionLineMDLVat(BookingRule bookingRule, Booking booking)
        {
            var lijn = new XElement("GLTransactionLine", new XAttribute("line", 9999));
            lijn.Add(Date);
            lijn.Add(FinYear);
            lijn.Add(FinPeriod);
            lijn.Add(CreateGLAccount(bookingRule.Btw.Card));
            lijn.Add(new XElement("Description", booking.Description));
            lijn.Add(CreateAmountWithoutVat(bookingRule.Btw.Price.Value));
            return lijn;
        }

        /// <summary>
        /// The same per-card VAT merge as the base is used here, mutating the first rule for each
        /// card. No Account element is added at transaction level.
        /// </summary>
        private XElement CreateGlTransactionMDL(Booking booking)
        {
            var glTransaction = new XElement("GLTransaction", new XAttribute("entry", booking.InvoiceNumber));
            Date = CreateDate(booking.InvoiceDate.Value);
            FinYear = CreateFinYear(booking.InvoiceDate.Value.Year);
            FinPeriod = CreateFinPeriod(Period);
            glTransaction.Add(new XElement("Journal", new XAttribute("code", booking.JournalCode)));
            var lijn = CreateGlTransactionLineMDLZero(booking);
            glTransaction.Add(lijn);

            var lineNumber = 1;
            var map = new Dictionary<string, BookingRule>();

            foreach (var bookingRule in booking.BookingRules)
            {
                var line = CreateGlTransactionLineMDLBookingRule(bookingRule, lineNumber, booking);

                if (bookingRule.Btw != null)
                {

                    // BTW code in de map stoppen
                    if (map.ContainsKey(bookingRule.Btw.Card))
                    {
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


            // BTW regel uit de map halen per buckinRule
            foreach (var btw in map)
            {
                var lijnBtw = CreateGlTransactionLineMDLVat(btw.Value, booking);
                glTransaction.Add(lijnBtw);
            }

            return glTransaction;
        }
    }
}
