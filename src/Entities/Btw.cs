/*
 * Describes the VAT part of a booking rule: card, code, amount, percentage and an exemption flag.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Btw
    {
        public string Card { get; set; }
        public string Code { get; set; }
        public decimal? Price { get; set; }
        public bool IsExempt { get; set; }
        public decimal? Percentage { get; set; }
    }
}
