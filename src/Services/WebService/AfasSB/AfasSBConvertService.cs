/*
 * Converts Booking and Relation entities into AfasSB request models: purchase and sales journal
 * entries, organisation records and person records. Each public Convert method fills the header
 * fields itself and hands the repeated parts to private helpers. Booking rules go to the
 * invoice-line builders, and the first address goes through the house-number parsers. Phone,
 * email, VAT, chamber-of-commerce and payment fields go through the sanitizers, which turn
 * unusable input into null or a default. The instance keeps no state; the only thing shared
 * between calls is the debug text file that LogDebug appends to at each stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Stateless apart from the static log path, so one instance can be reused for any number of
    /// conversions.
    /// </summary>
    public class AfasSBConvertService : IAfasSBConvertService
    {
        /// <summary>
        /// Resolved once per process, under an App_Data folder below the application base
        /// directory; LogDebug creates that folder on first write if it does not exist.
        /// </summary>
        private static readonly string LogFilePath = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "App_Data",
            "AfasSB_ConvertService_Debug.txt");

        /// <summary>
        /// Convert Booking entity to AfasSB purchase journal entry request
        /// </summary>
        public AfasSBPurchaseJournalEntryRequest ConvertToPurchaseJournalEntry(string administrationGuid, Booking booking)
        {
            LogDebug("=== ConvertToPurchaseJournalEntry START ===");
            // Country used to decide the VAT handling of every purchase line: the relation's own
            // country, else the country of its first address, else "NL". A null Relation or an
            // empty address list falls through to "NL" here.
            string relationCountry = booking.Relation?.Country ?? booking.Relation?.Adresses?.FirstOrDefault()?.Country ?? "NL";

            // Missing dates fall back to the moment of conversion: InvoiceDate becomes today, and
            // DueDate becomes today plus 30 days. Converted on 2024-03-01, both missing gives
            // "2024-03-01" and "2024-03-31". A null InvoiceNumber becomes an empty string.
            var request = new AfasSBPurchaseJournalEntryRequest
            {
                AdministrationId = administrationGuid,
                InvoiceNumber = booking.InvoiceNumber ?? string.Empty,
                Reference = booking.InvoiceIdDatabase,
                RelationType = DetermineRelationType(booking.Relation),
                InvoiceDate = FormatDate(booking.InvoiceDate ?? DateTime.Now),
                DueDate = FormatDate(booking.DueDate ?? DateTime.Now.AddDays(30)),
                PaymentMethod = ConvertPaymentMethod(booking.PaymentCondition),
                InvoiceLine = ConvertToPurchaseInvoiceLines(booking.BookingRules, booking.Description, relationCountry)
            };

            // Dumps the per-line amounts and VAT calculation so the debug file shows exactly what
            // was sent for each rule.
            LogDebug($"request created: {request}" + "Vatdata: " + string.Join(", ", request.InvoiceLine.Select(line =>
  $"AmountExcludingVat: {line.AmountExcludingVat}, AmountVat: {line.AmountVat}, Quantity1: {line.Quantity1}, VatCalculation: {line.VatCalculation}")));
            LogDebug("=== ConvertToPurchaseJournalEntry END ===");
            return request;
        }

        /// <summary>
        /// Convert Booking entity to AfasSB sales journal entry request
        /// </summary>
        public AfasSBSalesJournalEntryRequest ConvertToSalesJournalEntry(string administrationGuid, Booking booking)
        {
            // Unlike the purchase entry, the sales entry sets no DueDate and carries a header
            // Description (cut to 255 characters) and a PaymentReference.
            LogDebug("=== ConvertToSalesJournalEntry START ===");

            var request = new AfasSBSalesJournalEntryRequest
            {
                AdministrationId = administrationGuid,
                InvoiceNumber = booking.InvoiceNumber ?? string.Empty,
                InvoiceDate = FormatDate(booking.InvoiceDate ?? DateTime.Now),
                Reference = booking.InvoiceIdDatabase,
                Description = TruncateDescription(booking.Description),
                RelationType = DetermineRelationType(booking.Relation),
                PaymentMethod = ConvertPaymentMethod(booking.PaymentCondition),
                PaymentReference = booking.PaymentReference,
                InvoiceLine = ConvertToSalesInvoiceLines(booking.BookingRules, booking.Description)
            };

            LogDebug($"request created: {request}" + "Vatdata: " + string.Join(", ", request.InvoiceLine.Select(line =>
  $"AmountExcludingVat: {line.AmountExcludingVat}, AmountVat: {line.AmountVat}, Quantity1: {line.Quantity1}")));
            LogDebug("=== ConvertToSalesJournalEntry END ===");
            return request;
        }

        /// <summary>
        /// Convert booking rules to AfasSB purchase invoice lines
        /// </summary>
        private List<AfasSBPurchaseInvoiceLine> ConvertToPurchaseInvoiceLines(List<BookingRule> bookingRules, string defaultDescription, string relationCountry)
        {
            // Builds one purchase line per booking rule, in the same order; an empty rule list
            // gives an empty list.
            LogDebug("=== ConvertToPurchaseInvoiceLines START ===");
            LogDebug($"Relation country: {relationCountry}");

            var invoiceLines = new List<AfasSBPurchaseInvoiceLine>();

            // bookingRules is enumerated without a null check, so the caller must pass a list.
            foreach (var rule in bookingRules)
            {
                // Only an explicit true counts as exempt; a missing Btw or a null IsExempt counts
                // as not exempt.
                bool isVatExempt = rule.Btw?.IsExempt == true;
                // For Dutch relations the rule's own fraction is used; for any other country a
                // fixed 0.21 is used, which ConvertVatType scales to 21 and maps to "high".
                var vatPercentage = relationCountry == "NL" ? rule.Btw?.Percentage : 0.21m;
                string vatType = ConvertVatType(vatPercentage);
                // VAT amount comes straight from the rule's Btw price, 0 when there is no Btw or
                // no price.
                decimal amountVat = rule.Btw?.Price ?? 0m;
                // Dutch relations get a null VatCalculation. Foreign relations get "exempt" when
                // the rule is marked exempt and "reversecharged" otherwise.
                string vatCalculation = relationCountry != "NL" ?
                    ConvertVatCalculation(vatType, isVatExempt) : null;  // Only relations from outside the Netherlands get a VAT calculation (exempt or reverse charged)

                // Quantity1 defaults to 1 and the amount excluding VAT to 0. Quantity2 carries the
                // weight only when it differs from the amount: Amount 3 with Weight 3 gives 0, and
                // Amount 3 with Weight 12.5 gives 12.5. A weight with a null Amount also counts as
                // different.
                var invoiceLine = new AfasSBPurchaseInvoiceLine
                {
                    Description = string.Empty,
                    Quantity1 = rule.Amount ?? 1,
                    Unit1 = "stuks",
                    Unit2 = "kg",
                    AmountExcludingVat = rule.PriceExclusive ?? 0,
                    AmountVat = amountVat,
                    VatType = vatType,
                    VatCalculation = vatCalculation,
                    LedgerAccountId = rule.Ledger
                };

                // Only set Quantity2 if weight is different from amount
                if (rule.Weight.HasValue && rule.Weight.Value != rule.Amount)
                    invoiceLine.Quantity2 = rule.Weight.Value;
                else
                    invoiceLine.Quantity2 = 0;

                // Override with specific BTW price if available
                if (rule.Btw?.Price.HasValue == true && rule.Btw.Price.Value != 0)
                    invoiceLine.AmountVat = rule.Btw.Price.Value;

                invoiceLines.Add(invoiceLine);
            }

            // Summary of all lines plus the distinct VAT types and calculations, so mixed VAT
            // treatment within one entry is visible in the log.
            LogDebug($"Created purchase invoice lines: " + string.Join(", ", invoiceLines.Select(l => $"Ledger: {l.LedgerAccountId}, Quantity1: {l.Quantity1}, AmountExclVat: {l.AmountExcludingVat}, Vat: {l.AmountVat}")));
            LogDebug($"Vat types used: " + string.Join(", ", invoiceLines.Select(l => l.VatType).Distinct()));
            LogDebug($"VatCalculation values: " + string.Join(", ", invoiceLines.Select(l => l.VatCalculation).Distinct()));
            LogDebug("=== ConvertToPurchaseInvoiceLines END ===");
            return invoiceLines;
        }

        /// <summary>
        /// Convert booking rules to AfasSB sales invoice lines
        /// </summary>
        private List<AfasSBSalesInvoiceLine> ConvertToSalesInvoiceLines(List<BookingRule> bookingRules, string defaultDescription)
        {
            // Same per-rule mapping as the purchase lines, but with no country rule: the VAT type
            // always follows the rule's own percentage, and no VatCalculation is set.
            LogDebug("=== ConvertToSalesInvoiceLines START ===");
            var invoiceLines = new List<AfasSBSalesInvoiceLine>();

            foreach (var rule in bookingRules)
            {
                var invoiceLine = new AfasSBSalesInvoiceLine
                {
                    Description = string.Empty,
                    Quantity1 = rule.Amount ?? 1,
                    Unit1 = "stuks",
                    Unit2 = "kg",
                    AmountExcludingVat = rule.PriceExclusive ?? 0,
                    AmountVat = rule.Btw?.Price ?? 0,
                    VatType = ConvertVatType(rule.Btw?.Percentage),
                    LedgerAccountId = rule.Ledger
                };

                // Only set Quantity2 if weight is different from amount
                if (rule.Weight.HasValue && rule.Weight.Value != rule.Amount)
                    invoiceLine.Quantity2 = rule.Weight.Value;
                else
                    invoiceLine.Quantity2 = 0;

                // Override with specific BTW price if available
                if (rule.Btw?.Price.HasValue == true && rule.Btw.Price.Value != 0)
                    invoiceLine.AmountVat = rule.Btw.Price.Value;

                invoiceLines.Add(invoiceLine);
            }

              LogDebug($"Created sales invoice lines: " + string.Join(", ", invoiceLines.Select(l => $"Ledger: {l.LedgerAccountId}, Quantity1: {l.Quantity1}, AmountExclVat: {l.AmountExcludingVat}, Vat: {l.AmountVat}")));
            LogDebug($"Vat types used: " + string.Join(", ", invoiceLines.Select(l => l.VatType).Distinct()));
            LogDebug("=== ConvertToSalesInvoiceLines END ===");
            return invoiceLines;
        }

        /// <summary>
        /// Splits a one-field address into street, numeric house number and letter addition. It
        /// returns an empty street and a null number for blank input, and the whole trimmed input
        /// as street when no trailing number is found.
        /// </summary>
        private (string street, int? houseNumber, string houseNumberAddition) SplitStreetAndHouseNumber(string combinedAddress)
        {
            if (string.IsNullOrWhiteSpace(combinedAddress))
                return (string.Empty, null, string.Empty);

            string cleanedInput = combinedAddress.Trim();

            // Regex: alles tot het laatste nummer is straat; het nummer + rest is housenumber
            var match = Regex.Match(cleanedInput, @"^(.+?)\s+(\d+[\s\-]?[a-zA-Z]*)$");

            if (match.Success)
            {
                string street = match.Groups[1].Value.Trim();
                int? houseNumber = null;
                string houseNumberAddition = string.Empty;

                // Second pass over the matched tail to separate the digits from the letters, e.g.
                // "12 b" becomes 12 and "b".
                var houseNumberPart = match.Groups[2].Value;
                // This part extracts numeric house number and any following letters (addition)
                var nummerMatch = Regex.Match(houseNumberPart, @"^(\d+)[\s\-]?([a-zA-Z]*)$");
                if (nummerMatch.Success)
                {
                    // A digit run too long for int fails TryParse, which leaves the number null
                    // while the street and addition are still returned.
                    if (int.TryParse(nummerMatch.Groups[1].Value.Trim(), out int nr))
                        houseNumber = nr;

                    houseNumberAddition = nummerMatch.Groups[2].Value.Trim();
                }

                return (street, houseNumber, houseNumberAddition);
            }
            else
            {
                // Fallback: geen huisnummer gevonden
                return (cleanedInput, null, string.Empty);
            }
        }

        /// <summary>
        /// Convert Relation entity to AfasSB organisation request
        /// </summary>
        public AfasSBOrganisationRequest ConvertToOrganisationRequest(Relation relation)
        {
            // Name fills both Name and Tradename. The phone number prefers Mobile over Telephone,
            // and any field that fails sanitizing is sent as null.
            var request = new AfasSBOrganisationRequest
            {
                Name = relation.Name ?? string.Empty,
                ExternalId = relation.Code,
                CocNumber = this.SanitizeCocNumber(relation.Kvk),
                VatNumber = this.SanitizeVatNumber(relation.VatNumber),
                Tradename = relation.Name ?? string.Empty,
                EmailAddress = this.SanitizeEmail(relation.Email),
                PhoneNumber = this.SanitizePhoneNumber(relation.Mobile ?? relation.Telephone),
                Website = this.SanitizeOptionalString(relation.WebsiteUrl)
            };

            // Add address if available
            if (relation.Adresses != null && relation.Adresses.Any())
            {
                // Only the first address is sent, and it is marked as the preferred supplier,
                // shipping and billing address at once.
                var address = relation.Adresses[0];
                string street = string.Empty;
                int houseNumber = 0;
                string houseNumberAddition = string.Empty;

                // A filled HouseNumber field is trusted as the number source and Street is used as
                // is. Without it, the number is split off the end of Street.
                if (!string.IsNullOrEmpty(address.HouseNumber))
                {
                    // Housenumber veld gebruiken
                    street = address.Street ?? string.Empty;
                    // ParseHouseNumber returns a boxed int for pure digits or the original string
                    // otherwise, hence the two type patterns below.
                    var parsedHouseNumber = this.ParseHouseNumber(address.HouseNumber);
                    if (parsedHouseNumber is int numVal)
                    {
                        houseNumber = numVal;
                        houseNumberAddition = string.Empty;
                    }
                    else if (parsedHouseNumber is string strVal)
                    {
                        // Takes up to nine leading digits, which always fits an int for int.Parse,
                        // plus an optional space or dash; the rest becomes the addition. "12a"
                        // gives 12 and "a", and "12-bis" gives 12 and "bis".
                        var numberMatch = Regex.Match(strVal, @"^(\d{1,9})[\s\-]?(.*)$");
                        // With no leading digits, e.g. "a12", the number is 0 and the whole text
                        // is kept as the addition.
                        houseNumber = numberMatch.Success ? int.Parse(numberMatch.Groups[1].Value) : 0;
                        houseNumberAddition = numberMatch.Success ? numberMatch.Groups[2].Value : strVal;
                    }
                }
                else
                {
                    // Nettoyen + splitsen Street + HouseNumber
                    var splitResult = this.SplitStreetAndHouseNumber(address.Street);
                    street = splitResult.street;
                    // A missing number from the split becomes 0, the value used throughout for "no
                    // house number".
                    houseNumber = splitResult.houseNumber ?? 0;
                    houseNumberAddition = splitResult.houseNumberAddition ?? string.Empty;
                }

                // Spaces are removed from the postal code, so "1234 AB" becomes "1234AB", and a
                // missing country defaults to "NL".
                request.Addresses.Add(new AfasSBAddress
                {
                    StreetName = street,
                    HouseNumber = houseNumber,
                    HouseNumberAddition = houseNumberAddition,
                    Explanation = string.Empty,
                    PostalZone = address.ZipCode?.Replace(" ", "") ?? string.Empty,
                    CityName = address.City ?? string.Empty,
                    State = address.State ?? string.Empty,
                    CountryCode = address.Country ?? "NL",
                    PreferredSupplierAddress = true,
                    PreferredShippingAddress = true,
                    PreferredBillingAddress = true
                });
            }
            // Add bank account if available
            if (!string.IsNullOrEmpty(relation.Iban))
            {
                // The bank account country is always "NL", whatever the address country. The
                // holder name prefers the BankAccount field and falls back to the relation name.
                request.BankAccounts.Add(new AfasSBBankAccount
                {
                    AccountNumber = relation.Iban,
                    Bic = relation.Bic ?? string.Empty,
                    BankId = string.Empty,
                    CountryCode = "NL",
                    AccountHolderName = relation.BankAccount ?? relation.Name ?? string.Empty,
                    PreferredOutgoingPayments = true,
                    PreferredIncommingPayments = true
                });
            }

            return request;
        }

        /// <summary>
        /// Convert Relation entity to AfasSB person request
        /// </summary>
        public AfasSBPersonRequest ConvertToPersonRequest(Relation relation)
        {
            // The person's name is derived from the single Name field by splitting on spaces; see
            // SplitPersonName for how the parts are assigned.
            var (firstName, prefix, lastName) = this.SplitPersonName(relation.Name);

            var request = new AfasSBPersonRequest
            {
                FirstName = firstName,
                LastName = lastName,
                Prefix = prefix,
                EmailAddress = this.SanitizeEmail(relation.Email)
                ,
                PhoneNumber = this.SanitizePhoneNumber(relation.Mobile ?? relation.Telephone)
                ,
                ExternalId = relation.Code ?? string.Empty
            };

            // Add address if available
            if (relation.Adresses != null && relation.Adresses.Any())
            {
                // Same first-address and house-number handling as ConvertToOrganisationRequest,
                // including 0 for an unknown number.
                var address = relation.Adresses[0];
                string street = string.Empty;
                int houseNumber = 0;
                string houseNumberAddition = string.Empty;

                if (!string.IsNullOrEmpty(address.HouseNumber))
                {
                    // Housenumber veld gebruiken
                    street = address.Street ?? string.Empty;
                    var parsedHouseNumber = this.ParseHouseNumber(address.HouseNumber);
                    if (parsedHouseNumber is int numVal)
                    {
                        houseNumber = numVal;
                        houseNumberAddition = string.Empty;
                    }
                    else if (parsedHouseNumber is string strVal)
                    {
                        var numberMatch = Regex.Match(strVal, @"^(\d{1,9})[\s\-]?(.*)$");
                        houseNumber = numberMatch.Success ? int.Parse(numberMatch.Groups[1].Value) : 0;
                        houseNumberAddition = numberMatch.Success ? numberMatch.Groups[2].Value : strVal;
                    }
                }
                else
                {
                    // Nettoyen + splitsen Street + HouseNumber
                    var splitResult = this.SplitStreetAndHouseNumber(address.Street);
                    street = splitResult.street;
                    houseNumber = splitResult.houseNumber ?? 0;
                    houseNumberAddition = splitResult.houseNumberAddition ?? string.Empty;
                }

                request.Addresses.Add(new AfasSBAddress
                {
                    StreetName = street,
                    HouseNumber = houseNumber,
                    HouseNumberAddition = houseNumberAddition,
                    Explanation = string.Empty,
                    PostalZone = address.ZipCode?.Replace(" ", "") ?? string.Empty,
                    CityName = address.City ?? string.Empty,
                    State = address.State ?? string.Empty,
                    CountryCode = address.Country ?? "NL",
                    PreferredSupplierAddress = true,
                    PreferredShippingAddress = true,
                    PreferredBillingAddress = true
                });
            }
            // Add bank account if available
            if (!string.IsNullOrEmpty(relation.Iban))
            {
                // Unlike the organisation variant, this bank account sets no AccountHolderName.
                request.BankAccounts.Add(new AfasSBBankAccount
                {
                    AccountNumber = relation.Iban,
                    Bic = relation.Bic ?? string.Empty,
                    BankId = string.Empty,
                    CountryCode = "NL",
                    PreferredOutgoingPayments = true,
                    PreferredIncommingPayments = true
                });
            }

            return request;
        }

        #region Helper Methods

        /// <summary>
        /// Format date for AfasSB API
        /// </summary>
        private string FormatDate(DateTime date)
        {
            // ISO-style date without time, e.g. 5 March 2024 becomes "2024-03-05".
            return date.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// Truncate description to AfasSB limits
        /// </summary>
        private string TruncateDescription(string description)
        {
            // Null and empty both become an empty string, never null.
            if (string.IsNullOrEmpty(description))
                return string.Empty;

            // AfasSB has max 255 characters for journal entry description
            return description.Length > 255 ? description.Substring(0, 255) : description;
        }

        private string SanitizeOptionalString(string value)
        {
            // Whitespace-only input becomes null, so optional fields are omitted rather than sent
            // blank.
            return string.IsNullOrWhiteSpace(value)
                ? null
                : value.Trim();
        }

        private string SanitizePhoneNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            var trimmed = value.Trim();
            // The leading plus is remembered before cleaning, because the character filter below
            // strips every "+".
            var hasPlus = trimmed.StartsWith("+");
            // Keeps only digits, whitespace and dashes. "+31 (0)6-1234 5678" becomes "31 06-1234
            // 5678", and then "+31 06-1234 5678" once the plus is restored.
            var pattern = new Regex(@"[^\d\s\-]");
            var cleaned = pattern.Replace(trimmed, string.Empty);
            cleaned = cleaned.Replace("+", string.Empty);

            if (hasPlus)
            {
                cleaned = "+" + cleaned;
            }

            cleaned = cleaned.Trim();

            // Input with no digits, spaces or dashes left, e.g. "n/a" or a lone "+", yields null.
            return string.IsNullOrWhiteSpace(cleaned) || cleaned == "+" ? null : cleaned;
        }

        private string SanitizeEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return null;

            email = email.Trim();

            // Basic email validation
            return email.Contains("@") && email.Contains(".") ? email : null;
        }
        /// <summary>
        /// Sanitize VAT number: remove spaces, dashes, dots and validate format
        /// </summary>
        private string SanitizeVatNumber(string vatNumber)
        {
            if (string.IsNullOrWhiteSpace(vatNumber))
                return null;

            // Remove spaces, dashes and dots, convert to uppercase
            var cleaned = vatNumber.Trim().ToUpper()
                .Replace(" ", "")
                .Replace("-", "")
                .Replace(".", "");

            // Basic validation: should be alphanumeric
            return !string.IsNullOrEmpty(cleaned) && System.Text.RegularExpressions.Regex.IsMatch(cleaned, @"^[A-Z0-9]+$") ? cleaned : null;
        }

        /// <summary>
        /// Sanitize COC number (Nederlandse KvK): remove non-numeric characters
        /// </summary>
        private string SanitizeCocNumber(string kvkNumber)
        {
            // Keeps digits only, so "KvK 1234 5678" becomes "12345678"; input without digits gives
            // null.
            if (string.IsNullOrWhiteSpace(kvkNumber))
                return null;

            // Remove all non-numeric characters
            var cleaned = new string(kvkNumber.Where(char.IsDigit).ToArray());

            return !string.IsNullOrEmpty(cleaned) ? cleaned : null;
        }

        /// <summary>
        /// Determine relation type based on available data
        /// </summary>
        private string DetermineRelationType(Relation relation)
        {
            // relation is read without a null check. A KvK or VAT number always means
            // organisation.
            if (!string.IsNullOrEmpty(relation.Kvk) || !string.IsNullOrEmpty(relation.VatNumber))
                return "organisation";

            // "person" only when there is a contact person and no name; every other case,
            // including an empty relation, is treated as an organisation.
            if (!string.IsNullOrEmpty(relation.ContactPerson) && string.IsNullOrEmpty(relation.Name))
                return "person";

            return "organisation"; // Default
        }

        /// <summary>
        /// Convert VAT percentage to AfasSB VAT type
        /// </summary>
        private string ConvertVatType(decimal? vatPercentage)
        {
            // Expects a fraction (0.21 for 21%), because the value is multiplied by 100 before
            // comparison.
            string vatType = "none";
            LogDebug("=== ConvertVatType START ===");
            LogDebug($"Input VAT percentage: {vatPercentage}");
            // Handle null or zero
            if (!vatPercentage.HasValue || vatPercentage.Value == 0)
            {
                LogDebug("VAT percentage is null or zero, returning 'zero'");
                vatType = "zero";
            }

            // Convert decimal percentage to whole number percentage
            var percentage = vatPercentage.GetValueOrDefault() * 100;
            LogDebug($"Converted to percentage: {percentage}");
                if (percentage >= 20)
                {
                    LogDebug("VAT percentage is 20 or higher, returning 'high'");
                vatType = "high";
                }
                else if (percentage >= 6 && percentage <= 10)
                {
                    LogDebug("VAT percentage is between 6 and 10, returning 'low'");
                vatType = "low";
            }
            LogDebug("=== ConvertVatType END ===");
            return vatType;

        }

        /// <summary>
        /// Determine AfasSB VAT calculation: exempt or reverse charged
        /// </summary>
        private string ConvertVatCalculation(string vatType, bool isExempt)
        {
            // The vatType argument does not affect the result; only the exempt flag decides
            // between "exempt" and "reversecharged".
            string retVal = "none";
            if (isExempt)
            {
                retVal = "exempt";
            }
            else
            {
                retVal = "reversecharged";
            }
            return retVal;
        }

        /// <summary>
        /// Convert payment condition to AfasSB payment method
        /// </summary>
        private string ConvertPaymentMethod(string paymentCondition)
        {
            if (string.IsNullOrEmpty(paymentCondition))
                return "banktransfer";

            // Matching is case-insensitive substring search, and the first rule that matches wins.
            // For example, "iDEAL of contant" gives "ideal", because the ideal check runs before
            // the cash check.
            var condition = paymentCondition.ToLower();

            if (condition.Contains("ideal"))
                return "ideal";
            // "credit" alone is enough, so any condition mentioning credit maps to "creditcard".
            if (condition.Contains("creditcard") || condition.Contains("credit"))
                return "creditcard";
            if (condition.Contains("directdebit") || condition.Contains("incasso"))
                return "directdebit";
            if (condition.Contains("cash") || condition.Contains("contant"))
                return "cash";
            if (condition.Contains("debet"))
                return "debetcard";

            // Null, empty and unrecognised conditions all become "banktransfer".
            return "banktransfer"; // Default
        }

        /// <summary>
        /// Parse house number - handle numbers with letters/suffixes
        /// </summary>
        private object ParseHouseNumber(string houseNumber)
        {
            // Returns object so callers can tell a pure integer from text with a suffix, e.g. "12"
            // gives int 12 and "12a" gives the string "12a".
            if (string.IsNullOrEmpty(houseNumber))
                return null;

            // Try to parse as integer first
            if (int.TryParse(houseNumber, out int numericValue))
                return numericValue;

            // If it contains letters or suffixes, return as string
            return houseNumber;
        }

        /// <summary>
        /// Split full name into first name, prefix, and last name
        /// </summary>
        private (string firstName, string prefix, string lastName) SplitPersonName(string fullName)
        {
            // An empty name still yields a person, with "Unknown" as the last name.
            if (string.IsNullOrEmpty(fullName))
                return (string.Empty, string.Empty, "Unknown");

            // Splits on spaces and drops empty entries, so repeated spaces do not create empty
            // parts.
            var parts = fullName.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // A single word is treated as the last name, and two words as first and last name.
            if (parts.Length == 1)
                return (string.Empty, string.Empty, parts[0]);

            if (parts.Length == 2)
                return (parts[0], string.Empty, parts[1]);

            // For 3+ parts: first name, possible prefixes, last name
            var firstName = parts[0];
            var lastName = parts[parts.Length - 1];
            // Everything between the first and last word becomes the prefix, e.g. "Jan van der
            // Berg" gives "Jan", "van der" and "Berg".
            var prefixes = string.Join(" ", parts.Skip(1).Take(parts.Length - 2));

            return (firstName, prefixes, lastName);
        }

        /// <summary>
        /// Basic logging
        /// </summary>
        private static void LogDebug(string message, Exception ex = null)
        {
            // Logging must never break a conversion, so every failure is caught here.
            try
            {
                // Millisecond timestamps let calls that follow each other quickly be told apart in
                // the file.
                string logMessage = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";

                // The optional exception adds its type, message and stack trace, plus one level of
                // inner exception.
                if (ex != null)
                {
                    logMessage += $"    Exception Type: {ex.GetType().FullName}{Environment.NewLine}";
                    logMessage += $"    Exception Message: {ex.Message}{Environment.NewLine}";
                    logMessage += $"    Stack Trace: {ex.StackTrace}{Environment.NewLine}";

                    if (ex.InnerException != null)
                    {
                        logMessage += $"    Inner Exception: {ex.InnerException.Message}{Environment.NewLine}";
                        logMessage += $"    Inner Stack Trace: {ex.InnerException.StackTrace}{Environment.NewLine}";
                    }
                }

                // Creates the App_Data folder when it is missing so the first write can succeed.
                var directory = Path.GetDirectoryName(LogFilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Opens, appends and closes the file on each call; the file keeps growing across
                // runs.
                File.AppendAllText(LogFilePath, logMessage);
            }
            catch (Exception logEx)
            {
                try
                {
                    // When the main file cannot be written, the message goes to a file in the
                    // user's temp folder, together with the reason the first write failed; a
                    // failure there is silently dropped.
                    var fallbackPath = Path.Combine(Path.GetTempPath(), "AfasSB_WebService_Debug.txt");
                    var fallbackMessage = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] LOGGING ERROR (using fallback): {logEx.Message}{Environment.NewLine}" +
                                         $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}";
                    File.AppendAllText(fallbackPath, fallbackMessage);
                }
                catch
                {
                    // Ignore logging errors completely
                }
            }
        }
        #endregion
    }
}
