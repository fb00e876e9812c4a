/*
 * A Result that also carries a typed payload next to Valid and Errors.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class CalvadorResult<T> : Result
    {
        public T Result { get; set; }
    }
}
