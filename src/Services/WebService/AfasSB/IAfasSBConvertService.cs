using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Service interface voor conversie tussen Booking entities en AFAS SB models
    /// </summary>
    public interface IAfasSBConvertService
    {
        /// <summary>
        /// Converteert een Booking naar een AFAS SB inkooppost request
        /// </summary>
        AfasSBPurchaseJournalEntryRequest ConvertToPurchaseJournalEntry(string administrationGuid, Booking booking);

        /// <summary>
        /// Converteert een Booking naar een AFAS SB verkooppost request
        /// </summary>
        AfasSBSalesJournalEntryRequest ConvertToSalesJournalEntry(string administrationGuid, Booking booking);

        /// <summary>
        /// Converteert een Relation naar een AFAS SB organisatie request
        /// </summary>
        AfasSBOrganisationRequest ConvertToOrganisationRequest(Relation relation);

        /// <summary>
        /// Converteert een Relation naar een AFAS SB persoon request
        /// </summary>
        AfasSBPersonRequest ConvertToPersonRequest(Relation relation);
    }
}
