/*
 * Holds a postal address as six separate strings: street, house number, zip code, city, state and
 * country.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Adress
    {
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
    }
}
