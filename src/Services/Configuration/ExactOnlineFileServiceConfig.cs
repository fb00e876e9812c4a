/*
 * Three flags for the Exact Online file export: ExportByProjectRace, UseVatLine and
 * HideVatLineWithZeroValue.
 */
namespace CalvaDor.AccountancyBookingLibrary.Services.Configuration
{
    public class ExactOnlineFileServiceConfig
    {
        public bool ExportByProjectRace { get; set; }
        public bool UseVatLine { get; set; }
        public bool HideVatLineWithZeroValue { get; set; }
    }
}
