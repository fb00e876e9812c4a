using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class SnelstartFileExportTests
    {
        [Fact]
        public async Task SalesBookingsAndDebtorsGoIntoTheirFiles()
        {
            var service = BookingServiceFactory.Create(SoftwareService.Snelstart_CSV_FileService);
            service.BookingType = BookingType.Sales;

            var booked = await service.Book(new List<Booking> { TestBookings.Create("F2026-010"), TestBookings.Create("F2026-011", "DEB002") });
            var file = ((IFileService)service).CreateFile();
            var relations = await ((IRelationService)service).CreateRelationFile(new List<Relation>
            {
                TestBookings.CreateRelation("DEB001", "Wijnhandel De Kurk"),
                TestBookings.CreateRelation("DEB002", "Slijterij Het Vat")
            });

            Assert.True(booked.Valid);
            Assert.Equal("SNELSTART_JP_Verkoop", file.FileName);
            Assert.Equal("csv", file.FileExtension);
            var lines = Encoding.UTF8.GetString(file.Bytes).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(11, lines.Length);
            Assert.StartsWith("fldDagboek;fldBoekingcode;fldDatum;", lines[0]);
            Assert.Equal("1300;F2026-010;2026-03-14;1300;171.50;0;F2026-010;Levering wijn F2026-010;DEB001;F2026-010;", lines[1]);
            Assert.Equal("1300;F2026-010;2026-03-14;8000;0;100.00;F2026-010;Levering wijn F2026-010;DEB001;F2026-010;", lines[2]);
            Assert.Equal("1300;F2026-010;2026-03-14;1500;0;21.00;F2026-010;Levering wijn F2026-010;DEB001;F2026-010;", lines[3]);
            Assert.Contains(";DEB002;F2026-011;", lines[6]);

            Assert.True(relations.Valid);
            Assert.Equal("Snelstart-deb", relations.FileName);
            var relationLines = Encoding.UTF8.GetString(relations.Bytes).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, relationLines.Length);
            Assert.Equal("DEB002;Slijterij Het Vat;;Dorpsstraat 12;1234 AB;Utrecht;030-1234567;;;NL91ABNA0417164300;ABNANL2A;info@example.nl;", relationLines[2]);
        }
    }
}
