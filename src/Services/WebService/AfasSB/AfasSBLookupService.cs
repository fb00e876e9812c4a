/*
 * Looks up ledger accounts, administrations and payment conditions through IAfasSBApiClient. Each
 * lookup is a GET against a fixed endpoint at API version "2.0", with an optional Filter query.
 * Ledger-account and payment-condition lookups are limited to the configured AdministrationGuid;
 * the administrations lookup is not filtered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Service voor AFAS SB lookup operaties (grootboekrekeningen, administraties, betalingscondities)
    /// </summary>
    public class AfasSBLookupService : IAfasSBLookupService
    {
        private readonly IAfasSBApiClient _apiClient;
        private readonly AfasSBConfig _config;

        public AfasSBLookupService(IAfasSBApiClient apiClient, AfasSBConfig config)
        {
            _apiClient = apiClient;
            _config = config;
        }

        public async Task<string> GetLedgerAccountIdAsync(string ledgerAccountCode)
        {
            // Single quotes in the code are doubled so they cannot end the quoted literal early,
            // for example A'B is sent as 'A''B'. A null code gives an empty literal. Only the
            // first match's Id is used, and when nothing matches the method returns null.
            var ledgerAccounts = await GetListAsync<AfasSBLedgerAccount>("/api/ledgeraccounts",
                $"LedgerAccountNumber eq '{ledgerAccountCode?.Replace("'", "''")}' and AdministrationId eq '{_config.AdministrationGuid}'");
            return ledgerAccounts.FirstOrDefault()?.Id;
        }

        public Task<List<AfasSBAdministration>> GetAdministrationsAsync()
        {
            return GetListAsync<AfasSBAdministration>("/api/administrations", null);
        }

        public Task<List<AfasSBPaymentCondition>> GetPaymentConditionsAsync()
        {
            return GetListAsync<AfasSBPaymentCondition>("/api/paymentconditions", $"AdministrationId eq '{_config.AdministrationGuid}'");
        }

        private async Task<List<T>> GetListAsync<T>(string endpoint, string filter)
        {
            // Without a filter, no query dictionary is passed at all, rather than an empty Filter.
            var query = filter == null ? null : new Dictionary<string, string> { { "Filter", filter } };
            var response = await _apiClient.GetAsync<AfasSBGetResponse<T>>(endpoint, "2.0", query);
            // A null response or a null Result list becomes an empty list, so the list lookups
            // never return null.
            return response?.Result ?? new List<T>();
        }
    }
}
