/*
 * Maps the library's Booking and Relation entities to the request models of the web-service layer
 * and back. The two public journal-entry converters build sales or purchase requests from one
 * Booking. Both share the attachment and relation mapping but build their lines differently:
 * purchase lines carry a VAT bucket, and sales lines carry VAT amount and code. When a booking has
 * no invoice or due date, both converters fill in the local current time. The two ConvertRelation
 * overloads translate between Relation and RelationInfo in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService;

public class ConvertService : IConvertService
{
    /// <summary>
    /// Trims the input and replaces a leading VF or V (any case) with IF. VF is checked before V so
    /// that the F is not left behind. For example, " VF123 " becomes "IF123" and "v45" becomes
    /// "IF45".
    /// </summary>
    private string ConvertToPurchaseInvoiceNumber(string invoiceNumber)
    {
        var number = invoiceNumber.Trim();

        // Verwijder bestaande prefix (V, VF)
        if (number.StartsWith("VF", StringComparison.OrdinalIgnoreCase))
        {
            number = number.Substring(2);
        }
        else if (number.StartsWith("V", StringComparison.OrdinalIgnoreCase))
        {
            number = number.Substring(1);
        }

        // Voeg IF prefix toe
        return "IF" + number;
    }

    /// <summary>
    /// Returns the trimmed input unchanged, with its original case, when it already starts with VF.
    /// Otherwise it strips a leading IF or V and prepends VF. For example, "IF88" becomes "VF88",
    /// "V9" becomes "VF9" and "123" becomes "VF123".
    /// </summary>
    private string ConvertToSalesInvoiceNumber(string invoiceNumber)
    {
        var number = invoiceNumber.Trim();

        // Verwijder bestaande prefix (V, IF)
        if (number.StartsWith("VF", StringComparison.OrdinalIgnoreCase))
        {
            return number;
        }
        else if (number.StartsWith("IF", StringComparison.OrdinalIgnoreCase))
        {
            number = number.Substring(2);
        }
        else if (number.StartsWith("V", StringComparison.OrdinalIgnoreCase) &&
            !number.StartsWith("VF", StringComparison.OrdinalIgnoreCase))
        {
            number = number.Substring(1);
        }

        // Voeg VF prefix toe
        return "VF" + number;
    }

    /// <summary>
    /// InvoiceNumber is taken from the booking as given. The supplier, attachment and lines come
    /// from the shared helpers below.
    /// </summary>
    public CreatePurchaseJournalEntryRequest ConvertCreatePurchaseJournalEntryRequest(string administrationId, Booking booking)
    {
        var purchaseInvoiceNumber = ConvertToPurchaseInvoiceNumber(booking.InvoiceNumber);

        return new CreatePurchaseJournalEntryRequest
        {
            AdministrationId = administrationId,
            InvoiceDate = booking.InvoiceDate ?? DateTime.Now,
            DueDate = booking.DueDate ?? DateTime.Now,
            InvoiceNumber = booking.InvoiceNumber,
            Description = booking.Description,
            Supplier = ConvertRelation(administrationId, booking.Relation),
            Attachment = ConvertAttachment(booking),
            InvoiceLine = CreatePurchaseInvoiceLinesRequest(booking),
        };
    }

    /// <summary>
    /// Produces one purchase line per booking rule, in rule order. A missing exclusive price
    /// becomes 0.
    /// </summary>
    private List<PurchaseInvoiceLineRequest> CreatePurchaseInvoiceLinesRequest(Booking booking)
    {
        var lines = new List<PurchaseInvoiceLineRequest>();
        foreach (var item in booking.BookingRules)
        {
            var line = new PurchaseInvoiceLineRequest
            {
                AmountExcludingVat = item.PriceExclusive ?? 0,
                LedgerAccountId = item.Ledger,
                VatType = (item.Btw.Percentage == 0) ? VatType.None : (item.Btw.Percentage < 0.21m) ? VatType.Low : VatType.High
            };

            lines.Add(line);
        }
        return lines;
    }
    /// <summary>
    /// Reference and YourReference both receive the booking's InvoiceIdDatabase.
    /// </summary>
    public CreateSalesJournalEntryRequest ConvertCreateSalesJournalEntryRequest(string administrationId, Booking booking)
    {
        return new CreateSalesJournalEntryRequest
        {
            AdministrationId = administrationId,
            Date = booking.InvoiceDate ?? DateTime.Now,
            DueDate = booking.DueDate ?? DateTime.Now,
            InvoiceNumber = booking.InvoiceNumber,
            Description = booking.Description,
            Reference = booking.InvoiceIdDatabase,
            YourReference = booking.InvoiceIdDatabase,
            Debtor = ConvertRelation(administrationId, booking.Relation),
            Attachment = ConvertAttachment(booking),
            Lines = CreateSalesLinesRequest(booking),
        };
    }
    /// <summary>
    /// Sales lines pass the VAT amount and VAT code straight through; missing prices or VAT amounts
    /// become 0. Ledger and cost centre are set only in their Code fields, and each line gets an
    /// empty description.
    /// </summary>
    private List<JournalLineRequest> CreateSalesLinesRequest(Booking booking)
    {
        var lines = new List<JournalLineRequest>();
        foreach (var item in booking.BookingRules)
        {
            var line = new JournalLineRequest
            {
                Amount = item.PriceExclusive ?? 0,
                VatAmount = item.Btw.Price ?? 0,
                CostCenterCode = item.CostCenterCode,
                LedgerAccountCode = item.Ledger,
                VatTypeCode = item.Btw.Code,
                Description = string.Empty
            };

            lines.Add(line);
        }
        return lines;
    }

    /// <summary>
    /// Returns null when the booking has no attachment bytes. Otherwise the file name is the
    /// booking description plus ".pdf", and the bytes are Base64-encoded.
    /// </summary>
    private AttachmentRequest ConvertAttachment(Booking booking)
    {
        return booking.Attachment == null ? null : new AttachmentRequest
        {
            FileName = booking.Description + ".pdf",
            Base64Content = Convert.ToBase64String(booking.Attachment)
        };
    }

    /// <summary>
    /// Copies the address twice: as a one-element Adresses list (null when there is no address) and
    /// into the flat address fields. ContactPerson takes only FirstName. The bank fields stay null
    /// without a bank account.
    /// </summary>
    public Relation ConvertRelation(RelationInfo rel)
    {
        var relation = new Relation
        {
            Code = rel.ExternalId,
            Name = rel.OrganisationName,
            Kvk = rel.ChamberOfCommerceNumber,
            VatNumber = rel.ValueAddedTaxNumber,
            Email = rel.EmailAddress,
            Mobile = rel.PhoneNumber,
            Adresses = rel.Address != null ? new List<Adress>
          {
              new Adress
              {
                  Street = rel.Address?.Street,
                  HouseNumber = rel.Address?.HouseNumber,
                  ZipCode = rel.Address?.PostalCode,
                  City = rel.Address?.City,
                  Country = rel.Address?.CountryCode,
              }
          } : null,
            Street = rel.Address?.Street,
            HouseNumber = rel.Address?.HouseNumber,
            ZipCode = rel.Address?.PostalCode,
            City = rel.Address?.City,
            Country = rel.Address?.CountryCode,
            ContactPerson = rel.FirstName,
            Iban = rel.BankAccount != null ? rel.BankAccount.Iban : null,
            BankAccount = rel.BankAccount != null ? rel.BankAccount.BankAccountName : null,
            Bic = rel.BankAccount != null ? rel.BankAccount.Bic : null,
        };
        return relation;
    }

    /// <summary>
    /// Only the first entry of Adresses is used. A null Mobile becomes an empty phone number. The
    /// bank account block is created only when the BankAccount name is set, so an Iban without a
    /// name is not carried over.
    /// </summary>
    public RelationInfo ConvertRelation(string administrationId, Relation relation)
    {
        return new RelationInfo
        {
            OrganisationName = relation.Name,
            ExternalId = relation.Code,
            ChamberOfCommerceNumber = relation.Kvk,
            ValueAddedTaxNumber = relation.VatNumber,
            EmailAddress = relation.Email,
            PhoneNumber = relation.Mobile ?? string.Empty,
            Address = relation.Adresses != null && relation.Adresses.Count > 0 ? new AddressInfo()
            {
                Street = relation.Adresses[0].Street,
                HouseNumber = relation.Adresses[0].HouseNumber,
                PostalCode = relation.Adresses[0].ZipCode,
                City = relation.Adresses[0].City,
                CountryCode = relation.Adresses[0].Country,
            } : null,
            BankAccount = relation.BankAccount != null ? new BankAccountInfo()
            {
                Iban = relation.Iban,
                BankAccountName = relation.BankAccount,
                Bic = relation.Bic,
            } : null,
        };
    }
}
