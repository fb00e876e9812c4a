/*
 * Maps one ledger account in JSON: its identifiers, account number and type, the instance and
 * administration it belongs to, and an InvestInAsset flag.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBLedgerAccount
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("LedgerAccountNumber")]
        public string LedgerAccountNumber { get; set; }
        [JsonProperty("TypeId")]
        public string TypeId { get; set; }
        [JsonProperty("InstanceId")]
        public string InstanceId { get; set; }
        [JsonProperty("AdministrationId")]
        public string AdministrationId { get; set; }
        /// <summary>
        /// A bool has no null state, so a missing key leaves this false.
        /// </summary>
        [JsonProperty("InvestInAsset")]
        public bool InvestInAsset { get; set; }
    }
}
