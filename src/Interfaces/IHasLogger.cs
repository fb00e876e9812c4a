/*
 * Lets a caller give a service the ILogger it should write to.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasLogger
    {
        void SetLogger(ILogger logger);
    }
}
