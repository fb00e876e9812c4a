/*
 * Turns ledger account numbers and VAT codes into the IDs that booking payloads need, by querying
 * the remote API through IAfasApiClient. Each lookup issues a fresh GET with no caching. When no
 * usable row is found, it throws rather than returning null, so callers can use the result
 * directly. The cost unit and cost center lookups always throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Service for looking up AFAS lookup values (ledger accounts, VAT codes, cost centers, etc.) from AFAS Online
    /// </summary>
    public class LookupService : ILookupService
    {
        /// <summary>
        /// Performs the GET queries for every lookup in this class.
        /// </summary>
        private readonly IAfasApiClient _apiClientAfas;
        private readonly AfasOnlineConfig _settings;

        public LookupService(IAfasApiClient apiClientAfas, AfasOnlineConfig settings)
        {
            _apiClientAfas = apiClientAfas;
            _settings = settings;
        }

        /// <summary>
        /// Get ledger account ID by ledger account number
        /// </summary>
        public async Task<string> GetLedgerAccountIdAsync(string administrationId, string code)
        {
            try
            {
                // Query ledger accounts from AFAS with ledger account number filter
                var queryParams = new Dictionary<string, string>
                {
                    { "AdministrationId", administrationId },
                    { "LedgerAccountNumber", code },
                };
                // The number is sent as a LedgerAccountNumber filter together with the
                // administration, so the matching happens on the server, and the first row
                // returned is taken.
                var ledgerAccounts = await _apiClientAfas.GetAsync<List<LedgerAccountRow>>("/api/ledgeraccounts", "1", queryParams);
                var result = ledgerAccounts?.FirstOrDefault();
                // A null or empty list falls through to the not-found exception below. A first row
                // with a null Id or a null LedgerAccountNumber also throws instead of returning.
                if (ledgerAccounts != null && ledgerAccounts.Any())
                {
                    var ledgerAccountId = ledgerAccounts.First().Id;
                    if (ledgerAccountId == null)
                        throw new Exception($"Ledger account ID is null for code '{code}'");
                    if ( result.LedgerAccountNumber == null)
                        throw new Exception($"LedgerAccountNumber is null for code '{code}'");
                    
                    return ledgerAccountId;
                }

                throw new Exception($"Ledger account with code '{code}' not found in administration {administrationId}");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get VAT type ID by code
        /// </summary>
        public async Task<string> GetVatTypeIdAsync(string administrationId, string code)
        {
            try
            {
                // Query VAT types from AFAS
                var queryParams = new Dictionary<string, string>
                {
                    { "take", "100"  }
                };
                // Fetches up to 100 VAT types with no administration filter and matches Code in
                // memory with exact, case-sensitive string equality. A code outside the returned
                // rows is reported as not found, and administrationId appears only in that
                // message.
                var vatTypes = await _apiClientAfas.GetAsync<List<VatTypeRow>>("/api/vattype", "1", queryParams);
                if (vatTypes.Any(v => v.Code == code))
                {
                    var vatTypeId = vatTypes.First(v => v.Code == code).Id;
                    if (vatTypeId == null)
                        throw new Exception($"VAT type ID is null for code '{code}'");
                    return vatTypeId;
                }

                throw new Exception($"VAT type with code '{code}' not found in administration {administrationId}");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get cost unit ID by code - not supported
        /// </summary>
        public async Task<string> GetCostUnitIdAsync(string administrationId, string costUnitCode)
        {
            // Because the method is async, the exception is stored in the returned task and
            // surfaces when the caller awaits it.
            throw new NotSupportedException("GetCostUnitIdAsync is not supported");
        }

        /// <summary>
        /// Get cost center ID by code - not supported
        /// </summary>
        public async Task<string> GetCostCenterIdAsync(string administrationId, string costCenterCode)
        {
            // Likewise, this fails on await for every input.
            throw new NotSupportedException("GetCostCenterIdAsync is not supported");
        }

        private class LedgerAccountsResponse
        {
            public List<LedgerAccountRow> Rows { get; set; }
        }

        /// <summary>
        /// Rows are deserialized from the ledger account query, and only Id and LedgerAccountNumber
        /// are read.
        /// </summary>
        private class LedgerAccountRow
        {
            public string Id { get; set; }
            public string Description { get; set; }
            public string LedgerAccountNumber { get; set; }
            public string TypeId { get; set; }
            public string InstanceId { get; set; }
            public bool InvestInAsset { get; set; }
            public string AdministrationId { get; set; }
            public string Type { get; set; }
        }

        private class VatTypeResponse
        {
            public List<VatTypeRow> Rows { get; set; }
        }

        /// <summary>
        /// Only Id and Code are needed to match a VAT code.
        /// </summary>
        private class VatTypeRow
        {
            public string Id { get; set; }
            public string Code { get; set; }
        }
    }
}
