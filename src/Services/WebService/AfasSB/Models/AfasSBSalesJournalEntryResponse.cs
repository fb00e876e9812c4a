/*
 * Holds the single identifier read back for a sales journal entry from the SalesJournalEntryId
 * key.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBSalesJournalEntryResponse
    {
        [JsonProperty("SalesJournalEntryId")]
        public string SalesJournalEntryId { get; set; }
    }
}
