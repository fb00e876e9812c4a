/*
 * Builds a file from a list of relations; the example uses it for its debtors.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IRelationService
    {
        Task<FileResult> CreateRelationFile(List<Relation> relations);
    }
}
