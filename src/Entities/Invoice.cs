/*
 * Pairs an invoice number with its open amount, which is a non-nullable decimal.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Invoice
    {
        public string InvoiceNumber { get; set; }
        public decimal Open { get; set; }
    }
}
