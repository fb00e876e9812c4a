/*
 * Read models for relations: an organisation record, a person record, and a result wrapper that
 * holds one or the other. The wrapper exposes Id and ExternalId from whichever side is set, so
 * callers can handle both kinds the same way.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBOrganisation
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("CocNumber")]
        public string CocNumber { get; set; }
        [JsonProperty("VatNumber")]
        public string VatNumber { get; set; }
        [JsonProperty("RelationId")]
        public string RelationId { get; set; }
        [JsonProperty("ExternalId")]
        public string ExternalId { get; set; }
        [JsonProperty("EmailAddress")]
        public string EmailAddress { get; set; }
        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("IsArchived")]
        public bool IsArchived { get; set; }
    }

    public class AfasSBPerson
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }
        [JsonProperty("Initials")]
        public string Initials { get; set; }
        [JsonProperty("Prefix")]
        public string Prefix { get; set; }
        /// <summary>
        /// The JSON key is "Lastname" with a lowercase n, unlike "LastName" in the person request.
        /// </summary>
        [JsonProperty("Lastname")]
        public string Lastname { get; set; }
        [JsonProperty("ExternalId")]
        public string ExternalId { get; set; }
        [JsonProperty("EmailAddress")]
        public string EmailAddress { get; set; }
        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("IsArchived")]
        public bool IsArchived { get; set; }
    }

    /// <summary>
    /// Has no JSON attributes and is filled in code by setting Organisation or Person.
    /// </summary>
    public class AfasSBRelationResult
    {
        public AfasSBOrganisation Organisation { get; set; }
        public AfasSBPerson Person { get; set; }

        /// <summary>
        /// Nothing stops both sides being set. In that case IsOrganisation and IsPerson are both
        /// true, and the organisation wins in Id and ExternalId.
        /// </summary>
        public bool IsOrganisation => Organisation != null;
        public bool IsPerson => Person != null;

        /// <summary>
        /// Organisation takes priority, and the null-conditional keeps this from throwing: with
        /// Organisation and Person both null, Id is simply null.
        /// </summary>
        public string Id => IsOrganisation ? Organisation.Id : Person?.Id;
        public string ExternalId => IsOrganisation ? Organisation.ExternalId : Person?.ExternalId;
    }
}
