/*
 * Login and administration details: email, password, administration code and relation number, all
 * plain strings.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class CashWebserviceConfig
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string AdministrationCode { get; set; }
        public string RelationNumber { get; set; }
    }
}
