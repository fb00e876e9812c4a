/*
 * Declares no named values, so only the default value zero is available.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum VatCalculationType
    {
    }
}
