/*
 * Finds or creates organisations through a versioned HTTP API client. Lookups by external id or by
 * name return the first match's Id, or null when nothing matches. CreateOrganisationAsync turns a
 * Relation into a dictionary payload, posts it, and returns the RelationId from the response,
 * throwing when none comes back. The GetOrCreate methods try the external-id lookup first and only
 * create when it finds nothing. The RelationInfo path maps its input into a Relation and reuses
 * the same create call. The nested classes are the response shapes that the client deserialises
 * into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasOnline
{
    public class RelationService : IRelationService
    {
        private readonly IAfasApiClient _apiClientAfas;
        private readonly ILookupService _lookupService;
        private readonly AfasOnlineConfig _settings;

        /// <summary>
        /// The dependencies are set once here; the settings supply the AdministrationId that is
        /// sent with every created organisation.
        /// </summary>
        public RelationService(
            IAfasApiClient apiClientAfas,
            ILookupService lookupService,
            AfasOnlineConfig settings)
        {
            _apiClientAfas = apiClientAfas;
            _lookupService = lookupService;
            _settings = settings;
        }

        // ================================
        // PUBLIC INTERFACE IMPLEMENTATION
        // ================================
        public async Task<string> FindRelationByExternalIdAsync(string externalId)
        {
            try
            {
                var parameters = new Dictionary<string, string>
                {
                    { "ExternalId", externalId }
                };

                // Version 1.0 of the organisations endpoint is read as a bare list, while the name
                // search below reads a wrapped 2.0 response.
                var response = await _apiClientAfas.GetAsync<List<Organisation>>(
                    "/api/organisations", // Direct API path
                    "1.0",
                    parameters,
                    skip: 9999,
                    take: 9999);

                // With several matches the first one wins; a null or empty response gives null.
                if (response != null && response.Any())
                {
                    return response[0].Id;
                }

                return null;
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers get the client's exception with its original
                // stack.
                throw;
            }
        }

        public async Task<string> FindRelationByNameAsync(string debtorName, RelationType relationType)
        {
            try
            {
                var parameters = new Dictionary<string, string>
                {
                    { "Name", debtorName }
                };

                // Version 2.0 returns the matches inside OrganisationsResponse.Result, not as a
                // bare list.
                var response = await _apiClientAfas.GetAsync<OrganisationsResponse>(
                    "/api/organisations", // Direct API path
                    "2.0",
                    parameters,
                    skip: 9999,
                    take: 9999);

                // A null response and a null or empty Result both lead to null.
                if (response?.Result?.Any() == true)
                {
                    return response.Result[0].Id;
                }

                return null;
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> CreateOrganisationAsync(Relation relationInfo)
        {
            // These keys are always sent, with null values replaced by empty strings; the phone
            // number comes from the Mobile field.
            var orgData = new Dictionary<string, object>
            {
                ["administrationId"] = _settings.AdministrationId,
                ["Name"] = relationInfo.Name ?? string.Empty,
                ["ExternalId"] = relationInfo.Code ?? string.Empty,
                ["PhoneNumber"] = relationInfo.Mobile ?? string.Empty,
            };

            // VatNumber and EmailAddress are added only when they are non-empty, so the key is
            // left out rather than sent blank.
            if (!string.IsNullOrEmpty(relationInfo.VatNumber))
                orgData["VatNumber"] = relationInfo.VatNumber;

            if (!string.IsNullOrEmpty(relationInfo.Email))
                orgData["EmailAddress"] = relationInfo.Email;

            var addresses = new List<Dictionary<string, object>>();
            var addressCount = 0;

            // Only the first address is flagged as preferred for supplier, shipping and billing.
            // Spaces are stripped from the postal code, so "1234 AB" becomes "1234AB", and a
            // missing country becomes "NL". A null or empty list sends no addresses key.
            if (relationInfo.Adresses != null && relationInfo.Adresses.Count > 0)
            {
                foreach (var addr in relationInfo.Adresses)
                {
                    addresses.Add(new Dictionary<string, object>
                    {
                        ["StreetName"] = addr.Street ?? string.Empty,
                        ["HouseNumber"] = addr.HouseNumber ?? string.Empty,
                        ["PostalZone"] = addr.ZipCode?.Replace(" ","") ?? string.Empty,
                        ["CityName"] = addr.City ?? string.Empty,
                        ["CountryCode"] = addr.Country ?? "NL",
                        ["isPreferredSupplierAddress"] = addressCount == 0,
                        ["isPreferredShippingAddress"] = addressCount == 0,
                        ["isPreferredBillingAddress"] = addressCount == 0
                    });
                    addressCount++;
                }

                orgData["addresses"] = addresses;
            }

            // A bank account object is sent only when an IBAN exists; its name and BIC default to
            // empty strings.
            if (!string.IsNullOrEmpty(relationInfo.Iban))
            {
                orgData["bankAccount"] = new Dictionary<string, object>
                {
                    ["iban"] = relationInfo.Iban,
                    ["bankAccountName"] = relationInfo.BankAccount ?? string.Empty,
                    ["bic"] = relationInfo.Bic ?? string.Empty
                };
            }

            // Creation uses the singular path at version 4.0.
            var organisationResponse = await _apiClientAfas.PostAsync<object, OrganisationResponse>(
                "/api/organisation",
                "4.0",
                orgData);

            // A missing response, Data or RelationId is turned into an exception, so callers
            // always get a non-null id or an exception.
            if (organisationResponse?.Data?.RelationId == null)
            {
                throw new Exception("Failed to create organisation - no RelationId returned");
            }

            return organisationResponse.Data.RelationId;
        }

        public async Task<string> GetOrCreateRelationAsync(Relation relationInfo)
        {
            // The relation's Code serves as the external id. An empty Code skips the lookup, so
            // each such call creates a new organisation.
            var externalId = relationInfo.Code;

            if (!string.IsNullOrEmpty(externalId))
            {
                var existingRelation = await FindRelationByExternalIdAsync(externalId);
                if (!string.IsNullOrEmpty(existingRelation))
                {
                    return existingRelation;
                }
            }

            return await CreateOrganisationAsync(relationInfo);
        }

        public async Task<string> GetOrCreateRelationByNameAsync(string debtorName, RelationType relationType)
        {
            // Name-based get-or-create is not supported and throws when its task is awaited.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same lookup-then-create flow, keyed on RelationInfo.ExternalId and creating through the
        /// RelationInfo mapping below.
        /// </summary>
        public async Task<string> GetOrCreateRelationByExternalIDAsync(RelationInfo debtor)
        {
            var externalId = debtor.ExternalId;

            if (!string.IsNullOrEmpty(externalId))
            {
                var existingRelation = await FindRelationByExternalIdAsync(externalId);
                if (!string.IsNullOrEmpty(existingRelation))
                {
                    return existingRelation;
                }
            }

            return await CreateOrganisationAsync(debtor);
        }

        // ================================
        // PRIVATE UTILITY METHODS
        // ================================
        private async Task<string> CreateOrganisationAsync(RelationInfo rel)
        {
            // Maps RelationInfo onto Relation. The address is copied both into the flat fields and
            // into a one-entry Adresses list, and the list is only built when Address is non-null.
            // The create payload reads only the Adresses list.
            var relation = new Relation
            {
                Code = rel.ExternalId,
                Name = rel.OrganisationName,
                Kvk = rel.ChamberOfCommerceNumber,
                VatNumber = rel.ValueAddedTaxNumber,
                Email = rel.EmailAddress,
                Mobile = rel.PhoneNumber,
                Adresses = rel.Address != null ? new List<Adress>() { new Adress()
                {
                    Street = rel.Address?.Street,
                    HouseNumber = rel.Address?.HouseNumber,
                    ZipCode = rel.Address?.PostalCode,
                    City = rel.Address?.City,
                    Country = rel.Address?.CountryCode
                } } : null,
                Street = rel.Address?.Street,
                HouseNumber = rel.Address?.HouseNumber,
                ZipCode = rel.Address?.PostalCode,
                City = rel.Address?.City,
                Country = rel.Address?.CountryCode,
                ContactPerson = rel.FirstName,
                Iban = rel.BankAccount?.Iban,
                BankAccount = rel.BankAccount?.BankAccountName,
                Bic = rel.BankAccount?.Bic
            };

            // The argument is a Relation, so this calls the public overload that posts the
            // payload, not itself.
            return await CreateOrganisationAsync(relation);
        }

        // ================================
        // RESPONSE MODELS
        // ================================
        public class Organisation
        {
            /// <summary>
            /// Lookups read only Id from each returned organisation.
            /// </summary>
            public string Id { get; set; }

            public string Name { get; set; } = string.Empty;

            public string CocNumber { get; set; }

            public string VatNumber { get; set; }

            public string RelationId { get; set; }

            public string ExternalId { get; set; }

            public string EmailAddress { get; set; }

            public bool IsArchived { get; set; }
        }

        /// <summary>
        /// The data part of a create response; RelationId is what CreateOrganisationAsync returns.
        /// </summary>
        private class OrganisationData
        {
            public string RelationId { get; set; }

            public List<AddressData> Addresses { get; set; }

            public List<BankAccountData> BankAccounts { get; set; }
        }

        private class AddressData
        {
            public string AddressId { get; set; }

            public string AddressDescription { get; set; }
        }

        private class BankAccountData
        {
            public string AccountNumberId { get; set; }

            public string AccountNumber { get; set; }
        }

        /// <summary>
        /// Envelope of the create call; only Data.RelationId is checked and returned.
        /// </summary>
        private class OrganisationResponse
        {
            public string Result { get; set; }
            public OrganisationData Data { get; set; }
            public List<string> Errors { get; set; }
        }

        /// <summary>
        /// Envelope of the version 2.0 name search; the first entry of Result supplies the returned
        /// Id.
        /// </summary>
        private class OrganisationsResponse
        {
            public string TrackingToken { get; set; }

            public List<Organisation> Result { get; set; }
        }
    }
}
