/*
 * Request bodies for creating an organisation relation or a person relation as JSON. Both nest
 * lists of the shared address and bank-account types. These lists start empty, so a list that is
 * never touched goes out as an empty array rather than null. Address and bank account each default
 * CountryCode to "NL" unless the caller overwrites it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBOrganisationRequest
    {
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("ExternalId")]
        public string ExternalId { get; set; }
        /// <summary>
        /// CocNumber, VatNumber, Tradename, EmailAddress, Website and PhoneNumber are left out of
        /// the output when null. Name and ExternalId above are always written, with null if unset.
        /// </summary>
        [JsonProperty("CocNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string CocNumber { get; set; }
        [JsonProperty("VatNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string VatNumber { get; set; }
        [JsonProperty("Tradename", NullValueHandling = NullValueHandling.Ignore)]
        public string Tradename { get; set; }
        [JsonProperty("EmailAddress", NullValueHandling = NullValueHandling.Ignore)]
        public string EmailAddress { get; set; }
        [JsonProperty("Website", NullValueHandling = NullValueHandling.Ignore)]
        public string Website { get; set; }
        [JsonProperty("PhoneNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneNumber { get; set; }
        [JsonProperty("Addresses")]
        public List<AfasSBAddress> Addresses { get; set; } = new List<AfasSBAddress>();
        [JsonProperty("BankAccounts")]
        public List<AfasSBBankAccount> BankAccounts { get; set; } = new List<AfasSBBankAccount>();
    }

    /// <summary>
    /// No NullValueHandling settings here, so every key, including unset names, email and phone, is
    /// written with a null value.
    /// </summary>
    public class AfasSBPersonRequest
    {
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }
        [JsonProperty("LastName")]
        public string LastName { get; set; }
        [JsonProperty("Initials")]
        public string Initials { get; set; }
        [JsonProperty("Prefix")]
        public string Prefix { get; set; }
        [JsonProperty("EmailAddress")]
        public string EmailAddress { get; set; }
        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("ExternalId")]
        public string ExternalId { get; set; }
        [JsonProperty("Addresses")]
        public List<AfasSBAddress> Addresses { get; set; } = new List<AfasSBAddress>();
        [JsonProperty("BankAccounts")]
        public List<AfasSBBankAccount> BankAccounts { get; set; } = new List<AfasSBBankAccount>();
    }

    public class AfasSBAddress
    {
        [JsonProperty("StreetName")]
        public string StreetName { get; set; }
        /// <summary>
        /// Nullable, so a missing house number is sent as null rather than 0.
        /// </summary>
        [JsonProperty("HouseNumber")]
        public int? HouseNumber { get; set; }
        [JsonProperty("HouseNumberAddition")]
        public string HouseNumberAddition { get; set; }
        [JsonProperty("Explanation")]
        public string Explanation { get; set; }
        [JsonProperty("PostalZone")]
        public string PostalZone { get; set; }
        [JsonProperty("State")]
        public string State { get; set; }
        [JsonProperty("CityName")]
        public string CityName { get; set; }
        /// <summary>
        /// The three preference flags are nullable and have no Ignore setting, so an unset flag is
        /// written as null, which differs from an explicit false.
        /// </summary>
        [JsonProperty("PreferredSupplierAddress")]
        public bool? PreferredSupplierAddress { get; set; }
        [JsonProperty("PreferredShippingAddress")]
        public bool? PreferredShippingAddress { get; set; }
        [JsonProperty("PreferredBillingAddress")]
        public bool? PreferredBillingAddress { get; set; }
        [JsonProperty("CountryCode")]
        public string CountryCode { get; set; } = "NL";
    }

    public class AfasSBBankAccount
    {
        [JsonProperty("AccountNumber")]
        public string AccountNumber { get; set; }
        [JsonProperty("BankId")]
        public string BankId { get; set; }
        [JsonProperty("Bic")]
        public string Bic { get; set; }
        [JsonProperty("AccountHolderName")]
        public string AccountHolderName { get; set; }
        /// <summary>
        /// Same three-state pattern as the address preferences: null, true or false, with null
        /// still written out.
        /// </summary>
        [JsonProperty("PreferredOutgoingPayments")]
        public bool? PreferredOutgoingPayments { get; set; }
        [JsonProperty("PreferredIncommingPayments")]
        public bool? PreferredIncommingPayments { get; set; }
        [JsonProperty("CountryCode")]
        public string CountryCode { get; set; } = "NL";
    }
}
