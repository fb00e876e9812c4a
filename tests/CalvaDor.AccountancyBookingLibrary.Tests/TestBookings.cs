/*
 * Builds the shared booking and relation fixtures that both service test classes change further.
 * Each call creates new objects, so a test can edit its copy without affecting others. The amounts
 * agree: rule nets 100.00 + 50.50 plus 21.00 VAT give InvoicePrice 171.50, and InvoiceBTW equals
 * the sum of the rule VAT prices.
 */
using System;
using System.Collections.Generic;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    internal static class TestBookings
    {
        /// <summary>
        /// relationCode defaults to DEB001, the debtor code the Twinfield tests register
        /// beforehand.
        /// </summary>
        public static Booking Create(string invoiceNumber, string relationCode = "DEB001")
        {
            return new Booking
            {
                Relation = CreateRelation(relationCode, "Wijnhandel De Kurk"),
                BookNumber = invoiceNumber,
                InvoiceNumber = invoiceNumber,
                InvoiceDate = new DateTime(2026, 3, 14),
                TransactionDate = new DateTime(2026, 3, 15),
                DueDate = new DateTime(2026, 4, 13),
                Description = "Levering wijn " + invoiceNumber,
                CustomerCard = "1300",
                JournalCode = "70",
                Amount = 2,
                InvoicePrice = 171.50m,
                InvoiceBTW = 21.00m,
                BookingRules = new List<BookingRule>
                {
                    new BookingRule
                    {
                        // 8000 and 8100 match the ledger numbers the SnelStart tests register; the
                        // first rule carries 21% VAT and the second 0%.
                        Ledger = "8000",
                        PriceExclusive = 100.00m,
                        Amount = 1,
                        Btw = new Btw { Card = "1500", Code = "2", Price = 21.00m, Percentage = 21 }
                    },
                    new BookingRule
                    {
                        Ledger = "8100",
                        PriceExclusive = 50.50m,
                        Amount = 1,
                        Btw = new Btw { Card = "1510", Code = "0", Price = 0m, Percentage = 0 }
                    }
                }
            };
        }

        /// <summary>
        /// SearchCode repeats the code, and Country NL matches the only country the SnelStart
        /// administration knows.
        /// </summary>
        public static Relation CreateRelation(string code, string name)
        {
            return new Relation
            {
                Code = code,
                Name = name,
                SearchCode = code,
                Street = "Dorpsstraat",
                HouseNumber = "12",
                ZipCode = "1234 AB",
                City = "Utrecht",
                Country = "NL",
                Telephone = "030-1234567",
                Email = "info@example.nl",
                Iban = "NL91ABNA0417164300",
                Bic = "ABNANL2A"
            };
        }
    }
}
