/*
 * Lets a caller give a service an optional period year.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasPeriodYear
    {
        void SetPeriodYear(int? year);
    }
}
