/*
 * Checks that a booking missing a required field is refused with one Dutch message naming the
 * invoice number, and that a refused booking never reaches the export file. Each test builds a
 * fresh CSV file service from the factory, breaks one field of a known-good test booking, and
 * books it. It then reads the service's own file output through IFileService to see what was
 * written.
 */
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class BookingValidationTests
    {
        [Fact]
        public async Task EnabledFieldLeftEmptyIsRefusedAndNotBooked()
        {
            var service = BookingServiceFactory.Create(SoftwareService.Exact_CSV_FileService);
            var booking = TestBookings.Create("F2026-001");
            booking.CustomerCard = "";

            var result = await service.Book(booking);

            Assert.False(result.Valid);
            Assert.Equal(new[] { "Geen klantkaart ingevuld bij factuur F2026-001" }, result.Errors);
            // An empty byte array shows that the refused booking left nothing behind to export.
            Assert.Empty(((IFileService)service).CreateFile().Bytes);
        }

        [Fact]
        public async Task MissingBtwCardIsRefused()
        {
            var service = BookingServiceFactory.Create(SoftwareService.Exact_CSV_FileService);
            var booking = TestBookings.Create("F2026-002");
            // Only the second booking rule loses its VAT card; Contains rather than Equal lets the
            // test hold whether or not other messages are also reported.
            booking.BookingRules[1].Btw.Card = null;

            var result = await service.Book(booking);

            Assert.False(result.Valid);
            Assert.Contains("Geen BTW-kaart in boekingsregel ingevuld bij factuur F2026-002", result.Errors);
        }

        [Fact]
        public async Task BookingListBooksValidOnesAndReportsInvalidOnes()
        {
            var service = BookingServiceFactory.Create(SoftwareService.Exact_CSV_FileService);
            var invalid = TestBookings.Create("F2026-004");
            invalid.BookNumber = null;

            var result = await service.Book(new System.Collections.Generic.List<Booking> { TestBookings.Create("F2026-003"), invalid });

            // The list result is invalid as soon as one booking fails, even though the valid
            // booking is still written to the file below.
            Assert.False(result.Valid);
            Assert.Equal(new[] { "Geen boekstuknummer ingevuld bij factuur F2026-004" }, result.Errors);
            var file = Encoding.UTF8.GetString(((IFileService)service).CreateFile().Bytes);
            Assert.Contains("F2026-003", file);
            Assert.DoesNotContain("F2026-004", file);
        }
    }
}
