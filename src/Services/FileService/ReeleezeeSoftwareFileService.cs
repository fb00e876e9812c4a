/*
 * Collects bookings as XML invoice elements and serializes them into one UTF-8 XML document on
 * request. Each DoBookingService call converts a booking straight away: CreateSalesInvoice builds
 * one SalesInvoice element per booking rule from CreateHeader and CreateCustomer and appends them
 * to the shared SalesInvoices list. CreateFile wraps everything gathered so far in a
 * SalesInvoiceList root. Bookings must therefore be processed before CreateFile is called. The
 * list is only ever appended to, so a later CreateFile call also contains the earlier invoices.
 */
using System.Collections.Generic;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using System.Xml.Linq;
using System;
using System.Threading.Tasks;
using System.Text;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    internal class ReeleezeeSoftwareFileService : BookingService, IFileService
    {
        /// <summary>
        /// Grows with every processed booking and is read by CreateFile; no shown code removes
        /// entries.
        /// </summary>
        private readonly List<XElement> SalesInvoices = new List<XElement>();
        public ReeleezeeSoftwareFileService(bool bookingService = true):base()
        {
            Name = SoftwareService.Reeleezee;
        }

        protected List<XElement> FileFormatBooking(Booking booking)
        {
            return CreateSalesInvoice(booking);
        }

        public FileResult CreateFile()
        {
            // The file starts valid and only the catch below flips it, so callers check Valid and
            // Errors rather than catching exceptions.
            var file = new FileResult() { Valid = true };

            try
            {
                // For a booking type other than Sales or Purchase, FileName stays unset while the
                // rest of the file is still built.
                switch (BookingType)
                {
                    case BookingType.Sales:
                        file.FileName = "Reeleezee-vk"; break;
                    case BookingType.Purchase:
                        file.FileName = "Reeleezee-ik"; break;
                }
                file.FileExtension = "xml";

                var doc = new XDocument();

                var salesInvoiceList = new XElement("SalesInvoiceList");
                // Invoices keep insertion order: two bookings with 3 and 1 rules give four
                // SalesInvoice children.
                foreach (var bookings in SalesInvoices)
                {
                    salesInvoiceList.Add(bookings);
                }

                doc.Add(salesInvoiceList);

                // XDocument.ToString omits the XML declaration, so the bytes start directly with
                // the root element.
                string xmlString = doc.ToString();

                file.Bytes = Encoding.UTF8.GetBytes(xmlString);
            }
            catch (Exception ex)
            {
                file.Valid = false;
                file.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return file;

        }

        /// <summary>
        /// Always reports success; the booking is converted immediately and added to the shared
        /// list.
        /// </summary>
        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result();
            result.Valid = true;

            SalesInvoices.AddRange(FileFormatBooking(booking));

            return Task.FromResult(result);
        }

        private XElement CreateHeader(Booking booking, BookingRule bookingRule)
        {
            XElement header = new XElement("Header");
            // A null invoice date formats to an empty string, giving an empty DocumentDate
            // element.
            header.Add(new XElement("DocumentDate", string.Format("{0:yyyy-MM-dd}", booking.InvoiceDate)));
            header.Add(new XElement("ReferenceNumber", booking.InvoiceNumber));
            header.Add(new XElement("Status", 2));
            // The price is the rule's amount excluding VAT, which is why the flag after it is
            // written as 0.
            header.Add(new XElement("Price", bookingRule.PriceExclusive));
            header.Add(new XElement("PriceIncudeVat", 0));
            header.Add(new XElement("VatCode", bookingRule.Btw.Card));

            return header;
        }

        private XElement CreateCustomer(Relation relation)
        {
            XElement element = new XElement("Customer");

            element.Add(new XElement("ID", relation.Code));
            element.Add(new XElement("FullName", relation.Name));
            element.Add(new XElement("Street", relation.Street));
            element.Add(new XElement("Postalcode", relation.ZipCode));
            element.Add(new XElement("City", relation.City));
            return element;
        }

        /// <summary>
        /// Each rule becomes its own invoice repeating the booking's date, number and customer, so
        /// a booking with no rules adds nothing.
        /// </summary>
        private List<XElement> CreateSalesInvoice(Booking booking)
        {
            var result = new List<XElement>();
            
            foreach (var bookingRule in booking.BookingRules)
            {
                var element = new XElement("SalesInvoice");
                element.Add(CreateHeader(booking, bookingRule));
                element.Add(CreateCustomer(booking.Relation));

                result.Add(element);
            }
            
            return result;
        }
    }
}
