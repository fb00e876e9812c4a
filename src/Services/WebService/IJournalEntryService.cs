/*
 * Declares two asynchronous calls that take a sales or purchase journal entry request and both
 * yield a JournalEntryResponse.
 */
using CalvaDor.AccountancyBookingLibrary;
using System.Threading.Tasks;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    public interface IJournalEntryService
    {
        Task<JournalEntryResponse> CreateSalesJournalEntryAsync(CreateSalesJournalEntryRequest request);
        Task<JournalEntryResponse> CreatePurchaseJournalEntryAsync(CreatePurchaseJournalEntryRequest request);
    }
}
