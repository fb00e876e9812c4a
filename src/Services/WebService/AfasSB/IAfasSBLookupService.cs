/*
 * Declares asynchronous AFAS SB lookups: a ledger account code resolved to a string, and the lists
 * of administrations and payment conditions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Service interface voor AFAS SB lookup operaties
    /// </summary>
    public interface IAfasSBLookupService
    {
        /// <summary>
        /// Unlike ILookupService, this takes no administration id.
        /// </summary>
        Task<string> GetLedgerAccountIdAsync(string ledgerAccountCode);
        Task<List<AfasSBAdministration>> GetAdministrationsAsync();
        Task<List<AfasSBPaymentCondition>> GetPaymentConditionsAsync();
    }
}
