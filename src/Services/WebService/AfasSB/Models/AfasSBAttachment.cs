/*
 * Carries one attachment reference, serialized as a single AttachmentId JSON key.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBAttachment
    {
        [JsonProperty("AttachmentId")]
        public string AttachmentId { get; set; }
    }
}
