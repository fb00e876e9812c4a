/*
 * One purchase invoice line as JSON: a description, the target ledger account and the net amount,
 * plus optional quantities with units, VAT details and period allocation settings.
 */
using Newtonsoft.Json;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBPurchaseInvoiceLine
    {
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("LedgerAccountId")]
        public string LedgerAccountId { get; set; }
        /// <summary>
        /// Every field marked Ignore is dropped from the JSON when null, so only values the caller
        /// set are sent. Description and LedgerAccountId are always written.
        /// </summary>
        [JsonProperty("Quantity1", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Quantity1 { get; set; }

        [JsonProperty("Unit1", NullValueHandling = NullValueHandling.Ignore)]
        public string Unit1 { get; set; }
        [JsonProperty("Quantity2", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Quantity2 { get; set; }

        [JsonProperty("Unit2", NullValueHandling = NullValueHandling.Ignore)]
        public string Unit2 { get; set; }
        /// <summary>
        /// A plain decimal, so it is always written and is 0 when never set.
        /// </summary>
        [JsonProperty("AmountExcludingVat")]
        public decimal AmountExcludingVat { get; set; }
        /// <summary>
        /// When null, the key is left out entirely rather than sent as zero VAT.
        /// </summary>
        [JsonProperty("AmountVat", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? AmountVat { get; set; }
        [JsonProperty("VatType", NullValueHandling = NullValueHandling.Ignore)]
        public string VatType { get; set; }

        [JsonProperty("VatCalculation", NullValueHandling = NullValueHandling.Ignore)]
        public string VatCalculation { get; set; }

        /// <summary>
        /// Dates are plain strings and go out in whatever format the caller supplies.
        /// </summary>
        [JsonProperty("AlternativeAllocationDate", NullValueHandling = NullValueHandling.Ignore)]
        public string AlternativeAllocationDate { get; set; }

        /// <summary>
        /// PeriodAllocation and its begin and end dates are independent: each is omitted on its own
        /// when null, and nothing here checks that they agree.
        /// </summary>
        [JsonProperty("PeriodAllocation", NullValueHandling = NullValueHandling.Ignore)]
        public bool? PeriodAllocation { get; set; }

        [JsonProperty("PeriodAllocationBeginDate", NullValueHandling = NullValueHandling.Ignore)]
        public string PeriodAllocationBeginDate { get; set; }

        [JsonProperty("PeriodAllocationEndDate", NullValueHandling = NullValueHandling.Ignore)]
        public string PeriodAllocationEndDate { get; set; }
    }
}
