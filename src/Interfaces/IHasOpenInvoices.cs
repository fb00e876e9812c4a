/*
 * Services that can fetch open invoices, returned as a Result carrying the invoice list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasOpenInvoices
    {
        Task<CalvadorResult<List<Invoice>>> GetOpenInvoices();
    }
}
