/*
 * Example console run that creates two debtors and books one sales invoice for each through the
 * service the factory builds for Snelstart_CSV_FileService. It then writes that service's booking
 * file and relation file into a folder. Booking comes first; the files are made only if the whole
 * batch comes back valid. To get the files, the same service instance is cast to IFileService and
 * to IRelationService, so the service must implement both or the casts throw InvalidCastException.
 * Exit code 1, with the errors on standard error, means the booking did not succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalvaDor.AccountancyBookingLibrary;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The first argument, if given, is the output folder; otherwise "out" under the
            // current directory. CreateDirectory does nothing if the folder already exists.
            var folder = args.Length > 0 ? args[0] : "out";
            Directory.CreateDirectory(folder);

            var debtors = new List<Relation>
            {
                new Relation { Code = "DEB001", Name = "Wijnhandel De Kurk", Street = "Dorpsstraat", HouseNumber = "12", ZipCode = "1234 AB", City = "Utrecht", Country = "NL" },
                new Relation { Code = "DEB002", Name = "Slijterij Het Vat", Street = "Kerkplein", HouseNumber = "3", ZipCode = "5611 AA", City = "Eindhoven", Country = "NL" }
            };

            var service = BookingServiceFactory.Create(SoftwareService.Snelstart_CSV_FileService);
            service.BookingType = BookingType.Sales;

            var bookings = new List<Booking>();
            for (var i = 0; i < debtors.Count; i++)
            {
                // Traced: i = 0 gives F2026-001, dated 14 March, 121.00 = 100.00 net + 21.00 VAT;
                // i = 1 gives F2026-002, dated 15 March, 242.00 = 200.00 + 42.00.
                bookings.Add(new Booking
                {
                    Relation = debtors[i],
                    BookNumber = $"F2026-00{i + 1}",
                    InvoiceNumber = $"F2026-00{i + 1}",
                    InvoiceDate = new DateTime(2026, 3, 14 + i),
                    Description = $"Levering wijn aan {debtors[i].Name}",
                    CustomerCard = "1300",
                    InvoicePrice = 121.00m * (i + 1),
                    BookingRules = new List<BookingRule>
                    {
                        new BookingRule
                        {
                            Ledger = "8000",
                            PriceExclusive = 100.00m * (i + 1),
                            Btw = new Btw { Card = "1500", Code = "2", Price = 21.00m * (i + 1) }
                        }
                    }
                });
            }

            // .Result blocks until Book finishes. Book still books the bookings that pass
            // validation, so Valid false does not mean nothing was booked.
            var booked = service.Book(bookings).Result;
            if (!booked.Valid)
            {
                Console.Error.WriteLine(string.Join(Environment.NewLine, booked.Errors));
                return 1;
            }

            // CreateFile takes no arguments, so it is called on the same instance after Book has
            // run.
            var bookingFile = ((IFileService)service).CreateFile();
            var relationFile = ((IRelationService)service).CreateRelationFile(debtors).Result;

            foreach (var file in new[] { bookingFile, relationFile })
            {
                // FileExtension is joined after a dot added here, so it is expected without its
                // own leading dot. WriteAllBytes overwrites an existing file.
                var path = Path.Combine(folder, $"{file.FileName}.{file.FileExtension}");
                File.WriteAllBytes(path, file.Bytes);
                Console.WriteLine(path);
            }

            return 0;
        }
    }
}
