/*
 * User name and password for the Reeleezee web service.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class ReeleezeeWebServiceConfig
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
