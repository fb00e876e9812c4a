/*
 * Shared helpers for the export tests. They build a service for a target format with fixed period
 * settings, feed it bookings or relations, and assert that both steps succeeded. They then read
 * the resulting bytes back as text lines, XML or first-sheet spreadsheet rows. Prepare runs before
 * booking because the settings it applies are on the service, and CreateFile is only called after
 * all bookings are in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using ClosedXML.Excel;
using Xunit;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    internal static class FileExport
    {
        public static async Task<FileResult> Bookings(SoftwareService software, BookingType bookingType, object config = null, params Booking[] bookings)
        {
            var service = Prepare(software, bookingType, config);
            // With no bookings passed, the single default booking F2026-001 is used, so callers
            // still get a non-empty file.
            var booked = await service.Book(bookings.Length > 0 ? bookings.ToList() : new List<Booking> { TestBookings.Create("F2026-001") });
            Assert.True(booked.Valid, string.Join(", ", booked.Errors));

            var file = ((IFileService)service).CreateFile();
            Assert.True(file.Valid, string.Join(", ", file.Errors));
            return file;
        }

        public static async Task<FileResult> Relations(SoftwareService software, BookingType bookingType)
        {
            var service = Prepare(software, bookingType, null);
            // Both relations carry debtor codes even when bookingType is Purchase, so creditor
            // files also show DEB001 and DEB002.
            var file = await ((IRelationService)service).CreateRelationFile(new List<Relation>
            {
                TestBookings.CreateRelation("DEB001", "Wijnhandel De Kurk"),
                TestBookings.CreateRelation("DEB002", "Slijterij Het Vat")
            });
            Assert.True(file.Valid, string.Join(", ", file.Errors));
            return file;
        }

        public static BookingService Prepare(SoftwareService software, BookingType bookingType, object config)
        {
            var service = BookingServiceFactory.Create(software, config);
            // After the booking type, each setting is applied only if the service implements that
            // interface. Other services skip it through the null-conditional call.
            service.BookingType = bookingType;
            (service as IHasPeriod)?.SetPeriod(3);
            (service as IHasPeriodYear)?.SetPeriodYear(2026);
            (service as IHasBookDate)?.SetBookDate(new DateTime(2026, 3, 31));
            (service as IHasBookDocumentId)?.SetBookDocumentId(7);
            return service;
        }

        public static string[] Lines(FileResult file)
        {
            // CRLF is listed before LF so Windows endings leave no trailing carriage return. Empty
            // entries are dropped so a final newline adds no line.
            return Encoding.UTF8.GetString(file.Bytes).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static XDocument Xml(FileResult file)
        {
            return XDocument.Parse(Encoding.UTF8.GetString(file.Bytes));
        }

        public static List<string[]> Sheet(FileResult file)
        {
            using (var workbook = new XLWorkbook(new MemoryStream(file.Bytes)))
            {
                // Cells run from column 1 to the last used one, so blank cells inside a row become
                // empty strings and column positions stay aligned.
                return workbook.Worksheet(1).RowsUsed()
                    .Select(row => row.Cells(1, row.LastCellUsed().Address.ColumnNumber).Select(cell => cell.GetString()).ToArray())
                    .ToList();
            }
        }

        public static void AssertName(FileResult file, string fileName, string extension)
        {
            Assert.Equal(fileName, file.FileName);
            // The extension is compared without a leading dot, for example "csv".
            Assert.Equal(extension, file.FileExtension);
        }
    }
}
