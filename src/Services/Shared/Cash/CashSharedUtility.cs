/*
 * Builds the CASH XML element for one booking. It starts with a header R301 that carries the
 * relation code, invoice data and the total price. Next comes one R301 per booking rule with its
 * ledger and net amount. Last comes one R301 per VAT card, whose amounts are summed over all rules
 * that use that card. Signs depend on the booking type: for a sales invoice of 121 with one rule
 * of net 100 and VAT 21, the header gets 121.00, the rule -100.00, and the VAT line F305 -100.00
 * and F307 -21.00. A purchase gives -121.00, 100.00, 100.00 and 21.00.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Utilities;

namespace CalvaDor.AccountancyBookingLibrary.Services.Shared.Cash
{
    static class CashSharedUtility
    {
        public static XElement CreateImportDataBookingXML( Booking booking, BookingType bookingType)
        {
            // Applied only to sales rule and VAT amounts, so that they carry the opposite sign of
            // the sales header.
            var directionModifier = -1;
            XElement bookingXml = new XElement("CASH");
            XElement R301_1 = new XElement("R301");
            // Header sign: sales totals stay positive and anything else is negated.
            int BookingDirection = bookingType == BookingType.Sales ? 1 : -1;
            // Each field value is passed through SetMaxLenght with that field's limit, here 6, 25
            // or 16.
            R301_1.Add(new XElement("F101", booking.Relation.Code.SetMaxLenght(6)));
            R301_1.Add(new XElement("F201", booking.CustomerCard.SetMaxLenght(6)));
            R301_1.Add(new XElement("F302", $"{booking.InvoiceDate:yyMMdd}"));
            R301_1.Add(new XElement("F306", $"{booking.Relation.SearchCode} {booking.TransactionDate:dd-MM-yyyy}".SetMaxLenght(25)));
            // Amounts use the "0.00" pattern with the current culture, so the decimal separator
            // follows the thread culture.
            R301_1.Add(new XElement("F307", string.Format("{0:0.00}", booking.InvoicePrice * BookingDirection)));
            R301_1.Add(new XElement("F309", booking.InvoiceNumber.SetMaxLenght(6)));
            R301_1.Add(new XElement("F901", booking.JournalCode.SetMaxLenght(6)));
            R301_1.Add(new XElement("F477", booking.InvoiceNumber.SetMaxLenght(16)));
            bookingXml.Add(R301_1);
            // Keyed by VAT card, holding the first booking rule seen with a non-zero VAT price for
            // that card.
            Dictionary<string, BookingRule> btws = new Dictionary<string, BookingRule>();
            foreach (var bookingRow in booking.BookingRules)
            {
                List<XElement> R301_2Content = new List<XElement>();
                XElement R301_2 = new XElement("R301");
                XElement F201B = new XElement("F201", bookingRow.Ledger.SetMaxLenght(6));
                R301_2Content.Add(F201B);
                XElement F302B = new XElement("F302", $"{booking.InvoiceDate:yyMMdd}");
                R301_2Content.Add(F302B);
                // The rule line's amount is built before the VAT aggregation below, so it shows
                // this rule's own net amount and not a running total.
                XElement F307B = new XElement("F307", string.Format("{0:0.00}", bookingRow.PriceExclusive));
                if (bookingType == BookingType.Sales)
                {
                    F307B = new XElement("F307", string.Format("{0:0.00}", bookingRow.PriceExclusive * directionModifier));
                }
                if (bookingRow.Btw != null)
                {
                    // A card already present gets this rule's VAT price and net amount added onto
                    // its stored entry. This happens even when the current rule's VAT price is
                    // zero.
                    if (btws.ContainsKey(bookingRow.Btw.Card))
                    {
                        var btw = btws[bookingRow.Btw.Card].Btw;
                        btw.Price = btw.Price + bookingRow.Btw.Price;
                        var br = btws[bookingRow.Btw.Card];
                        br.PriceExclusive = br.PriceExclusive + bookingRow.PriceExclusive;
                    }
                    else
                    {
                        // A card is only registered by a rule with non-zero VAT. If an earlier
                        // rule for the card had zero VAT, a later non-zero rule becomes the stored
                        // entry.
                        if (bookingRow.Btw.Price != 0)
                        {
                            btws.Add(bookingRow.Btw.Card, bookingRow);
                        }
                    }

                } 
                R301_2Content.Add(F307B);
                XElement F306B = new XElement("F306", booking.Description.SetMaxLenght(25));
                R301_2Content.Add(F306B);
                XElement F901B = new XElement("F901", booking.JournalCode.SetMaxLenght(6));
                R301_2Content.Add(F901B);
                XElement F911B = new XElement("F911", bookingRow.ProjectCode.SetMaxLenght(3));
                R301_2Content.Add(F911B);

                R301_2.Add(R301_2Content);
                bookingXml.Add(R301_2);
            }

            // One VAT line per registered card. F305 is the summed net base and F307 the summed
            // VAT; rules without a Btw never appear here.
            foreach (var btw in btws)
            {
                XElement R301_XXX = new XElement("R301");
                List<XElement> R301_XXXContent = new List<XElement>();
                XElement F201B = new XElement("F201", btw.Key.SetMaxLenght(6));
                R301_XXXContent.Add(F201B);
                XElement F302B = new XElement("F302", $"{booking.InvoiceDate:yyMMdd}");
                R301_XXXContent.Add(F302B);
                XElement F305B = new XElement("F305", string.Format("{0:0.00}", btw.Value.PriceExclusive));
                XElement F307B = new XElement("F307", string.Format("{0:0.00}", btw.Value.Btw.Price));
                if (bookingType == BookingType.Sales)
                {
                    F305B = new XElement("F305", string.Format("{0:0.00}", btw.Value.PriceExclusive * directionModifier));
                    F307B = new XElement("F307", string.Format("{0:0.00}", btw.Value.Btw.Price * directionModifier));
                }
                R301_XXXContent.Add(F305B);
                R301_XXXContent.Add(F307B);
                // Uses the same description text as the header line, not the booking description
                // used on rule lines.
                XElement F306B = new XElement("F306", $"{booking.Relation.SearchCode} {booking.TransactionDate:dd-MM-yyyy}".SetMaxLenght(25));
                R301_XXXContent.Add(F306B);
                XElement F901B = new XElement("F901", booking.JournalCode.SetMaxLenght(6));
                R301_XXXContent.Add(F901B);
                R301_XXX.Add(R301_XXXContent);
                bookingXml.Add(R301_XXX);
            }

            return bookingXml;
        }
    }
}
