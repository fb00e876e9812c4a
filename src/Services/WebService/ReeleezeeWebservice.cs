/*
 * Books a sales or purchase booking into an external accounting web service over SOAP. A booking
 * first imports its relation as a customer or vendor and then imports the invoice, which points
 * back to that relation by its code. Each import is built as an XML document, sent as UTF-8 bytes
 * with the configured user name and password, and judged by reading a success attribute from the
 * XML reply. The book date must be set through SetBookDate before a booking is made, because both
 * invoice builders read it from shared instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Threading.Tasks;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using CalvaDor.AccountancyBookingLibrary.Utilities;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    internal class ReeleezeeWebservice : BookingService, IWebService, IHasBookDate
    {
        /// <summary>
        /// Holds the user name and password sent with every import call; ValidateConfigSettings
        /// only checks that both are non-empty.
        /// </summary>
        private readonly ReeleezeeWebServiceConfig Config;
        /// <summary>
        /// Shared by both invoice builders and written only by SetBookDate; when it is null the
        /// BookDate element is written with empty text.
        /// </summary>
        private DateTime? BookDate;
        /// <summary>
        /// Created once in the constructor and reused for every import call this instance makes.
        /// </summary>
        private readonly ReeleezeeWebserviceReference.TaxonomyWebServiceSoapClient ReeleezeeSoapClient;

        /// <summary>
        /// Adds nothing to AddBookingAsync except folding its result into a fresh result: if the
        /// document import is invalid, its errors are copied over and Valid is false, otherwise
        /// Valid stays true and no errors are carried.
        /// </summary>
        protected override async Task<Result> DoBookingService(Booking booking)
        {
            var bookingResult = new Result() { Valid = true };
            var documentResult = await AddBookingAsync(booking);

            if (!documentResult.Valid)
            {
                bookingResult.Valid = false;
                bookingResult.Errors.AddRange(documentResult.Errors);
                return bookingResult;
            }

            return bookingResult;
        }

        public ReeleezeeWebservice(ReeleezeeWebServiceConfig config) : base()
        {
            Name = SoftwareService.Reeleezee_webservice;
            Config = config;

            // The REELEEZEE_URL environment variable overrides the built-in endpoint, which lets
            // the service point at another host without a code change.
            var url = Environment.GetEnvironmentVariable("REELEEZEE_URL") ?? "https://portal.reeleezee.nl/ezVersionService/externalServices/TaxonomyService/TaxonomyWebService.asmx";
            // The scheme decides transport security: an https URL needs Transport mode for the
            // binding to accept it, while a plain http URL such as a local test endpoint gets
            // None.
            var binding = new BasicHttpBinding(url.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            var endpointAddress = new EndpointAddress(url);
            ReeleezeeSoapClient = new ReeleezeeWebserviceReference.TaxonomyWebServiceSoapClient(binding, endpointAddress);
            Validation.EnableBtwCode();
        }

        public override Task<Result> ValidateConfigSettings()
        {
            // Only checks that credentials are present and does not contact the service, so wrong
            // but non-empty credentials pass here and fail later at import time.
            var configResult = new Result() { Valid = true };

            if (string.IsNullOrEmpty(Config.UserName) || string.IsNullOrEmpty(Config.Password))
            {
                configResult.Valid = false;
                configResult.Errors.Add("Geen geldige inlog ingesteld bij de administratie");
            }

            return Task.FromResult(configResult);
        }

        /// <summary>
        /// Dispatches on the inherited BookingType; any value other than Sales or Purchase falls
        /// through and returns a new Result left in its default state.
        /// </summary>
        private async Task<Result> AddBookingAsync(Booking booking)
        {
            var response = new Result();

            switch (BookingType)
            {
                case BookingType.Sales:
                    response = await DoSalesBooking(booking);
                    break;

                case BookingType.Purchase:
                    response = await DoPurchaseBooking(booking);
                    break;
            }

            return response;
        }

        private async Task<Result> DoSalesBooking(Booking b)
        {
            // The customer is imported before the invoice because the invoice's CustomerReference
            // ID is the same relation code; if the customer import fails, the invoice is never
            // sent and the customer's error result is returned.
            Result response = new Result();
            // Relation imports use the Reactivate recovery handling while the invoice import below
            // uses Reject.
            var customerImport = GenerateImport(GenerateCustomer(b.Relation), "Reactivate");
            response = await ImportAtWebservice(customerImport);

            if (response.Valid)
            {
                var import = GenerateImport(GenerateSalesinvoice(b), "Reject");
                response = await ImportAtWebservice(import);
            }

            return response;
        }

        /// <summary>
        /// Same two-step order as the sales path: the vendor must exist first because
        /// VendorReference in the invoice carries the relation code as its ID.
        /// </summary>
        private async Task<Result> DoPurchaseBooking(Booking b)
        {
            Result response = new Result();

            // maak eerst de leverancier aan
            XDocument vendorImport = GenerateImport(GenerateVendor(b.Relation), "Reactivate");
            response = await ImportAtWebservice(vendorImport);

            // de factuur
            if (response.Valid)
            {
                var import = GenerateImport(GeneratePurchaseinvoice(b), "Reject");
                response = await ImportAtWebservice(import);
            }

            return response;
        }

        /// <summary>
        /// Every import, whether relation or invoice, passes through here and yields one Result.
        /// </summary>
        private async Task<Result> ImportAtWebservice(System.Xml.Linq.XDocument import)
        {
            var response = new Result() { Valid = true };
            // The LINQ document is turned into an XmlDocument with a helper so that its OuterXml
            // can be encoded as UTF-8 bytes for the SOAP call.
            var doc = import.ToXmlDocument();
            var result = await ReeleezeeSoapClient.ImportAsync(Config.UserName, Config.Password, System.Text.Encoding.UTF8.GetBytes(doc.OuterXml), false);

            XmlDocument resultdocument = new XmlDocument();
            MemoryStream stream = new MemoryStream(result.ImportResult);
            // The reply is raw bytes; loading them through a stream lets the XML reader detect the
            // encoding before the text is parsed again as an XElement.
            resultdocument.Load(stream);

            var xmlDoc = System.Xml.Linq.XElement.Parse(resultdocument.OuterXml);
            // Element names are matched with their full namespace, so a reply in another taxonomy
            // namespace would not match.
            var isSucceeded = xmlDoc.Descendants().Where(t => t.Name == "{https://portal.reeleezee.nl/taxonomy/1.27}ImportResult").Attributes("Succeeded").FirstOrDefault();

            // Only the literal text false marks failure; any other value leaves the result valid
            // with no errors.
            if (isSucceeded.Value == "false")
            {
                response.Valid = false;
                // The MaxMessage text inside the ImportResult element becomes the single error
                // message returned to the caller.
                var maxMessage = xmlDoc.Descendants().Where(t => t.Name == "{https://portal.reeleezee.nl/taxonomy/1.27}ImportResult").Descendants().Where(t => t.Name == "{https://portal.reeleezee.nl/taxonomy/1.27}MaxMessage").FirstOrDefault();
                response.Errors.Add(maxMessage.Value);
            }

            return response;
        }

        /// <summary>
        /// Wraps one list element, such as CustomerList or PurchaseInvoiceList, in the Reeleezee
        /// and Import envelope with a UTF-8 declaration; the Import flags switch on automatic
        /// truncation and switch off ignoring and trimming, and recoveryHandling is passed through
        /// as given.
        /// </summary>
        private static System.Xml.Linq.XDocument GenerateImport(System.Xml.Linq.XElement toImport, string recoveryHandling = "Reject")
        {
            var doc = new System.Xml.Linq.XDocument();
            doc.Declaration = new System.Xml.Linq.XDeclaration("1.0", "utf-8", null);
            var reeleezee = new System.Xml.Linq.XElement("Reeleezee");
            reeleezee.Add(new System.Xml.Linq.XAttribute("xmlns", "https://portal.reeleezee.nl/taxonomy/1.27"));
            var import = new System.Xml.Linq.XElement("Import");
            import.Add(new System.Xml.Linq.XAttribute("AutoIgnoreEnabled", "false"));
            import.Add(new System.Xml.Linq.XAttribute("AutoTrimEnabled", "false"));
            import.Add(new System.Xml.Linq.XAttribute("AutoTruncateEnabled", "true"));
            import.Add(new System.Xml.Linq.XAttribute("RecoveryHandling", recoveryHandling));
            import.Add(toImport);
            reeleezee.Add(import);
            doc.Add(reeleezee);

            return doc;
        }

        /// <summary>
        /// Builds one SalesInvoice inside a SalesInvoiceList; optional fields are sent as explicit
        /// xsi:nil elements rather than being left out.
        /// </summary>
        private System.Xml.Linq.XElement GenerateSalesinvoice(Booking booking)
        {
            System.Xml.Linq.XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            var attXsi = new System.Xml.Linq.XAttribute(System.Xml.Linq.XNamespace.Xmlns + "xsi", xsi);
            // These two attributes are reused on many elements; LINQ to XML copies an attribute
            // that already has a parent, so each element gets its own xmlns:xsi declaration and
            // nil flag.
            var attNil = new System.Xml.Linq.XAttribute(xsi + "nil", true);

            var list = new System.Xml.Linq.XElement("SalesInvoiceList");
            var invoice = new System.Xml.Linq.XElement("SalesInvoice");
            invoice.Add(new System.Xml.Linq.XElement("ReferenceNumber", booking.InvoiceNumber));
            invoice.Add(new System.Xml.Linq.XElement("ContactPerson", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("CustomerReference", new System.Xml.Linq.XAttribute("ID", booking.Relation.Code)));
            invoice.Add(new System.Xml.Linq.XElement("RecipientAddress", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("LanguageCode", attXsi, attNil));
            // Dates use the yyyy-MM-dd pattern, so an invoice date of 3 March 2024 is written as
            // 2024-03-03.
            invoice.Add(new System.Xml.Linq.XElement("DocumentDate", String.Format("{0:yyyy-MM-dd}", booking.InvoiceDate)));
            invoice.Add(new System.Xml.Linq.XElement("BookDate", String.Format("{0:yyyy-MM-dd}", BookDate)));
            invoice.Add(new System.Xml.Linq.XElement("IsVatIncludedInPrice", "false"));
            invoice.Add(new System.Xml.Linq.XElement("Status", "open"));
            invoice.Add(new System.Xml.Linq.XElement("Header", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("Footer", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("BottomText", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("PaymentReference", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("Discount", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("DocumentOrigin", "receipt"));
            var lineList = new System.Xml.Linq.XElement("LineList");
            // Each booking rule becomes one Line, and an empty rule list produces an empty
            // LineList.
            foreach (var r in booking.BookingRules)
            {
                var line = new System.Xml.Linq.XElement("Line");
                // Every line takes the booking's TransactionDate, while the header DocumentDate
                // uses InvoiceDate.
                line.Add(new System.Xml.Linq.XElement("Date", String.Format("{0:yyyy-MM-dd}", booking.TransactionDate)));
                line.Add(new System.Xml.Linq.XElement("Description", attXsi, attNil));
                // Prices are sent excluding VAT, matching IsVatIncludedInPrice false above; sales
                // lines carry a VAT code, and the service is left to work out the amount.
                line.Add(new System.Xml.Linq.XElement("Price", r.PriceExclusive));
                line.Add(new System.Xml.Linq.XElement("VatCode", r.Btw.Code));
                line.Add(new System.Xml.Linq.XElement("Discount", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("AccountReference", new System.Xml.Linq.XAttribute("Number", r.Ledger)));
                line.Add(new System.Xml.Linq.XElement("EmployeeReference", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("DepartmentReference", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("ProjectReference", attXsi, attNil));
                lineList.Add(line);
            }

            invoice.Add(lineList);
            list.Add(invoice);

            return list;
        }

        /// <summary>
        /// The customer's ID is an attribute holding the relation code, which the sales invoice's
        /// CustomerReference repeats.
        /// </summary>
        private static System.Xml.Linq.XElement GenerateCustomer(Relation relation)
        {
            var list = new System.Xml.Linq.XElement("CustomerList");
            var customer = new System.Xml.Linq.XElement("Customer", new System.Xml.Linq.XAttribute("ID", relation.Code));
            var customerList = new List<System.Xml.Linq.XElement>
            {
                relation.Name.ConvertToXelement("FullName"),
                relation.SearchCode.ConvertToXelement("SearchName"),
                relation.Code.ConvertToXelement("Code"),
                relation.Telephone.ConvertToXelement("PhoneNumber"),
                relation.Fax.ConvertToXelement("FaxNumber"),
                relation.Kvk.ConvertToXelement("ChamberOfCommerceNumber")
            };

            // Null entries from the conversion helper are skipped, so only the elements it
            // produced are added, in the order listed.
            foreach (var e in customerList)
            {
                if (e != null)
                {
                    customer.Add(e);
                }
            }

            var address = new System.Xml.Linq.XElement("Address", new System.Xml.Linq.XAttribute("Type", "Office"));
            var addressList = new List<System.Xml.Linq.XElement>
            {
                relation.Street.ConvertToXelement("Street"),
                relation.HouseNumber.ConvertToXelement("Number"),
                relation.ZipCode.ConvertToXelement("Zipcode"),
                relation.City.ConvertToXelement("City"),
                relation.Country.ConvertToXelement("CountryCode")
            };

            foreach (var e in addressList)
            {
                if (e != null)
                {
                    address.Add(e);
                }
            }

            // The address is attached only when at least one of its fields was produced; for
            // example, a relation with only a city gives an AddressList with one Office Address
            // holding just City, while a relation with no address fields gets no AddressList at
            // all.
            if (address.HasElements)
            {
                var addressWrapper = new System.Xml.Linq.XElement("AddressList");
                addressWrapper.Add(address);
                customer.Add(addressWrapper);
            }
            
            list.Add(customer);

            return list;
        }

        /// <summary>
        /// Mirrors GenerateSalesinvoice for purchases, but uses Reference and VendorReference and
        /// leaves out the nil header, footer and language fields.
        /// </summary>
        private System.Xml.Linq.XElement GeneratePurchaseinvoice(Booking booking)
        {
            System.Xml.Linq.XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            var attXsi = new System.Xml.Linq.XAttribute(System.Xml.Linq.XNamespace.Xmlns + "xsi", xsi);
            var attNil = new System.Xml.Linq.XAttribute(xsi + "nil", true);

            var list = new System.Xml.Linq.XElement("PurchaseInvoiceList");
            var invoice = new System.Xml.Linq.XElement("PurchaseInvoice");

            invoice.Add(new System.Xml.Linq.XElement("Reference", booking.InvoiceNumber));
            invoice.Add(new System.Xml.Linq.XElement("ContactPerson", attXsi, attNil));
            invoice.Add(new System.Xml.Linq.XElement("VendorReference", new System.Xml.Linq.XAttribute("ID", booking.Relation.Code)));
            invoice.Add(new System.Xml.Linq.XElement("DocumentDate", String.Format("{0:yyyy-MM-dd}", booking.InvoiceDate)));
            invoice.Add(new System.Xml.Linq.XElement("BookDate", String.Format("{0:yyyy-MM-dd}", BookDate)));
            invoice.Add(new System.Xml.Linq.XElement("IsVatIncludedInPrice", "false"));
            invoice.Add(new System.Xml.Linq.XElement("Status", "open"));
            invoice.Add(new System.Xml.Linq.XElement("PaymentReference", attXsi, attNil));
            var lineList = new System.Xml.Linq.XElement("LineList");

            foreach (var r in booking.BookingRules)
            {
                var line = new System.Xml.Linq.XElement("Line");
                line.Add(new System.Xml.Linq.XElement("Date", String.Format("{0:yyyy-MM-dd}", booking.TransactionDate)));
                line.Add(new System.Xml.Linq.XElement("Description", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("Price", r.PriceExclusive));
                // Unlike the sales lines, purchase lines send the VAT amount from the rule's Btw
                // price rather than a VAT code.
                line.Add(new System.Xml.Linq.XElement("VatAmount", r.Btw.Price));
                line.Add(new System.Xml.Linq.XElement("AccountReference", new System.Xml.Linq.XAttribute("Number", r.Ledger)));
                line.Add(new System.Xml.Linq.XElement("EmployeeReference", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("DepartmentReference", attXsi, attNil));
                line.Add(new System.Xml.Linq.XElement("ProjectReference", attXsi, attNil));
                lineList.Add(line);
            }

            invoice.Add(lineList);
            list.Add(invoice);

            return list;
        }

        /// <summary>
        /// Unlike GenerateCustomer, the vendor's relation code is written as an ID child element
        /// and again as Code, with no ID attribute on the Vendor element.
        /// </summary>
        private static System.Xml.Linq.XElement GenerateVendor(Relation relation)
        {
            var list = new System.Xml.Linq.XElement("VendorList");
            var vendor = new System.Xml.Linq.XElement("Vendor");

            var vendorList = new List<System.Xml.Linq.XElement>
            {
                relation.Code.ConvertToXelement("ID"),
                relation.Name.ConvertToXelement("FullName"),
                relation.Code.ConvertToXelement("Code"),
                relation.SearchCode.ConvertToXelement("SearchName"),
                relation.Telephone.ConvertToXelement("PhoneNumber"),
                relation.Fax.ConvertToXelement("FaxNumber"),
                relation.Kvk.ConvertToXelement("ChamberOfCommerceNumber")
            };

            foreach (var e in vendorList)
            {
                if (e != null)
                {
                    vendor.Add(e);
                }
            }

            // Builds the address the same way as for customers and keeps the same rule of adding
            // AddressList only when something was filled in.
            var address = new System.Xml.Linq.XElement("Address", new System.Xml.Linq.XAttribute("Type", "Office"));

            var addressList = new List<System.Xml.Linq.XElement>
            {
                relation.Street.ConvertToXelement("Street"),
                relation.HouseNumber.ConvertToXelement("Number"),
                relation.ZipCode.ConvertToXelement("Zipcode"),
                relation.City.ConvertToXelement("City"),
                relation.Country.ConvertToXelement("CountryCode")
            };

            foreach (var e in addressList)
            {
                if (e != null)
                {
                    address.Add(e);
                }
            }

            if (address.HasElements)
            {
                var addressWrapper = new System.Xml.Linq.XElement("AddressList");
                addressWrapper.Add(address);
                vendor.Add(addressWrapper);
            }

            list.Add(vendor);

            return list;
        }

        /// <summary>
        /// Stores the date read by both invoice builders; it must be called before booking, and
        /// passing null makes later invoices carry an empty BookDate.
        /// </summary>
        public void SetBookDate(DateTime? bookDate)
        {
            BookDate = bookDate;
        }
    }
}
