/*
 * Declares asynchronous lookups that each take an administration id and a code, for ledger
 * account, VAT type, cost unit or cost center, and yield a string.
 */
using CalvaDor.AccountancyBookingLibrary;
using System.Threading.Tasks;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    public interface ILookupService
    {
        Task<string> GetLedgerAccountIdAsync(string administrationId, string ledgerAccountCode);
        Task<string> GetVatTypeIdAsync(string administrationId, string vatTypeCode);
        Task<string> GetCostUnitIdAsync(string administrationId, string costUnitCode);
        Task<string> GetCostCenterIdAsync(string administrationId, string costCenterCode);
    }
}
