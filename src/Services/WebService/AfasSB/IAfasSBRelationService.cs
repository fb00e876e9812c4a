/*
 * Declares asynchronous AFAS SB relation calls: resolving a Relation to a string, searching by
 * external id or by name, and fetching details as AfasSBRelationResult.
 */
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Service interface voor AFAS SB relatie operaties
    /// </summary>
    public interface IAfasSBRelationService
    {
        Task<string> GetOrCreateRelationAsync(Relation relation);
        Task<string> FindRelationByExternalIdAsync(string externalId);
        Task<string> FindRelationByNameAsync(string name);
        /// <summary>
        /// Keyed by external id like FindRelationByExternalIdAsync, but yields a structured result
        /// rather than a string.
        /// </summary>
        Task<AfasSBRelationResult> GetRelationDetailsAsync(string externalId);
    }
}
