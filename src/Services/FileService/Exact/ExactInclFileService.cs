/*
 * Exports each booking as text: one header line, then one line per booking rule, built with the
 * base class's VAT-inclusive line helpers for both purchases and sales.
 */
using System.Text;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService.Exact
{
    internal class ExactInclFileService : ExactFileService
    {
        public ExactInclFileService() : base(true)
        {
            Name = SoftwareService.Exact_Inc_CSV_FileService;
        }

        protected override string FileFormatPurchase(Booking booking)
        {
            var sb = new StringBuilder();
            sb.Append(CreatePurchaseHeaderLine(booking));

            // Rules are written in list order; a booking with no rules produces only the header
            // line.
            foreach (var wr in booking.BookingRules)
            {
                sb.Append(CreatePurchaseBookingLineInclBTW(booking, wr));
            }

            return sb.ToString();
        }
        
        protected override string FileFormatSales(Booking booking)
        {
            var sb = new StringBuilder();
            sb.Append(CreateSalesHeaderLine(booking));

            foreach (var wr in booking.BookingRules)
            {
                sb.Append(CreateSalesBookingLineInclBTW(booking, wr));
            }

            return sb.ToString();
        }
    }
}
