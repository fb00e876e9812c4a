/*
 * Plain data classes exchanged by the web-service layer: request bodies for sales and purchase
 * journal entries with their lines, relation, address, bank account and attachment details, plus
 * generic and journal-entry response wrappers. ConvertService fills the request types from
 * bookings, and AfasApiClient serializes and deserializes them as JSON. Several strings and lists
 * start with non-null defaults, so a new instance always has an empty list or text where those are
 * declared.
 */
using System;
using System.Collections.Generic;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Generic result wrapper. Warnings starts as an empty list, so callers can add to it without a
    /// null check.
    /// </summary>
    public class ApiResponse<T>
    {
        public bool Success { get; set; }
        public T? Data { get; set; }
        public string? ErrorMessage { get; set; }
        public List<string> Warnings { get; set; } = new List<string>();
    }

    /// <summary>
    /// Result of creating a journal entry, including whether a relation was created and whether an
    /// attachment was uploaded. AttachmentId is a Guid, the same type that UploadAttachmentAsync
    /// returns.
    /// </summary>
    public class JournalEntryResponse
    {
        public string JournalEntryId { get; set; } = string.Empty;
        public string RelationId { get; set; }
        public bool RelationCreated { get; set; }
        public Guid AttachmentId { get; set; }
        public bool AttachmentUploaded { get; set; }
    }

    /// <summary>
    /// The debtor can be given as a full RelationInfo, as a name, or as an external id.
    /// ConvertService fills only Debtor, the dates, the references, the attachment and the lines.
    /// </summary>
    public class CreateSalesJournalEntryRequest
    {
        public string AdministrationId { get; set; }
        public DateTime Date { get; set; }
        public DateTime DueDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string? Reference { get; set; }
        public string? YourReference { get; set; }
        public string? DebtorName { get; set; }
        public RelationInfo? Debtor { get; set; }
        public string? CustomerExternalId { get; set; }
        public List<JournalLineRequest> Lines { get; set; } = new();
        /// <summary>
        /// ConvertService does not set the totals, so they stay 0 unless another caller fills them.
        /// </summary>
        public decimal AmountExcludingVat { get; set; }
        public decimal AmountIncludingVat { get; set; }
        public DateTime? PeriodStartDate { get; set; }
        public DateTime? PeriodEndDate { get; set; }
        public AttachmentRequest? Attachment { get; set; }
    }

    /// <summary>
    /// Holds both a single Attachment and an Attachments list; ConvertService sets only the single
    /// one. The lines go in InvoiceLine.
    /// </summary>
    public class CreatePurchaseJournalEntryRequest
    {
        public string AdministrationId { get; set; }
        public string InvoiceNumber { get; set; }
        public RelationType RelationType { get; set; }
        public RelationInfo? Supplier { get; set; }
        public string? SupplierExternalId { get; set; }
        public string? SupplierName { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Description { get; set; } = string.Empty;
        public decimal AmountExcludingVat { get; set; }
        public decimal AmountIncludingVat { get; set; }
        public DateTime? PeriodStartDate { get; set; }
        public DateTime? PeriodEndDate { get; set; }
        public AttachmentRequest? Attachment { get; set; }
        public List<AttachmentRequest> Attachments { get; set; } = new();
        public List<PurchaseInvoiceLineRequest> InvoiceLine { get; set; } = new();
    }

    public class PurchaseInvoiceLineRequest
    {
        /// <summary>
        /// The ledger is referred to by an id string here. ConvertService puts the booking rule's
        /// Ledger value into it.
        /// </summary>
        public string? LedgerAccountId { get; set; }
        public decimal AmountExcludingVat { get; set; }
        public VatType VatType { get; set; }
    }

    /// <summary>
    /// Describes a relation either by ExistingRelationId or by the organisation, person, contact,
    /// address and bank fields, which are all optional.
    /// </summary>
    public class RelationInfo
    {
        public string? ExistingRelationId { get; set; }
        public RelationType Type { get; set; }
        public string? OrganisationName { get; set; }
        public string? ChamberOfCommerceNumber { get; set; }
        public string? ValueAddedTaxNumber { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? MiddleName { get; set; }
        public string? EmailAddress { get; set; }
        public string? PhoneNumber { get; set; }
        public string? ExternalId { get; set; }
        public AddressInfo? Address { get; set; }
        public BankAccountInfo? BankAccount { get; set; }
    }

    public class AddressInfo
    {
        public string Street { get; set; } = string.Empty;
        public string HouseNumber { get; set; } = string.Empty;
        public string? HouseNumberAddition { get; set; }
        public string PostalCode { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to "NL" when no country is assigned.
        /// </summary>
        public string CountryCode { get; set; } = "NL";
    }

    public class BankAccountInfo
    {
        public string Iban { get; set; } = string.Empty;
        public string? BankAccountName { get; set; }
        public string? Bic { get; set; }
    }

    /// <summary>
    /// Each ledger, VAT type, cost centre and cost unit has both an Id and a Code field. The sales
    /// conversion in ConvertService fills only the Code fields.
    /// </summary>
    public class JournalLineRequest
    {
        public string? LedgerAccountId { get; set; }
        public decimal Amount { get; set; }
        public decimal VatAmount { get; set; }
        public string? VatTypeId { get; set; }
        public string Description { get; set; } = string.Empty;
        public string? LedgerAccountCode { get; set; }
        public string? VatTypeCode { get; set; }
        public string? CostCenterId { get; set; }
        public string? CostCenterCode { get; set; }
        public string? CostUnitId { get; set; }
        public string? CostUnitCode { get; set; }
    }

    public class AttachmentRequest
    {
        public string FileName { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to application/pdf, the same type UploadAttachmentAsync always sends.
        /// </summary>
        public string ContentType { get; set; } = "application/pdf";
        /// <summary>
        /// Holds the file bytes as a Base64 string, as produced by
        /// ConvertService.ConvertAttachment.
        /// </summary>
        public string Base64Content { get; set; } = string.Empty;
    }
}
