/*
 * For each file export that has one required-field check enabled, verifies that clearing that
 * field refuses the booking with exactly one message. It also verifies that an incomplete settings
 * object for a further export fails settings validation with a full list of missing entries.
 */
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class FileServiceRefusalTests
    {
        /// <summary>
        /// The field text is both the switch key below and part of the expected message, so the two
        /// must match word for word.
        /// </summary>
        [Theory]
        [InlineData(SoftwareService.ExactOnline_XML_FileService, "plaats van de relatie")]
        [InlineData(SoftwareService.ExactOnline_MDL_XML_FileService, "zoekcode van de relatie")]
        [InlineData(SoftwareService.ExactOnline_Dorvinix_XML_FileService, "straat van de relatie")]
        [InlineData(SoftwareService.ExactGlobe_XML_FileService, "omschrijving")]
        [InlineData(SoftwareService.KingBusinessSoftware_XML_FileService, "aantal")]
        [InlineData(SoftwareService.KingWijntjes_XML_FileService, "transactiedatum")]
        [InlineData(SoftwareService.Twinfield_Excel_FileService, "boekstuknummer")]
        [InlineData(SoftwareService.TsAgro_CSV_FileService, "aantal in boekingsregel")]
        [InlineData(SoftwareService.Muis_XML_FileService, "dagboekcode")]
        public async Task EnabledCheckRefusesTheBooking(SoftwareService software, string field)
        {
            var service = BookingServiceFactory.Create(software);
            var booking = TestBookings.Create("F2026-099");
            switch (field)
            {
                // Some cases clear a field to null and others to an empty string; both count as
                // not filled in.
                case "plaats van de relatie": booking.Relation.City = null; break;
                case "zoekcode van de relatie": booking.Relation.SearchCode = ""; break;
                case "straat van de relatie": booking.Relation.Street = ""; break;
                case "transactiedatum": booking.TransactionDate = null; break;
                case "omschrijving": booking.Description = ""; break;
                case "aantal": booking.Amount = null; break;
                case "boekstuknummer": booking.BookNumber = ""; break;
                case "aantal in boekingsregel": booking.BookingRules[1].Amount = null; break;
                case "dagboekcode": booking.JournalCode = null; break;
            }

            var result = await service.Book(booking);

            Assert.False(result.Valid);
            // Equal on the whole list proves that the untouched fields of the test booking pass
            // every other check that service runs.
            Assert.Equal(new[] { $"Geen {field} ingevuld bij factuur F2026-099" }, result.Errors);
        }

        [Fact]
        public async Task AbabRefusesAnIncompleteConfig()
        {
            // Only the administration code is set; the settings left empty produce seven errors.
            var service = BookingServiceFactory.Create(SoftwareService.Abab_XML_FileService, new AbabFileServiceConfig { CodeAdministration = "ADM1" });

            var result = await service.ValidateConfigSettings();

            Assert.False(result.Valid);
            Assert.Equal(7, result.Errors.Count);
            Assert.Contains("In instellingen geen verzamelrekening debiteur ingevuld", result.Errors);
        }
    }
}
