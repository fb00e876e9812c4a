/*
 * Declares asynchronous relation calls that each resolve to a string, keyed by an external id, a
 * Relation, a debtor name with RelationType, or a RelationInfo.
 */
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasOnline
{
    public interface IRelationService
    {
        Task<string> FindRelationByExternalIdAsync(string externalId);
        Task<string> GetOrCreateRelationAsync(Relation relationInfo);
        Task<string> GetOrCreateRelationByNameAsync(string debtorName, RelationType relationType);

        Task<string> CreateOrganisationAsync(Relation relationInfo);
        /// <summary>
        /// Takes a RelationInfo, whereas GetOrCreateRelationAsync takes a Relation.
        /// </summary>
        Task<string> GetOrCreateRelationByExternalIDAsync(RelationInfo debtor);
    }
}
