/*
 * Maps one administration to and from JSON: its Id, Description and owning InstanceId, each bound
 * to a same-named key.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBAdministration
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("InstanceId")]
        public string InstanceId { get; set; }
    }
}
