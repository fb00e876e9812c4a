/*
 * Maps one payment condition in JSON: its Id, the AdministrationId it belongs to, and a
 * Description.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBPaymentCondition
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("AdministrationId")]
        public string AdministrationId { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
    }
}
