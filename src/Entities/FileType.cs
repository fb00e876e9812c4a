/*
 * Output format, CSV or Excel, that the factory passes to SnelstartFileService.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public enum FileType
    {
        csv,
        Excel
    }
}
