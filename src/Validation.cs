/*
 * Configurable required-field checks for bookings. Each flag starts off, and a caller switches on
 * the ones it needs. Validate then reports every missing field instead of stopping at the first.
 * The BTW card check is the only one that starts on and is switched off instead. BookingService
 * calls Validate once per booking before booking it.
 */
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary
{
    public class Validation
    {
        private bool CustomerCard;
        private bool JournalCode;
        private bool BookNumber;
        private bool Description;
        private bool TransactionDate;
        private bool AmountBooking;
        private bool AmountBookingRule;
        private bool BtwCode;
        /// <summary>
        /// Starting at true means every booking rule must carry a Btw with a Card unless
        /// DisableBtwCard is called. In the example each rule has Card 1500, so the check passes.
        /// </summary>
        private bool BtwCard = true;
        private bool RelationCity;
        private bool RelationCountry;
        private bool RelationSearchCode;
        private bool RelationStreet;

        public void EnableCustomerCard()
        {
            CustomerCard = true;
        }

        public void EnableJournalCode()
        {
            JournalCode = true;
        }

        public void EnableBookNumber()
        {
            BookNumber = true;
        }

        public void EnableDescription()
        {
            Description = true;
        }

        public void EnableTransactionDate()
        {
            TransactionDate = true;
        }

        public void EnableAmountBooking()
        {
            AmountBooking = true;
        }

        public void EnableAmountBookingRule()
        {
            AmountBookingRule = true;
        }

        public void EnableBtwCode()
        {
            BtwCode = true;
        }

        public void DisableBtwCard()
        {
            BtwCard = false;
        }

        public void EnableRelationCity()
        {
            RelationCity = true;
        }

        public void EnableRelationCountry()
        {
            RelationCountry = true;
        }

        public void EnableRelationSearchCode()
        {
            RelationSearchCode = true;
        }

        public void EnableRelationStreet()
        {
            RelationStreet = true;
        }

        internal Result Validate(Booking booking)
        {
            var result = new Result { Valid = true };

            // Every check runs whatever earlier checks found, so a booking missing both customer
            // card and book number gets two messages.
            Check(result, CustomerCard && string.IsNullOrEmpty(booking.CustomerCard), "klantkaart", booking);
            Check(result, JournalCode && string.IsNullOrEmpty(booking.JournalCode), "dagboekcode", booking);
            Check(result, BookNumber && string.IsNullOrEmpty(booking.BookNumber), "boekstuknummer", booking);
            Check(result, Description && string.IsNullOrEmpty(booking.Description), "omschrijving", booking);
            Check(result, TransactionDate && !booking.TransactionDate.HasValue, "transactiedatum", booking);
            Check(result, AmountBooking && !booking.Amount.HasValue, "aantal", booking);
            // Relation?. makes a null Relation count as a missing city, country, search code or
            // street instead of throwing, but only for the checks that are switched on.
            Check(result, RelationCity && string.IsNullOrEmpty(booking.Relation?.City), "plaats van de relatie", booking);
            Check(result, RelationCountry && string.IsNullOrEmpty(booking.Relation?.Country), "land van de relatie", booking);
            Check(result, RelationSearchCode && string.IsNullOrEmpty(booking.Relation?.SearchCode), "zoekcode van de relatie", booking);
            Check(result, RelationStreet && string.IsNullOrEmpty(booking.Relation?.Street), "straat van de relatie", booking);

            // Each rule is checked on its own, so two rules without a Btw code give the same
            // message twice; a rule with no Btw object fails every Btw check that is on.
            foreach (var bookingRule in booking.BookingRules)
            {
                Check(result, AmountBookingRule && !bookingRule.Amount.HasValue, "aantal in boekingsregel", booking);
                Check(result, BtwCode && string.IsNullOrEmpty(bookingRule.Btw?.Code), "BTW-code in boekingsregel", booking);
                Check(result, BtwCard && string.IsNullOrEmpty(bookingRule.Btw?.Card), "BTW-kaart in boekingsregel", booking);
            }

            return result;
        }

        /// <summary>
        /// Messages name the invoice number, not the book number: a missing description on
        /// F2026-001 gives "Geen omschrijving ingevuld bij factuur F2026-001".
        /// </summary>
        private static void Check(Result result, bool failed, string field, Booking booking)
        {
            if (failed)
            {
                result.Valid = false;
                result.Errors.Add($"Geen {field} ingevuld bij factuur {booking.InvoiceNumber}");
            }
        }
    }
}
