/*
 * Lets a caller give a service an optional document id; null is allowed.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasBookDocumentId
    {
        void SetBookDocumentId(int? documentId);
    }
}
