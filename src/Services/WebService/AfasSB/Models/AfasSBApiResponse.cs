/*
 * Shapes of JSON replies from the web service. One is a general envelope with a result status,
 * trace id, loose data, error messages and instances. The other is a generic wrapper that pairs a
 * tracking token with a typed Result list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBApiResponse
    {
        [JsonProperty("result")]
        public string Result { get; set; }
        [JsonProperty("traceId")]
        public string TraceId { get; set; }
        /// <summary>
        /// Values are typed only as object, so Newtonsoft leaves nested JSON objects and arrays as
        /// its own token types for callers to convert.
        /// </summary>
        [JsonProperty("data")]
        public Dictionary<string, object> Data { get; set; }
        /// <summary>
        /// True only when Result matches "Succeeded" ignoring case, so "succeeded" gives true,
        /// while "Failed" or a null Result gives false.
        /// </summary>
        public bool IsSuccess => string.Equals(Result, "Succeeded", System.StringComparison.OrdinalIgnoreCase);
        [JsonProperty("errors")]
        public List<string> Errors { get; set; } = new List<string>();
        [JsonProperty("instances")]
        public List<AfasSBInstance> Instances { get; set; } = new List<AfasSBInstance>();
    }

    public class AfasSBInstance
    {
        [JsonProperty("Code")]
        public string Code { get; set; }
        [JsonProperty("Id")]
        public string Id { get; set; }
    }

    public class AfasSBGetResponse<T>
    {
        [JsonProperty("TrackingToken")]
        public string TrackingToken { get; set; }
        [JsonProperty("Result")]
        public List<T> Result { get; set; } = new List<T>();
    }
}
