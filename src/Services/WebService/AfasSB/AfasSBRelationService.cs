/*
 * Resolves a local Relation to an AFAS SB relation id in one of three ways: by ExternalId, by
 * exact organisation name, or by creating a new relation. The ExternalId lookup searches
 * organisations first and then persons. A hit by ExternalId leads to a second query for the full
 * record, a field comparison through HasChanged, and a PUT when any compared field differs.
 * Relation objects are turned into request bodies by IAfasSBConvertService and sent through
 * IAfasSBApiClient, with API version "2.0" for queries and "4.0" for writes. Every step appends to
 * a debug text file through the static LogDebug, which all instances share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Service voor relatie management (aanmaken, updaten, zoeken)
    /// </summary>
    public class AfasSBRelationService : IAfasSBRelationService
    {
        private readonly IAfasSBApiClient _apiClient;
        private readonly IAfasSBConvertService _convertService;
        private readonly AfasSBConfig _config;

        /// <summary>
        /// Each dependency is checked here, so a missing one fails when the service is constructed
        /// instead of on its first call.
        /// </summary>
        public AfasSBRelationService(
            IAfasSBApiClient apiClient,
            IAfasSBConvertService convertService,
            AfasSBConfig config)
        {
            _apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
            _convertService = convertService ?? throw new ArgumentNullException(nameof(convertService));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// Haal bestaande relatie op of maak nieuwe aan
        /// </summary>
        public async Task<string> GetOrCreateRelationAsync(Relation relation)
        {
            // Runs the steps in a fixed order: ExternalId lookup, then name lookup, then create.
            // The first step that yields an id ends the search. A null relation fails on the first
            // log line, and that exception is logged and rethrown like any other.
            try
            {
                LogDebug($"=== GetOrCreateRelationAsync START: Code='{relation.Code}', Name='{relation.Name}' ===");

                // Stays null until a lookup succeeds; steps 2 and 3 use this to decide whether
                // they still have to run.
                string relationId = null;

                // 1. Zoek eerst op ExternalId (relation code)
                if (!string.IsNullOrEmpty(relation.Code))
                {
                    LogDebug($"Zoeken op ExternalId: '{relation.Code}'");
                    // Gets the id of the first matching organisation, or failing that the first
                    // matching person. It gets null when neither query returns a row.
                    relationId = await FindRelationByExternalIdAsync(relation.Code);

                    if (!string.IsNullOrEmpty(relationId))
                    {
                        LogDebug($"GEVONDEN via ExternalId: RelationId='{relationId}'");

                        // Relatie gevonden via ExternalId - check of update nodig is
                        var afasRelation = await GetRelationDetailsAsync(relation.Code);
                        // GetRelationDetailsAsync repeats the ExternalId query to fetch full
                        // records. It returns null on any failure, and in that case the update
                        // check is skipped and the id from the first lookup is still returned.
                        if (afasRelation != null && RequiresUpdate(relation, afasRelation))
                        {
                            LogDebug($"Wijzigingen gedetecteerd - relatie updaten");
                            // Exceptions from the PUT are not caught here, so a failed update
                            // makes the whole call throw even though the relation exists.
                            await UpdateRelationAsync(afasRelation, relation);
                        }
                        else
                        {
                            LogDebug($"Geen wijzigingen gedetecteerd");
                        }

                        // The id returned is the one from FindRelationByExternalIdAsync, not from
                        // the details record, whether or not an update ran.
                        return relationId;
                    }
                    else
                    {
                        LogDebug($"Niet gevonden via ExternalId");
                    }
                }

                // 2. Als niet gevonden via ExternalId, zoek op Name
                if (string.IsNullOrEmpty(relationId) && !string.IsNullOrEmpty(relation.Name))
                {
                    LogDebug($"Zoeken op Name: '{relation.Name}'");
                    // Only reached when Code is empty or matched nothing. A relation found by name
                    // is returned without any change detection or update.
                    relationId = await FindRelationByNameAsync(relation.Name);

                    if (!string.IsNullOrEmpty(relationId))
                    {
                        LogDebug($"GEVONDEN via Name: RelationId='{relationId}'");
                        return relationId;
                    }
                    else
                    {
                        LogDebug($"Niet gevonden via Name");
                    }
                }

                // 3. Niet gevonden, maak nieuwe relatie aan
                if (string.IsNullOrEmpty(relationId))
                {
                    LogDebug($"Relatie niet gevonden - nieuwe relatie aanmaken");
                    // Creation throws when AFAS rejects the request or returns no RelationId, so a
                    // null id is never returned from this branch.
                    relationId = await CreateRelationAsync(relation);
                    LogDebug($"Nieuwe relatie AANGEMAAKT: RelationId='{relationId}'");
                }

                LogDebug($"=== GetOrCreateRelationAsync END: RelationId='{relationId}' ===");
                return relationId;
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace after the failure has been written
                // to the debug log.
                LogDebug($"GetOrCreateRelationAsync EXCEPTION: {ex.Message}", ex);
                throw;
            }
        }

        /// <summary>
        /// Zoek relatie op extern relatienummer (ExternalId)
        /// </summary>
        public async Task<string> FindRelationByExternalIdAsync(string externalId)
        {
            // Throws on API failures and returns null only when no row matched.
            try
            {
                LogDebug($"FindRelationByExternalIdAsync: ExternalId='{externalId}'");

                // Escape single quotes in het ExternalId
                var escapedExternalId = externalId?.Replace("'", "''");

                // Doubling each single quote keeps the value inside the quoted filter literal, so
                // O'Brien becomes 'O''Brien'. A null externalId gives an empty literal. Take 1
                // limits each query to one row.
                var query = new Dictionary<string, string>
                {
                    { "Filter", $"ExternalId eq '{escapedExternalId}' and IsArchived eq false" },
                    { "Take", "1" }
                };

                // Probeer eerst organisations
                LogDebug($"Zoeken in organisations...");
                // Organisations are queried before persons, so an ExternalId present on both
                // resolves to the organisation.
                var orgResponse = await _apiClient.GetAsync<AfasSBGetResponse<AfasSBOrganisation>>(
                    "/api/organisations",
                    "2.0",
                    query
                );

                if (orgResponse?.Result != null && orgResponse.Result.Any())
                {
                    var org = orgResponse.Result[0];
                    // If the first organisation row is archived, this branch is skipped and the
                    // search continues in persons.
                    if (!org.IsArchived)
                    {
                        LogDebug($"Organisation gevonden: Id='{org.Id}', Name='{org.Name}'");
                        return org.Id;
                    }
                }

                // Als niet gevonden, probeer persons
                LogDebug($"Niet gevonden in organisations, zoeken in persons...");
                // Reuses the same query dictionary, so persons are filtered on the same ExternalId
                // and archive condition.
                var personResponse = await _apiClient.GetAsync<AfasSBGetResponse<AfasSBPerson>>(
                    "/api/persons",
                    "2.0",
                    query
                );

                // The first person row is returned as it is; only the server-side filter excludes
                // archived persons here.
                if (personResponse?.Result != null && personResponse.Result.Any())
                {
                    var person = personResponse.Result[0];
                    LogDebug($"Person gevonden: Id='{person.Id}', Name='{person.Name}'");
                    return person.Id;
                }

                LogDebug($"Geen relatie gevonden voor ExternalId: '{externalId}'");
            }
            catch (Exception ex)
            {
                LogDebug($"FindRelationByExternalIdAsync EXCEPTION voor '{externalId}': {ex.Message}", ex);
                throw;
            }

            // Reached only when neither query returned a row; errors have already left through the
            // rethrow above.
            return null;
        }

        /// <summary>
        /// Haal volledige relatie details op op basis van ExternalId (code)
        /// </summary>
        public async Task<AfasSBRelationResult> GetRelationDetailsAsync(string externalId)
        {
            // Uses the same query as FindRelationByExternalIdAsync but returns the whole record.
            // Unlike that method it swallows exceptions and returns null, and it performs no
            // client-side IsArchived check on the organisation.
            try
            {
                LogDebug($"GetRelationDetailsAsync: ExternalId='{externalId}'");

                // Escape single quotes in het ExternalId
                var escapedExternalId = externalId?.Replace("'", "''");

                var query = new Dictionary<string, string>
                {
                    { "Filter", $"ExternalId eq '{escapedExternalId}' and IsArchived eq false" },
                    { "Take", "1" }
                };

                // Probeer eerst organisations - haal volledige gegevens op
                LogDebug($"Ophalen volledige organisatie gegevens...");
                var orgResponse = await _apiClient.GetAsync<AfasSBGetResponse<AfasSBOrganisation>>(
                    "/api/organisations",
                    "2.0",
                    query
                );

                if (orgResponse?.Result != null && orgResponse.Result.Any())
                {
                    var org = orgResponse.Result[0];
                    LogDebug($"Organisation details opgehaald: Id='{org.Id}', Name='{org.Name}', Email='{org.EmailAddress}'");
                    // Only Organisation is filled, and RequiresUpdate and UpdateRelationAsync
                    // choose their branch from IsOrganisation and IsPerson.
                    return new AfasSBRelationResult { Organisation = org };
                }

                // Als niet gevonden, probeer persons - haal volledige gegevens op
                LogDebug($"Niet gevonden in organisations, ophalen person gegevens...");
                var personResponse = await _apiClient.GetAsync<AfasSBGetResponse<AfasSBPerson>>(
                    "/api/persons",
                    "2.0",
                    query
                );

                if (personResponse?.Result != null && personResponse.Result.Any())
                {
                    var person = personResponse.Result[0];
                    LogDebug($"Person details opgehaald: Id='{person.Id}', Name='{person.Name}', Email='{person.EmailAddress}'");
                    return new AfasSBRelationResult { Person = person };
                }

                LogDebug($"Geen relatie details gevonden voor ExternalId: '{externalId}'");
            }
            catch (Exception ex)
            {
                LogDebug($"GetRelationDetailsAsync EXCEPTION voor '{externalId}': {ex.Message}", ex);
                // Returning null instead of rethrowing lets GetOrCreateRelationAsync skip the
                // update and still return the id it already found.
                return null;
            }

            return null;
        }

        /// <summary>
        /// Zoek relatie op bedrijfsnaam
        /// </summary>
        public async Task<string> FindRelationByNameAsync(string name)
        {
            // A null name throws when Replace is called; the exception is logged and rethrown.
            // GetOrCreateRelationAsync only calls this with a non-empty name.
            try
            {
                LogDebug($"FindRelationByNameAsync: Name='{name}'");

                // Escape single quotes in de naam
                var escapedName = name.Replace("'", "''");

                var query = new Dictionary<string, string>
                {
                    { "Filter", $"Name eq '{escapedName}' and IsArchived eq false" },
                    { "Take", "1" }
                };

                // Zoek in organisations (bedrijven)
                LogDebug($"Zoeken in organisations...");
                // Only organisations are searched, so a person can never be found by name. The
                // name must match the filter's eq comparison exactly.
                var orgResponse = await _apiClient.GetAsync<AfasSBGetResponse<AfasSBOrganisation>>(
                    "/api/organisations",
                    "2.0",
                    query
                );

                if (orgResponse?.Result != null && orgResponse.Result.Any())
                {
                    var org = orgResponse.Result[0];
                    // An archived first row yields null; no further rows are examined because Take
                    // is 1.
                    if (!org.IsArchived)
                    {
                        LogDebug($"Organisation gevonden: Id='{org.Id}', ExternalId='{org.ExternalId}'");
                        return org.Id;
                    }
                }

                LogDebug($"Geen organisatie gevonden voor Name: '{name}'");
            }
            catch (Exception ex)
            {
                LogDebug($"FindRelationByNameAsync EXCEPTION voor '{name}': {ex.Message}", ex);
                throw;
            }

            // Null means no organisation carries this name.
            return null;
        }

        /// <summary>
        /// Controleer of relatie update nodig heeft
        /// </summary>
        private bool RequiresUpdate(Relation localRelation, AfasSBRelationResult afasRelation)
        {
            // False covers a missing record and a result that is neither organisation nor person,
            // so no update is attempted in those cases.
            if (afasRelation == null)
                return false;

            if (afasRelation.IsOrganisation)
            {
                return RequiresUpdateOrganisation(localRelation, afasRelation.Organisation);
            }
            else if (afasRelation.IsPerson)
            {
                return RequiresUpdatePerson(localRelation, afasRelation.Person);
            }

            return false;
        }

        /// <summary>
        /// Vergelijk twee strings, waarbij een suffix tussen haakjes
        /// in de remote waarde wordt genegeerd
        /// </summary>
        private bool HasChanged(string local, string remote)
        {
            // Normaliseer beide waarden
            var localValue = local ?? string.Empty;
            // Null and empty are made equal here, so null against "" or against whitespace counts
            // as unchanged after trimming.
            var remoteValue         = remote ?? string.Empty;

            // Verwijder suffix vanaf de laatste '(' van remote waarde als die er is
            var parenthesisIndex = remoteValue.LastIndexOf('(');
            // The index must be greater than 0, so a remote value that starts with '(' keeps its
            // bracket. For example "Acme BV (Utrecht)" becomes "Acme BV" and then matches a local
            // "acme bv".
            if (parenthesisIndex > 0)
            {
                // Only the remote value loses its bracketed suffix; a local value with brackets is
                // compared in full.
                remoteValue = remoteValue.Substring(0, parenthesisIndex).Trim();
            }

            // Trim alle waarden voor vergelijking
            localValue = localValue.Trim();
            // The second Trim also strips whitespace from remote values that had no bracket.
            remoteValue = remoteValue.Trim();

            // Every comparison is logged. The method returns true when the values differ after
            // normalisation, with case ignored by the ordinal comparison.
            LogDebug($"Controle uitgevoerd op: '{remoteValue}' -> '{localValue}'");

            // Vergelijk zonder hoofdletterverschillen
            return !string.Equals(localValue, remoteValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Type-specifieke Wijzigingsdetectie voor organisaties
        /// controleert Name, Email, Telephone, Kvk en VatNumber
        /// </summary>
        private bool RequiresUpdateOrganisation(Relation localRelation, AfasSBOrganisation afasOrg)
        {
            // All five checks always run, with no early return, so the log records every field
            // that differs and not just the first.
            var requiresUpdate = false;

            // Kvk is compared against CocNumber below; the other fields have matching names on
            // both sides apart from Email/EmailAddress and Telephone/PhoneNumber.
            LogDebug($"Inhoud localRelation: Name='{localRelation.Name}', Email='{localRelation.Email}', Telephone='{localRelation.Telephone}', Kvk='{localRelation.Kvk}', VatNumber='{localRelation.VatNumber}'");

            if (HasChanged(localRelation.Name, afasOrg.Name))
            {
                LogDebug($"Wijziging: Name '{afasOrg.Name}' -> '{localRelation.Name}'");
                requiresUpdate = true;
            }

            if (HasChanged(localRelation.Email, afasOrg.EmailAddress))
            {
                LogDebug($"Wijziging: Email '{afasOrg.EmailAddress}' -> '{localRelation.Email}'");
                requiresUpdate = true;
            }

            if (HasChanged(localRelation.Telephone, afasOrg.PhoneNumber))
            {
                LogDebug($"Wijziging: Telephone '{afasOrg.PhoneNumber}' -> '{localRelation.Telephone}'");
                requiresUpdate = true;
            }

            // A difference in the Chamber of Commerce number alone is enough to trigger a full
            // organisation update.
            if (HasChanged(localRelation.Kvk, afasOrg.CocNumber))
            {
                LogDebug($"Wijziging: CocNumber '{afasOrg.CocNumber}' -> '{localRelation.Kvk}'");
                requiresUpdate = true;
            }

            if (HasChanged(localRelation.VatNumber, afasOrg.VatNumber))
            {
                LogDebug($"Wijziging: VatNumber '{afasOrg.VatNumber}' -> '{localRelation.VatNumber}'");
                requiresUpdate = true;
            }

            return requiresUpdate;
        }

        /// <summary>
        /// Type-specifieke Wijzigingsdetectie voor person
        /// controleert Name, Email en Telephone
        /// </summary>
        private bool RequiresUpdatePerson(Relation localRelation, AfasSBPerson afasPerson)
        {
            // Persons are compared on three fields only, so a change in Kvk or VatNumber never
            // triggers a person update.
            var requiresUpdate = false;

            if (HasChanged(localRelation.Name, afasPerson.Name))
            {
                LogDebug($"Wijziging: Name '{afasPerson.Name}' -> '{localRelation.Name}'");
                requiresUpdate = true;
            }

            if (HasChanged(localRelation.Email, afasPerson.EmailAddress))
            {
                LogDebug($"Wijziging: Email '{afasPerson.EmailAddress}' -> '{localRelation.Email}'");
                requiresUpdate = true;
            }

            if (HasChanged(localRelation.Telephone, afasPerson.PhoneNumber))
            {
                LogDebug($"Wijziging: Telephone '{afasPerson.PhoneNumber}' -> '{localRelation.Telephone}'");
                requiresUpdate = true;
            }

            return requiresUpdate;
        }

        /// <summary>
        /// Update bestaande relatie
        /// </summary>
        private async Task UpdateRelationAsync(AfasSBRelationResult afasRelation, Relation localRelation)
        {
            // When neither IsOrganisation nor IsPerson is true, nothing is sent and no error is
            // raised. Failures from either update are logged and rethrown.
            try
            {
                if (afasRelation.IsOrganisation)
                {
                    LogDebug($"UpdateRelationAsync (Organisation): RelationId='{afasRelation.Organisation.Id}'");
                    await UpdateOrganisationAsync(afasRelation.Organisation.Id, localRelation);
                }
                else if (afasRelation.IsPerson)
                {
                    LogDebug($"UpdateRelationAsync (Person): RelationId='{afasRelation.Person.Id}'");
                    await UpdatePersonAsync(afasRelation.Person.Id, localRelation);
                }
            }
            catch (Exception ex)
            {
                LogDebug($"UpdateRelationAsync EXCEPTION: {ex.Message}", ex);
                throw;
            }
        }

        /// <summary>
        /// Update organisatie met RelationId in de body
        /// </summary>
        private async Task UpdateOrganisationAsync(string organisationId, Relation localRelation)
        {
            // Converts the local relation again instead of reusing the remote record, so the body
            // reflects local values only.
            LogDebug($"UpdateOrganisationAsync: Id='{organisationId}'");

            // Converteer naar AFAS request
            var request = _convertService.ConvertToOrganisationRequest(localRelation);

            // A dictionary is used so that blank fields can be left out. Values that are null,
            // empty or whitespace are not sent at all, while RelationId is always present to name
            // the target.
            var updateRequest = new Dictionary<string, object>
            {
                { "RelationId", organisationId }
            };

            // Voeg alleen niet-null/niet-empty velden toe
            if (!string.IsNullOrWhiteSpace(request.Name))
                updateRequest["Name"] = request.Name;

            if (!string.IsNullOrWhiteSpace(request.CocNumber))
                updateRequest["CocNumber"] = request.CocNumber;

            if (!string.IsNullOrWhiteSpace(request.VatNumber))
                updateRequest["VatNumber"] = request.VatNumber;

            if (!string.IsNullOrWhiteSpace(request.Tradename))
                updateRequest["Tradename"] = request.Tradename;

            if (!string.IsNullOrWhiteSpace(request.EmailAddress))
                updateRequest["EmailAddress"] = request.EmailAddress;

            if (!string.IsNullOrWhiteSpace(request.Website))
                updateRequest["Website"] = request.Website;

            if (!string.IsNullOrWhiteSpace(request.PhoneNumber))
                updateRequest["PhoneNumber"] = request.PhoneNumber;

            if (!string.IsNullOrWhiteSpace(request.ExternalId))
                updateRequest["ExternalId"] = request.ExternalId;

            // Collections are added whenever they are non-null, including empty lists.
            if (request.Addresses != null)
                updateRequest["Addresses"] = request.Addresses;

            if (request.BankAccounts != null)
                updateRequest["BankAccounts"] = request.BankAccounts;

            // Collections show up here through their ToString output, not their contents.
            LogDebug($"Inhoud updateRequest: {string.Join(", ", updateRequest.Select(kv => $"{kv.Key}='{kv.Value}'"))}");

            // PUT naar AFAS met RelationId in body
            LogDebug($"PUT /api/organisation (version 4.0) met RelationId in body");
            // The organisation is identified by RelationId in the body, not in the URL path.
            var response = await _apiClient.PutAsync<Dictionary<string, object>>(
                "/api/organisation",
                "4.0",
                updateRequest
            );

            // Failure becomes an exception that propagates to GetOrCreateRelationAsync. When
            // Errors is null, the message ends after the colon with no details.
            if (response.IsSuccess)
            {
                LogDebug($"Organisation succesvol ge-update");
            }
            else
            {
                var error = $"Fout bij updaten organisatie: {string.Join(", ", response.Errors ?? new List<string>())}";
                LogDebug($"UpdateOrganisationAsync FAILED: {error}");
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Update persoon met RelationId in de body
        /// </summary>
        private async Task UpdatePersonAsync(string relationId, Relation relation)
        {
            // Unlike the organisation update, the body includes every field whatever its value.
            LogDebug($"UpdatePersonAsync: RelationId='{relationId}'");

            // Converteer naar AFAS request
            var request = _convertService.ConvertToPersonRequest(relation);

            // An anonymous object fixes the property names sent to /api/person; null or empty
            // values are included along with the rest.
            var updateRequest = new
            {
                RelationId = relationId,
                FirstName = request.FirstName,
                Initials = request.Initials,
                Prefix = request.Prefix,
                LastName = request.LastName,
                EmailAddress = request.EmailAddress,
                PhoneNumber = request.PhoneNumber,
                ExternalId = request.ExternalId,
                Addresses = request.Addresses,
                BankAccounts = request.BankAccounts
            };

            // PUT naar AFAS met RelationId in body
            LogDebug($"PUT /api/person (version 4.0) met RelationId in body");
            // Non-generic PutAsync, since only IsSuccess and Errors are read from the response.
            var response = await _apiClient.PutAsync(
                "/api/person",
                "4.0",
                updateRequest
            );

            // A failed response throws with the joined error list, the same as
            // UpdateOrganisationAsync.
            if (response.IsSuccess)
            {
                LogDebug($"Person succesvol ge-update");
            }
            else
            {
                var error = $"Fout bij updaten persoon: {string.Join(", ", response.Errors ?? new List<string>())}";
                LogDebug($"UpdatePersonAsync FAILED: {error}");
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Maak nieuwe relatie aan (organisatie of persoon)
        /// </summary>
        private async Task<string> CreateRelationAsync(Relation relation)
        {
            // The order matters: addresses are normalised before the type is chosen and before
            // conversion, so the converter sees any legacy address. This mutates the caller's
            // Relation object.
            LogDebug($"CreateRelationAsync: Bepalen relatietype...");

            // Zorg dat Adresses collectie altijd geïnitialiseerd is
            EnsureAddressesCollection(relation);

            // Bepaal of het een organisatie of persoon is
            var relationType = DetermineRelationType(relation);
            // The type is "organisation" when Kvk or VatNumber is set. Otherwise it is "person"
            // when ContactPerson is set, and "organisation" in all other cases. For example, only
            // a ContactPerson gives person, and Kvk plus ContactPerson gives organisation.
            LogDebug($"Relatietype bepaald: {relationType}");

            // Log relation object inhoud
            LogDebug($"Aanwezige gegevens - Name: '{relation.Name}', Code: '{relation.Code}', " +
                     $"Kvk: '{relation.Kvk}', VatNumber: '{relation.VatNumber}', " +
                     $"ContactPerson: '{relation.ContactPerson}'");

            // Only the first address is logged, even when the collection holds several.
            if (relation.Adresses != null && relation.Adresses.Any())
            {
                var firstAdres = relation.Adresses[0];
                LogDebug($"Aanwezige adresgegevens - Street: '{firstAdres.Street}', " +
                         $"HouseNumber: '{firstAdres.HouseNumber}', ZipCode: '{firstAdres.ZipCode}', " +
                         $"City: '{firstAdres.City}', Country: '{firstAdres.Country}'");
            }
            else
            {
                LogDebug($"Geen adresgegevens beschikbaar");
            }

            // Plain string comparison against the values produced by DetermineRelationType picks
            // the create endpoint.
            if (relationType == "organisation")
            {
                return await CreateOrganisationAsync(relation);
            }
            else if (relationType == "person")
            {
                return await CreatePersonAsync(relation);
            }

            throw new Exception("Kan relatietype niet bepalen");
        }

        /// <summary>
        /// Zorg dat Adresses collectie altijd geïnitialiseerd is
        /// </summary>
        private void EnsureAddressesCollection(Relation relation)
        {
            // Without this guard the property access below would throw on a null relation.
            if (relation == null)
                return;

            // Initialiseer collectie als null
            if (relation.Adresses == null)
            {
                // A null collection is replaced with an empty list, so later Any() calls and the
                // converter never see null.
                relation.Adresses = new List<Adress>();
            }

            // Als collectie leeg is, maar oude properties zijn gevuld, kopieer naar collectie
            if (!relation.Adresses.Any() && !string.IsNullOrEmpty(relation.Street))
            {
                // The legacy fields are copied only when the collection is empty and Street is
                // non-empty; a City without a Street is not carried over. Country defaults to "NL"
                // only when it is null, so an empty string is kept.
                relation.Adresses.Add(new Adress
                {
                    Street = relation.Street,
                    HouseNumber = relation.HouseNumber,
                    ZipCode = relation.ZipCode,
                    City = relation.City,
                    Country = relation.Country ?? "NL"
                });

                LogDebug($"Adres gekopieerd van oude properties naar Adresses collectie");
            }
        }

        /// <summary>
        /// Maak nieuwe organisatie aan
        /// </summary>
        private async Task<string> CreateOrganisationAsync(Relation relation)
        {
            // Same conversion as the update path, but every converted field is sent, including
            // blanks.
            LogDebug($"CreateOrganisationAsync: Name='{relation.Name}', Code='{relation.Code}'");

            var request = _convertService.ConvertToOrganisationRequest(relation);

            // Log request object inhoud
            LogDebug($"Request object - Name: '{request.Name}', ExternalId: '{request.ExternalId}', " +
                     $"Tradename: '{request.Tradename}', EmailAddress: '{request.EmailAddress}', " +
                     $"PhoneNumber: '{request.PhoneNumber}', CocNumber: '{request.CocNumber}', " +
                     $"VatNumber: '{request.VatNumber}'");

            // Log adresgegevens in request
            if (request.Addresses != null && request.Addresses.Any())
            {
                // Each address is logged with a 1-based index, using the converted field names.
                LogDebug($"Request bevat {request.Addresses.Count} adres(sen):");
                for (  int i = 0; i < request.Addresses.Count; i++)
                {
                    var addr = request.Addresses[i];
                    LogDebug($"  Adres {i + 1} - StreetName: '{addr.StreetName}', HouseNumber: {addr.HouseNumber}, " +
                             $"PostalZone: '{addr.PostalZone}', CityName: '{addr.CityName}', CountryCode: '{addr.CountryCode}'");
                }
            }
            else
            {
                LogDebug($"Request bevat GEEN adressen!");
            }

            // Log bankrekeningen in request
            if (request.BankAccounts != null && request.BankAccounts.Any())
            {
                LogDebug($"Request bevat {request.BankAccounts.Count} bankrekening(en)");
            }

            LogDebug($"POST /api/organisation (version 4.0)");
            // The typed request object is posted directly; response.Data is read as a key/value
            // map below.
            var response = await _apiClient.PostAsync("/api/organisation", "4.0", request);

            // Success requires a non-null Data that contains a RelationId key. A successful
            // response without that key still falls through to the error throw below.
            if (response.IsSuccess && response.Data != null)
            {
                if (response.Data.ContainsKey("RelationId"))
                {
                    // The null-conditional ToString returns null when the key is present but its
                    // value is null.
                    var newRelationId = response.Data["RelationId"]?.ToString();
                    LogDebug($"Organisation succesvol aangemaakt: RelationId='{newRelationId}'");
                    return newRelationId;
                }
            }

            // This is reached on any rejection or missing id. The message may list no errors when
            // the response had none.
            var error = $"Fout bij aanmaken organisatie: {string.Join(", ", response.Errors ?? new List<string>())}";
            LogDebug($"CreateOrganisationAsync FAILED: {error}");
            throw new Exception(error);
        }

        /// <summary>
        /// Maak nieuwe persoon aan
        /// </summary>
        private async Task<string> CreatePersonAsync(Relation relation)
        {
            // Mirrors CreateOrganisationAsync, but without logging the request contents.
            LogDebug($"CreatePersonAsync: Name='{relation.Name}', Code='{relation.Code}'");

            var request = _convertService.ConvertToPersonRequest(relation);

            LogDebug($"POST /api/person (version 4.0)");
            // Posts to the person endpoint with API version "4.0" and reads the new id from
            // Data["RelationId"] in the same way.
            var response = await _apiClient.PostAsync("/api/person", "4.0", request);

            // As for organisations, a success response without a RelationId key ends in the
            // exception below.
            if (response.IsSuccess && response.Data != null)
            {
                if (response.Data.ContainsKey("RelationId"))
                {
                    var newRelationId = response.Data["RelationId"]?.ToString();
                    LogDebug($"Person succesvol aangemaakt: RelationId='{newRelationId}'");
                    return newRelationId;
                }
            }

            // A null Errors gives a message with nothing after the colon.
            var error = $"Fout bij aanmaken persoon: {string.Join(", ", response.Errors ?? new List<string>())}";
            LogDebug($"CreatePersonAsync FAILED: {error}");
            throw new Exception(error);
        }

        /// <summary>
        /// Bepaal of relatie een organisatie of persoon is
        /// </summary>
        private string DetermineRelationType(Relation relation)
        {
            // Als er KVK of BTW is, is het een organisatie
            if (!string.IsNullOrEmpty(relation.Kvk) || !string.IsNullOrEmpty(relation.VatNumber))
                return "organisation";

            // Als er een contactpersoon is opgegeven, kan het een persoon zijn
            if (!string.IsNullOrEmpty(relation.ContactPerson))
                return "person";

            // Standaard organisatie
            return "organisation";
        }

        #region Private Methods - Debug logging

        /// <summary>
        /// Static and computed once per AppDomain, so every instance writes to the same file in
        /// App_Data under the application base directory.
        /// </summary>
        private static readonly string LogFilePath = System.IO.Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "App_Data",
            "AfasSB_RelationService_Debug.txt"
        );

        /// <summary>
        /// Never throws. Write failures are redirected to a file in the temp folder, and if that
        /// also fails the entry is silently dropped.
        /// </summary>
        private static void LogDebug(string message, Exception ex = null)
        {
            try
            {
                // Uses local time with millisecond precision; each entry ends with a newline.
                string logEntry = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{System.Environment.NewLine}";

                // When an exception is passed, its type, message and stack trace are added, plus
                // the message and stack of one level of inner exception; deeper inner exceptions
                // are not written.
                if (ex != null)
                {
                    logEntry += $"    Exception Type: {ex.GetType().FullName}{System.Environment.NewLine}";
                    logEntry += $"    Exception Message: {ex.Message}{System.Environment.NewLine}";
                    logEntry += $"    Stack Trace: {ex.StackTrace}{System.Environment.NewLine}";

                    if (ex.InnerException != null)
                    {
                        logEntry += $"    Inner Exception: {ex.InnerException.Message}{System.Environment.NewLine}";
                        logEntry += $"    Inner Stack Trace: {ex.InnerException.StackTrace}{System.Environment.NewLine}";
                    }
                }

                // Zorg dat de directorie bestaat
                var directory = System.IO.Path.GetDirectoryName(LogFilePath);
                // The directory is created on demand, so the first log call also works when
                // App_Data does not exist yet.
                if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }

                // Each call opens, appends and closes the file; no handle is held between calls.
                System.IO.File.AppendAllText(LogFilePath, logEntry);
            }
            catch (Exception logEx)
            {
                // Als logging zelf faalt, probeer dan naar temp folder te schrijven
                try
                {
                    // The fallback uses the same file name in the temp folder of the current user
                    // or process.
                    var tempLogPath = System.IO.Path.Combine(
                        System.IO.Path.GetTempPath(),
                        "AfasSB_RelationService_Debug.txt"
                    );

                    // The fallback records why primary logging failed, followed by the original
                    // message. Exception details passed to LogDebug are not written here.
                    var tempLogEntry = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] LOGGING ERROR (using fallback): {logEx.Message}{System.Environment.NewLine}";
                    tempLogEntry += $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{System.Environment.NewLine}";

                    System.IO.File.AppendAllText(tempLogPath, tempLogEntry);
                }
                catch
                {
                    // Als ook fallback logging faalt, doe niets
                }
            }
        }

        #endregion
    }
}
