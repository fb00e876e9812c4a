/*
 * Lets a caller give a service an optional booking date; null is allowed.
 */
using System;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasBookDate
    {
        void SetBookDate(DateTime? bookDate);
    }
}
