/*
 * Settings for Exact Globe: an admin id, separate sales and purchase URLs, and a user name and
 * password.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class ExactGlobeABWebServiceConfig
    {
        public int AdminId { get; set; }
        public string UrlSaleAb { get; set; }
        public string UrlPurchaseAb { get; set; }
        public string UserAb { get; set; }
        public string PwdAb { get; set; }
    }
}
