using System;
using System.Globalization;
using System.Text.RegularExpressions;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Helpers
{
    public static class AfasHelpers
    {
        /// <summary>
        /// Parse Euro string in Dutch notation to decimal.
        /// Handles formats: "€ 1.234,56", "1234,56"
        /// </summary>
        public static decimal ParseEuroAmount(string euroString)
        {
            if (string.IsNullOrWhiteSpace(euroString))
                return 0.00m;

            // Remove Euro symbol and whitespace
            string cleaned = euroString
                .Replace("€", "")
                .Replace(" ", "")
                .Trim();

            // Remove thousand separators (dots in Dutch notation)
            // Preserve decimal separator (comma in Dutch notation)
            cleaned = cleaned.Replace(".", "");
            // Every dot is dropped as a thousands separator before the comma becomes the decimal
            // point, so "€ 1.234,56" parses as 1234.56. Input must therefore use a comma for
            // decimals, or its dots are lost.
            cleaned = cleaned.Replace(",", ".");

            // Remove any remaining non-numeric characters except decimal point and minus
            cleaned = Regex.Replace(cleaned, @"[^0-9.\-]", "");

            // Text with no digits, such as "€", also yields 0.
            if (string.IsNullOrWhiteSpace(cleaned))
                return 0.00m;

            // Malformed input such as "1,2,3" (becoming "1.2.3") or a value beyond decimal range
            // fails here and returns 0, the same as empty input.
            if (decimal.TryParse(cleaned, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, 
                CultureInfo.InvariantCulture, out decimal result))
            {
                return result;
            }

            return 0.00m;
        }

        /// <summary>
        /// Parse Dutch date format (dd-MM-yyyy) to DateTime
        /// </summary>
        public static DateTime? ParseDutchDate(string dateString)
        {
            if (string.IsNullOrWhiteSpace(dateString))
                return null;

            // Try Dutch format: dd-MM-yyyy
            if (DateTime.TryParseExact(dateString, "dd-MM-yyyy", CultureInfo.InvariantCulture, 
                DateTimeStyles.None, out DateTime result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Format DateTime to ISO format (yyyy-MM-dd)
        /// </summary>
        public static string FormatIsoDate(DateTime? date)
        {
            if (!date.HasValue)
                return null;

            return date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Round decimal to 2 decimals (banker's rounding)
        /// </summary>
        public static decimal RoundToTwoDecimals(decimal amount)
        {
            // Midpoints go to the even digit: 2.345 gives 2.34, and 2.355 gives 2.36.
            return Math.Round(amount, 2, MidpointRounding.ToEven);
        }

        /// <summary>
        /// Validate VAT type is valid (High, Low, Zero)
        /// </summary>
        public static bool ValidateVatType(string vatType)
        {
            if (string.IsNullOrWhiteSpace(vatType))
                return false;

            // The match ignores case and surrounding spaces, so " HIGH " is accepted.
            string normalized = vatType.Trim().ToLowerInvariant();
            return normalized == "high" || normalized == "low" || normalized == "zero";
        }

        /// <summary>
        /// Convert VatType enum to string
        /// </summary>
        public static string VatTypeToString(VatType vatType)
        {
            // The output follows the enum member names, so renaming a member changes the string
            // produced.
            return vatType.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Convert IntraCommunityType enum to string
        /// </summary>
        public static string IntraCommunityTypeToString(IntraCommunityType type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Convert VatCalculationType enum to string
        /// </summary>
        public static string VatCalculationTypeToString(VatCalculationType type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Calculate VAT amount from price incl and excl VAT, rounded to 2 decimals
        /// </summary>
        public static decimal CalculateVat(decimal inclAmount, decimal exclAmount)
        {
            decimal vatAmount = inclAmount - exclAmount;
            // The check runs on the unrounded difference, so even -0.001 throws although it would
            // round to zero.
            if (vatAmount < 0)
            {
                throw new ArgumentException($"VAT calculation resulted in negative value: {vatAmount}. " +
                    $"InclAmount: {inclAmount}, ExclAmount: {exclAmount}");
            }
            return RoundToTwoDecimals(vatAmount);
        }
    }
}
