/*
 * Settings for this web service: company code, document path and admin id, plus an OAuthConfig
 * that is created non-null by default.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class AccountviewdWebServiceConfig
    {
        public string CompanyCode { get; set; }
        public string DocumentPath { get; set; }
        public int AdminId { get; set; }

        public OAuthConfig OAuthConfig { get; set; } = new OAuthConfig();
    }
}
