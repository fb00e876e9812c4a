/*
 * Reply to creating a relation: the new RelationId plus lists of address and bank-account
 * identifiers. Each identifier is paired with its description or account number.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBOrganisationResponse
    {
        [JsonProperty("RelationId")]
        public string RelationId { get; set; }
        /// <summary>
        /// Unlike the request lists, these have no initializer, so they stay null when the key is
        /// absent.
        /// </summary>
        [JsonProperty("Addresses")]
        public List<AfasSBAddressResponse> Addresses { get; set; }
        [JsonProperty("BankAccounts")]
        public List<AfasSBBankAccountResponse> BankAccounts { get; set; }
    }

    public class AfasSBAddressResponse
    {
        [JsonProperty("AddressId")]
        public string AddressId { get; set; }
        [JsonProperty("AddressDescription")]
        public string AddressDescription { get; set; }
    }

    public class AfasSBBankAccountResponse
    {
        [JsonProperty("AccountNumberId")]
        public string AccountNumberId { get; set; }
        [JsonProperty("AccountNumber")]
        public string AccountNumber { get; set; }
    }
}
