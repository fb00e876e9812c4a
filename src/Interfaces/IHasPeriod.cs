/*
 * Lets a caller give a service an optional period number.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasPeriod
    {
        void SetPeriod(int? period);
    }
}
