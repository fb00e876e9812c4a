/*
 * Chooses sales or purchase booking; set through BookingService.BookingType before booking.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum BookingType
    {
        Sales,
        Purchase
    }
}
