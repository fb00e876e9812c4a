/*
 * Collects one XML element per booking, built by CashSharedUtility from the booking and
 * BookingType. CreateFile writes the elements in order as UTF-8 text, each followed by \r\n, under
 * the name Cash with extension xml.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Shared.Cash;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class CashFileService : BookingService, IFileService
    {
        private readonly List<XElement> Bookings = new List<XElement>();

        public CashFileService()
        {
            Name = SoftwareService.cashfile;
        }

        public FileResult CreateFile()
        {
            var result = new FileResult() { Valid = true, FileExtension = "xml", FileName = "Cash" };
            StringBuilder builder = new StringBuilder();

            foreach (XElement element in Bookings)
            {
                // Elements are written one after another, with no enclosing root element around
                // them.
                builder.Append(element.ToString() + "\r\n");
            }

            result.Bytes = Encoding.UTF8.GetBytes(builder.ToString());

            return result;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result();
            result.Valid = true;
            Bookings.Add(CashSharedUtility.CreateImportDataBookingXML(booking, BookingType));
            return Task.FromResult(result);
        }
    }
}
