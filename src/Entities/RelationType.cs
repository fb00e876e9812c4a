/*
 * An enum with a single value, Organisation, which is also its default.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum RelationType
    {
        Organisation
    }
}
