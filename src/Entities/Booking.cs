/*
 * Carries one invoice to be booked: its relation, booking rules, dates, amounts, codes and an
 * optional attachment. The constructor creates an empty Relation and an empty rule list, so a new
 * instance has both non-null until a caller replaces them.
 */
using System;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Booking
    {
        public Relation Relation { get; set; }
        public List<BookingRule> BookingRules { get; set; }
        public string BookNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? TransactionDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string InvoiceIdDatabase { get; set; }
        public string InvoiceNumber { get; set; }
        public string Description { get; set; }
        public decimal? InvoicePrice { get; set; }
        public decimal? InvoiceBTW { get; set; }
        public string CustomerCard { get; set; }
        public string JournalCode { get; set; }
        public decimal? Amount { get; set; }
        public string PaymentReference { get; set; }
        public string PaymentCondition { get; set; }
        /// <summary>
        /// IsCredit is null when InvoicePrice is unset, false for a positive price and true for
        /// zero or a negative price; for example, 100 gives false, while 0 and -50 give true.
        /// </summary>
        public bool? IsCredit { get { return this.InvoicePrice.HasValue ? (bool?)(this.InvoicePrice > 0 ? false : true) : null; } }
        public byte[] Attachment { get; set; }
        public string Type { get; set; }
        public string TwinfieldDestiny { get; set; }
        public string TwinfieldRaiseWarning { get; set; }

        public Booking()
        {
            this.Relation = new Relation();
            BookingRules = new List<BookingRule>();
        }
    }
}
