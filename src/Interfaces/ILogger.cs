/*
 * Logs a data object; it takes an optional log id and returns an int.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface ILogger
    {
        int LogData(int? logId, string name, string bookingType, int adminId, object data);
    }
}
