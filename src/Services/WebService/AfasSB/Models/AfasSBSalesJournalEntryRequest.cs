/*
 * Request body for a sales journal entry. It holds the administration, invoice date and number,
 * and the relation type and id. It also carries optional description, reference and payment
 * fields, attachment references and sales invoice lines.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBSalesJournalEntryRequest
    {
        [JsonProperty("AdministrationId")]
        public string AdministrationId { get; set; }
        [JsonProperty("InvoiceDate")]
        public string InvoiceDate { get; set; }
        [JsonProperty("InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// RelationType and RelationId are written even when null, as are AdministrationId,
        /// InvoiceDate and InvoiceNumber. Every field from Reference down to PaymentReference is
        /// dropped when null.
        /// </summary>
        [JsonProperty("RelationType")]
        public string RelationType { get; set; }
        [JsonProperty("RelationId")]
        public string RelationId { get; set; }
        [JsonProperty("Reference", NullValueHandling = NullValueHandling.Ignore)]
        public string Reference { get; set; }
        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
        [JsonProperty("PaymentMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentMethod { get; set; }
        [JsonProperty("PaymentConditionId", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentConditionId { get; set; }
        [JsonProperty("PaymentReference", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentReference { get; set; }

        /// <summary>
        /// Both lists start empty, so unless replaced they go out as arrays, which are empty when
        /// nothing is added.
        /// </summary>
        [JsonProperty("Attachments")]
        public List<AfasSBAttachment> Attachments { get; set; } = new List<AfasSBAttachment>();
        [JsonProperty("InvoiceLine")]
        public List<AfasSBSalesInvoiceLine> InvoiceLine { get; set; } = new List<AfasSBSalesInvoiceLine>();
    }
}
