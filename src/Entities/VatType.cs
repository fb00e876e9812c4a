/*
 * Lists four VAT kinds: None, Standard, High and Low.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum VatType
    {
        None,
        Standard,
        High,
        Low
    }
}
