/*
 * Pairs an administration code with its description, both plain strings.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class BookingAdmin
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
