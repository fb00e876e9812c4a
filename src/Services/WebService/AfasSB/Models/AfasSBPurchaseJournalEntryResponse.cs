/*
 * Holds two identifiers read back for a purchase journal entry: PurchaseJournalEntryId and
 * PurchaseInternalInvoiceNumber.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBPurchaseJournalEntryResponse
    {
        [JsonProperty("PurchaseJournalEntryId")]
        public string PurchaseJournalEntryId { get; set; }
        [JsonProperty("PurchaseInternalInvoiceNumber")]
        public string PurchaseInternalInvoiceNumber { get; set; }
    }
}
