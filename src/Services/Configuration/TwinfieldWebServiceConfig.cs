/*
 * Twinfield settings: an OAuthConfig created by default, the administration code, and the destiny
 * and raise-warning settings as strings.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class TwinfieldWebServiceConfig
    {
        public OAuthConfig OAuthConfig { get; set; } = new OAuthConfig();
        public string AdministrationCode { get; set; }
        public string DestinySetting { get; set; }
        public string RaiseWarningSetting { get; set; }
    }
}
