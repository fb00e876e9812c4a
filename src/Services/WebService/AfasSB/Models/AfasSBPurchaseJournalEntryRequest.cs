/*
 * Request body for a purchase journal entry. It holds the administration, invoice number, invoice
 * and due dates, and the relation type and id. It also carries an optional reference and payment
 * details, attachment references and invoice lines.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBPurchaseJournalEntryRequest
    {
        [JsonProperty("AdministrationId")]
        public string AdministrationId { get; set; }
        [JsonProperty("InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Reference, PlannedPaymentDate and PaymentMethod are left out when null. The other scalar
        /// fields are always written, null included.
        /// </summary>
        [JsonProperty("Reference", NullValueHandling = NullValueHandling.Ignore)]
        public string Reference { get; set; }
        [JsonProperty("RelationType")]
        public string RelationType { get; set; }
        [JsonProperty("RelationId")]
        public string RelationId { get; set; }
        [JsonProperty("InvoiceDate")]
        public string InvoiceDate { get; set; }
        [JsonProperty("DueDate")]
        public string DueDate { get; set; }
        [JsonProperty("PlannedPaymentDate", NullValueHandling = NullValueHandling.Ignore)]
        public string PlannedPaymentDate { get; set; }
        [JsonProperty("PaymentMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Both lists start empty, so an entry with no attachments or lines sends an empty array
        /// rather than null.
        /// </summary>
        [JsonProperty("Attachments")]
        public List<AfasSBAttachment> Attachments { get; set; } = new List<AfasSBAttachment>();
        [JsonProperty("InvoiceLine")]
        public List<AfasSBPurchaseInvoiceLine> InvoiceLine { get; set; } = new List<AfasSBPurchaseInvoiceLine>();
    }
}
