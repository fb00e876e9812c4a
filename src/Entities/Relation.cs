/*
 * Data carrier for a relation: code, name, address, contact, VAT, bank and payment details, all
 * kept as plain strings. Validation can require City, Country, SearchCode and Street when those
 * checks are switched on. The example fills only Code, Name and the address, so SearchCode stays
 * null.
 */
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Relation
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string SearchCode { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string WebsiteUrl { get; set; }
        public string ContactPerson { get; set; }
        public string VatNumber { get; set; }
        public string Kvk { get; set; }
        public string Iban { get; set; }
        public string Bic { get; set; }
        public string BankAccount { get; set; }
        public string PaymentTerm { get; set; }
        public string CurrencyCode { get; set; }
        public string BTWCode { get; set; }
        public string Language { get; set; }
        public string ClosingAccount { get; set; }
        public string Classification { get; set; }
        /// <summary>
        /// Adresses starts as an empty list, not null, so code can add to it or loop over it
        /// without a null check unless a caller replaces it with null.
        /// </summary>
        public List<Adress> Adresses { get; set; } = new List<Adress>();
    }
}
