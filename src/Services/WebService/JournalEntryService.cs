/*
 * Turns sales and purchase booking requests into payloads for the remote bookkeeping API and posts
 * them. Each public method runs the same four steps in order. It resolves or creates the
 * counterpart relation through IRelationService, uploads an optional Base64 attachment, builds the
 * payload either from totals or from explicit lines, then posts it and copies the returned Id into
 * a JournalEntryResponse. Ledger, VAT, cost center and cost unit references are turned into IDs
 * through ILookupService, and the configured sales and purchase ledger numbers feed the
 * total-based payloads. Nothing in this class undoes an earlier step, so a relation or attachment
 * created before a later failure stays in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Helpers;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasOnline;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    /// <summary>
    /// Service for creating journal entries in AFAS
    /// </summary>
    public class JournalEntryService : IJournalEntryService
    {
        /// <summary>
        /// Performs the attachment upload and the final POST for both entry types.
        /// </summary>
        private readonly IAfasApiClient _apiClientAfas;
        /// <summary>
        /// Finds or creates the debtor or supplier relation whose ID becomes RelationId in every
        /// payload.
        /// </summary>
        private readonly IRelationService _relationService;
        /// <summary>
        /// Converts ledger numbers and VAT, cost center and cost unit codes into the IDs that
        /// payload lines need.
        /// </summary>
        private readonly ILookupService _lookupService;
        /// <summary>
        /// Supplies the fallback AdministrationId and the sales and purchase ledger numbers used by
        /// the total-based payloads.
        /// </summary>
        private readonly AfasOnlineConfig _settings;

        /// <summary>
        /// The collaborators are stored without null checks, so a null dependency only fails when a
        /// method first uses it.
        /// </summary>
        public JournalEntryService(
            IAfasApiClient apiClientAfas,
            IRelationService relationService,
            ILookupService lookupService,
            AfasOnlineConfig settings)
        {
            _apiClientAfas = apiClientAfas;
            _relationService = relationService;
            _lookupService = lookupService;
            _settings = settings;
        }

        /// <summary>
        /// Create a sales journal entry (debit/credit booking)
        /// </summary>
        public async Task<JournalEntryResponse> CreateSalesJournalEntryAsync(CreateSalesJournalEntryRequest request)
        {
            // A request value wins over configuration. Because ?? only replaces null, an empty
            // string in the request is kept and then rejected below rather than falling back to
            // the configured value.
            var administrationId = request.AdministrationId ?? _settings.AdministrationId;
            if (string.IsNullOrEmpty(administrationId))
            {
                throw new ArgumentException("AdministrationId must be provided either in request or in appsettings.json");
            }

            // Filled step by step, so RelationId and the attachment fields are set before the
            // post. If a later step throws, the exception reaches the caller and this object is
            // dropped.
            var response = new JournalEntryResponse();

            try
            {
                // Step 1: Find or create customer relation
                string debtorId;
                // Relation sources are tried in a fixed priority: CustomerExternalId, then
                // DebtorName, then the Debtor object. When an external ID is present, DebtorName
                // only serves as the name of a newly created relation.
                if (!string.IsNullOrEmpty(request.CustomerExternalId))
                {
                    // A lookup-only call comes first so that RelationCreated can report whether an
                    // existing relation was reused.
                    debtorId = await _relationService.FindRelationByExternalIdAsync(request.CustomerExternalId);
                    if (string.IsNullOrEmpty(debtorId))
                    {
                        // No relation matched the external ID, so one is created as an
                        // organisation. Its name falls back to "Customer " plus the ID, so ID 42
                        // gives "Customer 42". The address is null when no Debtor object was sent.
                        debtorId = await _relationService.GetOrCreateRelationByExternalIDAsync(new RelationInfo
                        {
                            ExternalId = request.CustomerExternalId,
                            OrganisationName = request.DebtorName ?? $"Customer {request.CustomerExternalId}",
                            Type = RelationType.Organisation,
                            Address = request.Debtor?.Address // Use object from input if available
                        });
                        response.RelationCreated = true;
                    }
                    else
                    {
                        response.RelationCreated = false;
                    }
                }
                else if (!string.IsNullOrEmpty(request.DebtorName))
                {
                    // RelationCreated is set true whenever this branch runs, because the
                    // get-or-create call returns only an ID and does not say which case happened.
                    debtorId = await _relationService.GetOrCreateRelationByNameAsync(request.DebtorName, RelationType.Organisation);
                    response.RelationCreated = true;
                }
                else if (request.Debtor != null)
                {
                    debtorId = await _relationService.GetOrCreateRelationByExternalIDAsync(request.Debtor);
                    // Counted as created only when the Debtor object carries no
                    // ExistingRelationId.
                    response.RelationCreated = string.IsNullOrEmpty(request.Debtor.ExistingRelationId);
                }
                else
                {
                    throw new ArgumentException("Either CustomerExternalId, DebtorName, or Debtor must be provided");
                }

                response.RelationId = debtorId;

                // Step 2: Upload attachment if provided
                Guid? attachmentId = null;
                if (request.Attachment != null)
                {
                    // Decodes the whole file into memory. Convert.FromBase64String throws
                    // FormatException on malformed input, and by then the relation step has
                    // already run.
                    var fileBytes = Convert.FromBase64String(request.Attachment.Base64Content);
                    // The size passed is the decoded byte count, not the Base64 text length; for
                    // example, 8 Base64 characters without padding decode to 6 bytes.
                    attachmentId = await _apiClientAfas.UploadAttachmentAsync(
                        request.Attachment.FileName,
                        fileBytes.Length,
                        fileBytes);
                    // The ID is kept on the response here. It is put into the payload later only
                    // when it is not Guid.Empty.
                    response.AttachmentId = attachmentId.Value;
                    response.AttachmentUploaded = true;
                }

                // Step 3: Build journal entry line
                object journalPayload;

                // Totals take priority over Lines. Any non-zero total, including a negative one,
                // selects the single-line total form, and Lines is then ignored even if it is
                // filled.
                if (request.AmountExcludingVat != 0 || request.AmountIncludingVat != 0)
                {
                    // Use BuildSalesJournalPayload for amount-based entry
                    journalPayload = await BuildSalesJournalPayload(
                        administrationId,
                        debtorId,
                        request.InvoiceNumber,
                        request.Date,
                        request.DueDate,
                        request.AmountExcludingVat,
                        request.AmountIncludingVat,
                        request.PeriodStartDate,
                        request.PeriodEndDate,
                        attachmentId);
                }
                else if (request.Lines != null && request.Lines.Any())
                {
                    // Build from provided lines
                    var processedLines = new List<object>();
                    // Lines are resolved one after another, each awaiting its own lookups. The
                    // index is passed so that errors name the line and so that only the first line
                    // receives the attachment.
                    for (int i = 0; i < request.Lines.Count; i++)
                    {
                        // A missing attachment becomes Guid.Empty, which ProcessLineAsync treats
                        // as no attachment.
                        var processedLine = await ProcessLineAsync(administrationId, request.Lines[i], attachmentId ?? Guid.Empty, i);
                        processedLines.Add(processedLine);
                    }

                    // In this form the attachment travels on the first line instead of in a
                    // top-level Attachments list, and dates are written directly as yyyy-MM-dd.
                    // Description, Reference and YourReference are passed through and may be null.
                    journalPayload = new
                    {
                        AdministrationId = administrationId,
                        RelationId = debtorId,
                        RelationType = "organisation",
                        InvoiceDate = request.Date.ToString("yyyy-MM-dd"),
                        DueDate = request.DueDate.ToString("yyyy-MM-dd"),
                        InvoiceNumber = request.InvoiceNumber,
                        Description = request.Description,
                        Reference = request.Reference,
                        YourReference = request.YourReference,
                        InvoiceLine = processedLines
                    };
                }
                else
                {
                    // Reached when both totals are zero and Lines is null or empty.
                    throw new ArgumentException("Either AmountExcludingVat/AmountIncludingVat or Lines must be provided");
                }

                // Step 4: Create journal entry
                var responseData = await _apiClientAfas.PostAsync<object, SalesJournalEntryApiResponse>(
                    "/api/salesjournalentry",
                    "2.0",
                    journalPayload);
                // When the reply is null or has no Id, the literal "Created" is stored, so
                // JournalEntryId is not always a real ID.
                response.JournalEntryId = responseData?.Id ?? "Created";

                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Create a purchase journal entry (for invoices from suppliers)
        /// Uses the same internal booking format as purchase invoices (grootboekmutatie/inkoopfactuur)
        /// </summary>
        public async Task<JournalEntryResponse> CreatePurchaseJournalEntryAsync(CreatePurchaseJournalEntryRequest request)
        {
            // Same rule as the sales path: the request value comes first, and the configured value
            // is used only when the request holds null.
            var administrationId = request.AdministrationId ?? _settings.AdministrationId;
            if (string.IsNullOrEmpty(administrationId))
            {
                throw new ArgumentException("AdministrationId must be provided either in request or in appsettings.json");
            }

            var response = new JournalEntryResponse();

            try
            {
                // Step 1: Find or create supplier relation
                string supplierId;
                // Same priority as the sales path: SupplierExternalId, then SupplierName, then the
                // Supplier object.
                if (!string.IsNullOrEmpty(request.SupplierExternalId))
                {
                    supplierId = await _relationService.FindRelationByExternalIdAsync(request.SupplierExternalId);
                    if (string.IsNullOrEmpty(supplierId))
                    {
                        // Unlike the sales path, a placeholder address is sent when the request
                        // has none, so the new relation always gets an address. Its name falls
                        // back to "Supplier " plus the external ID.
                        supplierId = await _relationService.GetOrCreateRelationByExternalIDAsync(new RelationInfo
                        {
                            ExternalId = request.SupplierExternalId,
                            OrganisationName = request.SupplierName ?? $"Supplier {request.SupplierExternalId}",
                            Type = RelationType.Organisation,
                            Address = request.Supplier?.Address ?? new AddressInfo
                            {
                                Street = "Unknown",
                                HouseNumber = "0",
                                PostalCode = "0000AA",
                                City = "Unknown",
                                CountryCode = "NL"
                            }
                        });
                        response.RelationCreated = true;
                    }
                    else
                    {
                        response.RelationCreated = false;
                    }
                }
                else if (!string.IsNullOrEmpty(request.SupplierName))
                {
                    // Reported as created whenever this branch runs, as on the sales path.
                    supplierId = await _relationService.GetOrCreateRelationByNameAsync(request.SupplierName, RelationType.Organisation);
                    response.RelationCreated = true;
                }
                else if (request.Supplier != null)
                {
                    supplierId = await _relationService.GetOrCreateRelationByExternalIDAsync(request.Supplier);
                    // Counted as created only when the Supplier object has no ExistingRelationId.
                    response.RelationCreated = string.IsNullOrEmpty(request.Supplier.ExistingRelationId);
                }
                else
                {
                    throw new ArgumentException("Either SupplierExternalId, SupplierName, or Supplier must be provided");
                }

                response.RelationId = supplierId;

                // Step 2: Upload attachment if provided
                Guid? attachmentId = null;
                if (request.Attachment != null)
                {
                    // Decoded and uploaded exactly as on the sales path. Malformed Base64 throws
                    // FormatException after the supplier step has already run.
                    var fileBytes = Convert.FromBase64String(request.Attachment.Base64Content);
                    attachmentId = await _apiClientAfas.UploadAttachmentAsync(
                        request.Attachment.FileName,
                        fileBytes.Length,
                        fileBytes);
                    response.AttachmentId = attachmentId.Value;
                    response.AttachmentUploaded = true;
                }

                // Step 3: Build purchase invoice payload using the same logic as purchase invoices
                object invoicePayload;

                // Only positive totals select the total form here. A request with both totals zero
                // or negative falls through to InvoiceLine, and to the ArgumentException when that
                // is empty too. For example, excl 100 and incl 121 go to
                // BuildPurchaseJournalPayload, while excl -100 and incl -121 do not.
                if (request.AmountExcludingVat > 0 || request.AmountIncludingVat > 0)
                {
                    // Simple amount-based invoice using the reusable BuildPurchaseJournalPayload
                    invoicePayload = await BuildPurchaseJournalPayload(
                        administrationId,
                        supplierId,
                        request.InvoiceNumber,
                        request.InvoiceDate,
                        request.DueDate,
                        request.AmountExcludingVat,
                        request.AmountIncludingVat,
                        request.Description,
                        request.PeriodStartDate,
                        request.PeriodEndDate,
                        attachmentId);
                }
                else if (request.InvoiceLine != null && request.InvoiceLine.Any())
                {
                    // Build from provided lines using the reusable BuildPurchaseInvoiceLine
                    var lines = new List<object>();
                    // Each line costs one ledger lookup plus one BuildPurchaseInvoiceLine call,
                    // and the lookups are awaited in sequence.
                    for (int i = 0; i < request.InvoiceLine.Count; i++)
                    {
                        var line = request.InvoiceLine[i];
                        
                        // line.LedgerAccountId is passed as the code to look up, so it is matched
                        // as a ledger account number. Every line shares the header description and
                        // uses its own VatType. AmountVat is null, so no AmountVat key is written.
                        // If both Description and InvoiceNumber are null or empty, the builder
                        // throws ArgumentException.
                        var lineObj = BuildPurchaseInvoiceLine(
                            await _lookupService.GetLedgerAccountIdAsync(administrationId, line.LedgerAccountId),
                            request.Description ?? request.InvoiceNumber,
                            line.AmountExcludingVat,
                            null,
                            line.VatType);
                        
                        lines.Add(lineObj);
                    }
                    
                    // A dictionary rather than an anonymous object, so that the Attachments key
                    // can be added afterwards only when needed.
                    invoicePayload = new Dictionary<string, object>
                    {
                        { "AdministrationId", administrationId },
                        { "InvoiceDate", AfasHelpers.FormatIsoDate(request.InvoiceDate) },
                        { "DueDate", AfasHelpers.FormatIsoDate(request.DueDate) },
                        { "InvoiceNumber", request.InvoiceNumber },
                        { "RelationType", "organisation" },
                        { "RelationId", supplierId },
                        { "Description", request.Description ?? request.InvoiceNumber },
                        { "InvoiceLine", lines }
                    };
                    
                    // The attachment goes into a top-level Attachments list, not onto a line as in
                    // the sales line form.
                    if (attachmentId.HasValue && attachmentId.Value != Guid.Empty)
                    {
                        ((Dictionary<string, object>)invoicePayload)["Attachments"] = new List<object>
                        {
                            new { AttachmentId = attachmentId.Value.ToString() }
                        };
                    }
                }
                else
                {
                    throw new ArgumentException("Either AmountExcludingVat/AmountIncludingVat or InvoiceLine must be provided");
                }
                // Posted to /api/purchasejournalentry with version "1.1", a different version from
                // the sales endpoint.
                var responseData = await _apiClientAfas.PostAsync<object, PurchaseJournalEntryApiResponse>(
                    "/api/purchasejournalentry",
                    "1.1",
                    invoicePayload);
                // Same fallback as the sales path: "Created" is stored when the reply gives no Id.
                response.JournalEntryId = responseData?.Id ?? "Created";

                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Process a journal entry line, converting codes to IDs if necessary
        /// </summary>
        private async Task<object> ProcessLineAsync(string administrationId, JournalLineRequest line, Guid attachmentId, int index)
        {
            if (string.IsNullOrEmpty(administrationId))
            {
                throw new ArgumentException("AdministrationId is required");
            }

            // Resolve LedgerAccountId
            string ledgerAccountId;
            // For each reference an explicit ID wins over a code, and only a code costs a lookup
            // call. Ledger account and VAT type are required. Cost center and cost unit are
            // optional and stay null when neither an ID nor a code is given.
            if (!string.IsNullOrEmpty(line.LedgerAccountId))
            {
                ledgerAccountId = line.LedgerAccountId;
            }
            else if (!string.IsNullOrEmpty(line.LedgerAccountCode))
            {
                ledgerAccountId = await _lookupService.GetLedgerAccountIdAsync(administrationId, line.LedgerAccountCode);
            }
            else
            {
                throw new ArgumentException($"Line {index + 1}: Either LedgerAccountId or LedgerAccountCode must be provided");
            }

            // Resolve VatTypeId
            string vatTypeId;
            if (!string.IsNullOrEmpty(line.VatTypeId))
            {
                vatTypeId = line.VatTypeId;
            }
            else if (!string.IsNullOrEmpty(line.VatTypeCode))
            {
                vatTypeId = await _lookupService.GetVatTypeIdAsync(administrationId, line.VatTypeCode);
            }
            else
            {
                throw new ArgumentException($"Line {index + 1}: Either VatTypeId or VatTypeCode must be provided");
            }

            // Resolve CostCenterId (optional)
            string costCenterId = null;
            // Optional: when neither an ID nor a code is given, costCenterId stays null instead of
            // causing an exception.
            if (!string.IsNullOrEmpty(line.CostCenterId))
            {
                costCenterId = line.CostCenterId;
            }
            else if (!string.IsNullOrEmpty(line.CostCenterCode))
            {
                // LookupService.GetCostCenterIdAsync always throws NotSupportedException, so with
                // that implementation only an explicit CostCenterId gets through.
                costCenterId = await _lookupService.GetCostCenterIdAsync(administrationId, line.CostCenterCode);
            }

            // Resolve CostUnitId (optional)
            string costUnitId = null;
            if (!string.IsNullOrEmpty(line.CostUnitId))
            {
                costUnitId = line.CostUnitId;
            }
            else if (!string.IsNullOrEmpty(line.CostUnitCode))
            {
                // The same holds here: LookupService.GetCostUnitIdAsync always throws, so with
                // that implementation only an explicit CostUnitId works.
                costUnitId = await _lookupService.GetCostUnitIdAsync(administrationId, line.CostUnitCode);
            }

            // Build the line object
            var lineObject = new
            {
                Description = line.Description,
                LedgerAccountId = ledgerAccountId,
                VatType = vatTypeId,
                Amount = line.Amount,
                VatAmount = line.VatAmount,
                CostCenterId = costCenterId,
                CostUnitId = costUnitId,
                Attachments = index == 0 && attachmentId != Guid.Empty ? attachmentId.ToString() : null // Only attach to first line
            };

            // Amount and VatAmount are copied as given, without rounding. Attachments holds the
            // attachment ID as a string only on the first line (index 0) and only when the ID is
            // not Guid.Empty; every other line gets null.
            return lineObject;
        }
        
        /// <summary>
        /// Builds one sales line as a dictionary with four required keys, and adds each optional
        /// key only when its argument is set, so unset options never appear as nulls. Amounts are
        /// rounded to two places with Math.Round's default to-even rule, so 10.005 becomes 10.00
        /// and 10.015 becomes 10.02. A VAT amount that rounds to zero is left out, so 0.004
        /// produces no AmountVat key.
        /// </summary>
        private object BuildSalesInvoiceLine(
            string ledgerAccountId,
            string description,
            decimal amountExcludingVat,
            decimal? amountVat,
            VatType vatType,
            IntraCommunityType? intraCommunityType = null,
            VatCalculationType? vatCalculation = null,
            bool periodAllocation = false,
            DateTime? periodAllocationBeginDate = null,
            DateTime? periodAllocationEndDate = null)
        {
            // Both checks run before any rounding, so a blank ledger ID or description never
            // yields a partial line.
            if (string.IsNullOrEmpty(ledgerAccountId))
            {
                throw new ArgumentException("LedgerAccountId is required for invoice lines");
            }
            
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentException("Description is required for invoice lines");
            }

            // Round to 2 decimal places
            var roundedAmountExcludingVat = Math.Round(amountExcludingVat, 2);
            var roundedAmountVat = amountVat.HasValue ? Math.Round(amountVat.Value, 2) : (decimal?)null;

            var result = new Dictionary<string, object>
            {
                { "LedgerAccountId", ledgerAccountId },
                { "Description", description },
                { "AmountExcludingVat", roundedAmountExcludingVat },
                { "VatType", AfasHelpers.VatTypeToString(vatType) }
            };
            
            // Only include AmountVat when it's not 0.0 (omit it when it's 0 for reverse charge)
            if (roundedAmountVat.HasValue && roundedAmountVat.Value != 0.0M)
            {
                result["AmountVat"] = roundedAmountVat.Value;
            }
            
            if (intraCommunityType.HasValue)
            {
                result["IntraCommunityType"] = AfasHelpers.IntraCommunityTypeToString(intraCommunityType.Value);
            }
            
            if (vatCalculation.HasValue)
            {
                result["VatCalculation"] = AfasHelpers.VatCalculationTypeToString(vatCalculation.Value);
            }
            
            if (periodAllocation)
            {
                result["PeriodAllocation"] = true;
                // The begin and end dates are checked separately, so one can be written without
                // the other. The payload builders in this class only set the flag when both dates
                // are present.
                if (periodAllocationBeginDate.HasValue)
                {
                    result["PeriodAllocationBeginDate"] = AfasHelpers.FormatIsoDate(periodAllocationBeginDate);
                }
                if (periodAllocationEndDate.HasValue)
                {
                    result["PeriodAllocationEndDate"] = AfasHelpers.FormatIsoDate(periodAllocationEndDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Build sales journal payload - reusable method
        /// </summary>
        private async Task<object> BuildSalesJournalPayload(
            string administrationId,
            string relationId,
            string invoiceNumber,
            DateTime invoiceDate,
            DateTime dueDate,
            decimal amountExcludingVat,
            decimal amountIncludingVat,
            DateTime? periodBeginDate = null,
            DateTime? periodEndDate = null,
            Guid? attachmentId = null)
        {
            // Calculate VAT and determine VatType
            var vat = Math.Round(amountIncludingVat - amountExcludingVat, 2);
            // VAT is derived from the two totals. Excl 100.00 and incl 121.00 give vat 21.00 and
            // VatType.Standard. Equal totals give 0 and VatType.None, and the line then carries no
            // AmountVat key. A negative difference is kept as negative VAT with VatType.Standard.
            VatType vatType = vat != 0.0M ? VatType.Standard : VatType.None;
            
            // Build description with period if provided
            var periodFlag = periodBeginDate.HasValue && periodEndDate.HasValue;
            // With both period dates present, the description becomes the invoice number, an
            // underscore, and the two ISO dates joined by a hyphen, and the line is marked for
            // period allocation. With only one date, neither happens. The same text serves as both
            // header and line description.
            var description = periodFlag 
                ? $"{invoiceNumber}_{AfasHelpers.FormatIsoDate(periodBeginDate)}-{AfasHelpers.FormatIsoDate(periodEndDate)}"
                : invoiceNumber;
            
            // The configured SalesLedgerNumber is resolved to an ID on every call, and the lookup
            // throws if no matching account is found.
            var salesLedgerAccountId = await _lookupService.GetLedgerAccountIdAsync(administrationId, _settings.SalesLedgerNumber);
            // Always exactly one line, holding the whole amount excluding VAT.
            var invoiceLines = new List<object>
            {
                BuildSalesInvoiceLine(
                    salesLedgerAccountId,
                    description,
                    amountExcludingVat,
                    vat,
                    vatType,
                    null,
                    null,
                    periodFlag,
                    periodBeginDate,
                    periodEndDate)
            };

            // Built as a dictionary so that Attachments can be added only when an ID is present.
            var invoicePayload = new Dictionary<string, object>
            {
                { "AdministrationId", administrationId },
                { "RelationId", relationId },
                { "RelationType", "organisation" },
                { "InvoiceDate", AfasHelpers.FormatIsoDate(invoiceDate) },
                { "DueDate", AfasHelpers.FormatIsoDate(dueDate) },
                { "InvoiceNumber", invoiceNumber },
                { "Description", description },
                { "InvoiceLine", invoiceLines }
            };

            // Add attachment reference if provided
            if (attachmentId.HasValue && attachmentId.Value != Guid.Empty)
            {
                // Guid.Empty is treated like no attachment and adds nothing.
                invoicePayload["Attachments"] = new List<object>
                {
                    new { AttachmentId = attachmentId.Value.ToString() }
                };
            }

            return invoicePayload;
        }

        /// <summary>
        /// Build purchase invoice line - reusable method (same logic as purchase invoices)
        /// </summary>
        private object BuildPurchaseInvoiceLine(
            string ledgerAccountId,
            string description,
            decimal amountExcludingVat,
            decimal? amountVat,
            VatType vatType,
            IntraCommunityType? intraCommunityType = null,
            VatCalculationType? vatCalculation = null,
            bool periodAllocation = false,
            DateTime? periodAllocationBeginDate = null,
            DateTime? periodAllocationEndDate = null)
        {
            // Follows the same rules as BuildSalesInvoiceLine. The ledger ID and description are
            // required, amounts are rounded to two places, AmountVat is left out when it rounds to
            // zero, and optional keys appear only when set.
            if (string.IsNullOrEmpty(ledgerAccountId))
            {
                throw new ArgumentException("LedgerAccountId is required for invoice lines");
            }
            
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentException("Description is required for invoice lines");
            }

            // Round to 2 decimal places
            var roundedAmountExcludingVat = Math.Round(amountExcludingVat, 2);
            var roundedAmountVat = amountVat.HasValue ? Math.Round(amountVat.Value, 2) : (decimal?)null;
            
            var result = new Dictionary<string, object>
            {
                { "LedgerAccountId", ledgerAccountId },
                { "Description", description },
                { "AmountExcludingVat", roundedAmountExcludingVat },
                { "VatType", AfasHelpers.VatTypeToString(vatType) }
            };
            
            // Only include AmountVat when it's not 0.0 (omit it when it's 0 for reverse charge)
            if (roundedAmountVat.HasValue && roundedAmountVat.Value != 0.0M)
            {
                result["AmountVat"] = roundedAmountVat.Value;
            }
            
            if (intraCommunityType.HasValue)
            {
                result["IntraCommunityType"] = AfasHelpers.IntraCommunityTypeToString(intraCommunityType.Value);
            }
            
            if (vatCalculation.HasValue)
            {
                result["VatCalculation"] = AfasHelpers.VatCalculationTypeToString(vatCalculation.Value);
            }
            
            if (periodAllocation)
            {
                result["PeriodAllocation"] = true;
                if (periodAllocationBeginDate.HasValue)
                {
                    result["PeriodAllocationBeginDate"] = AfasHelpers.FormatIsoDate(periodAllocationBeginDate);
                }
                if (periodAllocationEndDate.HasValue)
                {
                    result["PeriodAllocationEndDate"] = AfasHelpers.FormatIsoDate(periodAllocationEndDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Build purchase invoice payload - reusable method for purchase invoices
        /// With a period the description is generated from the invoice number and period, otherwise the provided description (or invoice number) is used
        /// </summary>
        private async Task<object> BuildPurchaseJournalPayload(
            string administrationId,
            string relationId,
            string invoiceNumber,
            DateTime invoiceDate,
            DateTime dueDate,
            decimal amountExcludingVat,
            decimal amountIncludingVat,
            string description = null,
            DateTime? periodBeginDate = null,
            DateTime? periodEndDate = null,
            Guid? attachmentId = null)
        {
            // Calculate VAT and determine VatType
            var vat = Math.Round(amountIncludingVat - amountExcludingVat, 2);
            // VAT and VatType follow the sales rule; for example, excl 50.00 and incl 60.50 give
            // vat 10.50 and VatType.Standard.
            VatType vatType = vat != 0.0M ? VatType.Standard : VatType.None;
            
            // Determine line description - generate with period, or use provided description
            var periodFlag = periodBeginDate.HasValue && periodEndDate.HasValue;
            // Unlike the sales builder, a caller-supplied description is used when no full period
            // is given, falling back to the invoice number. With both period dates, the generated
            // invoiceNumber_begin-end text replaces it.
            string lineDescription = periodFlag 
                ? $"{invoiceNumber}_{AfasHelpers.FormatIsoDate(periodBeginDate)}-{AfasHelpers.FormatIsoDate(periodEndDate)}"
                : (description ?? invoiceNumber);
            
            // The configured PurchaseLedgerNumber is looked up on each call, and the lookup throws
            // if it is not found.
            var purchaseLedgerAccountId = await _lookupService.GetLedgerAccountIdAsync(administrationId, _settings.PurchaseLedgerNumber);
            var invoiceLines = new List<object>
            {
                BuildPurchaseInvoiceLine(
                    purchaseLedgerAccountId,
                    lineDescription,
                    amountExcludingVat,
                    vat,
                    vatType,
                    null,
                    null,
                    periodFlag,
                    periodBeginDate,
                    periodEndDate)
            };

            // The key order differs from the sales payload, but the set of keys is the same.
            var invoicePayload = new Dictionary<string, object>
            {
                { "AdministrationId", administrationId },
                { "InvoiceDate", AfasHelpers.FormatIsoDate(invoiceDate) },
                { "DueDate", AfasHelpers.FormatIsoDate(dueDate) },
                { "InvoiceNumber", invoiceNumber },
                { "RelationType", "organisation" },
                { "RelationId", relationId },
                { "Description", lineDescription },
                { "InvoiceLine", invoiceLines }
            };

            // Add attachment reference if provided
            if (attachmentId.HasValue && attachmentId.Value != Guid.Empty)
            {
                // Only a non-empty attachment ID adds the Attachments list.
                invoicePayload["Attachments"] = new List<object>
                {
                    new { AttachmentId = attachmentId.Value.ToString() }
                };
            }

            return invoicePayload;
        }

        /// <summary>
        /// Only Id is read from the sales post reply.
        /// </summary>
        private class SalesJournalEntryApiResponse
        {
            public string Id { get; set; }
        }

        /// <summary>
        /// Only Id is read from the purchase post reply.
        /// </summary>
        private class PurchaseJournalEntryApiResponse
        {
            public string Id { get; set; }
        }
    }
}
