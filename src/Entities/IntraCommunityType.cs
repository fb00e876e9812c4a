/*
 * An enum that declares no named values; only its default, zero, exists.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum IntraCommunityType
    {
    }
}
