/*
 * Declares conversions between RelationInfo and Relation in both directions, and from a Booking to
 * purchase or sales journal entry requests for an administration id.
 */
using CalvaDor.AccountancyBookingLibrary;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    public interface IConvertService
    {
        Relation ConvertRelation(RelationInfo relationInfo);
        /// <summary>
        /// The administrationId parameter separates this overload from the RelationInfo-to-Relation
        /// one.
        /// </summary>
        RelationInfo ConvertRelation(string administrationId, Relation relation);
        CreatePurchaseJournalEntryRequest ConvertCreatePurchaseJournalEntryRequest(string administrationId, Booking booking);
        CreateSalesJournalEntryRequest ConvertCreateSalesJournalEntryRequest(string administrationId, Booking booking);
    }
}
