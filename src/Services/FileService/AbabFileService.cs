/*
 * Turns bookings into one AVXML document in UTF-8 bytes, for either a sales or a purchase file.
 * Each booking passed to DoBookingService adds an EBUSTRNRQ block for its relation (once per
 * relation code) and one for the journal entry, kept in two in-memory lists. CreateFile then wraps
 * a sign-on header around both lists, with all relations before all entries. The entries read
 * Period and BookingType when they are built, so SetPeriod and the booking type must be set before
 * bookings are added, not before CreateFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    /// <summary>
    /// Relation blocks and booking blocks are kept in separate lists so that, whatever order
    /// bookings arrive in, every relation appears in the file before any entry that refers to its
    /// code through sub_nr.
    /// </summary>
    internal class AbabFileService : BookingService, IFileService, IHasPeriod
    {
        private readonly AbabFileServiceConfig _config;
        private readonly List<XElement> BookingsRelations = new List<XElement>();
        private readonly List<XElement> Bookings = new List<XElement>();
        private readonly Random Random = new Random();
        private int? Period = null;

        public AbabFileService(AbabFileServiceConfig config)
        {
            Name = SoftwareService.Abab_XML_FileService;
            _config = config;

            // Switches on base-class checks for journal code, transaction date and amount. The XML
            // builders below read those values through .Value, which throws on a null nullable.
            Validation.EnableJournalCode();
            Validation.EnableTransactionDate();
            Validation.EnableAmountBookingRule();
        }

        /// <summary>
        /// Checks all eight required settings without stopping at the first gap, so the caller gets
        /// one error per empty or null setting in a single pass.
        /// </summary>
        private Result ValidateConfig()
        {
            var result = new Result { Valid = true };

            if (String.IsNullOrEmpty(_config.CodeAdministration))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen code administratien ingevuld");
            }
            if (String.IsNullOrEmpty(_config.CodeApplication))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen code applicatie ingevuld");
            }
            if (String.IsNullOrEmpty(_config.CollectionAccountCreditor))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen verzamelrekening crediteur ingevuld");
            }
            if (String.IsNullOrEmpty(_config.CollectionAccountDebtor))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen verzamelrekening debiteur ingevuld");
            }
            if (String.IsNullOrEmpty(_config.ObjectCodeCreditor))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen objectcode crediteur ingevuld");
            }
            if (String.IsNullOrEmpty(_config.ObjectCodeDebitor))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen objectcode debiteur ingevuld");
            }
            if (String.IsNullOrEmpty(_config.ObjectCodeJournalEntries))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen objectcode journaalposten ingevuld");
            }
            if (String.IsNullOrEmpty(_config.VersionApplication))
            {
                result.Valid = false;
                result.Errors.Add("In instellingen geen versie applicatie ingevuld");
            }

            return result;
        }

        private XElement FileFormatBooking(Booking booking)
        {
            return CreateBooking(booking);
        }

        /// <summary>
        /// Runs synchronously and only copies the errors from ValidateConfig into a completed task.
        /// </summary>
        public override Task<Result> ValidateConfigSettings()
        {
            var result = new Result { Valid = true };
            var validateResult = ValidateConfig();

            if (!validateResult.Valid)
            {
                result.Valid = false;
                result.Errors.AddRange(validateResult.Errors);
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Any exception while building is caught, and the result then has Valid false, one generic
        /// error and no Bytes. A booking type other than Sales or Purchase leaves FileName unset
        /// but still builds the file.
        /// </summary>
        public FileResult CreateFile()
        {
            var result = new FileResult { Valid = true };

            try
            {
                switch (BookingType)
                {
                    case BookingType.Sales:
                        // The custom date format itself begins with an underscore, so the
                        // administration code and the timestamp end up separated by two
                        // underscores.
                        result.FileName = String.Format("AbabVk_{0}_{1:_yyyyMMdd_HHmmss}", _config.CodeAdministration, DateTime.Now);
                        break;
                    case BookingType.Purchase:
                        result.FileName = String.Format("AbabIk_{0}_{1:_yyyyMMdd_HHmmss}", _config.CodeAdministration, DateTime.Now);
                        break;
                }
                result.FileExtension = "xml";

                var xdocument = new XDocument();
                var avxmlElement = new XElement("AVXML");
                var signonmsgsrqElement = new XElement("SIGNONMSGSRQ");
                var sonrqElement = new XElement("SONRQ");
                // The sign-on time is UTC written with the invariant culture, while the file name
                // above uses local time.
                sonrqElement.Add(new XElement("DTCLIENT", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)));
                sonrqElement.Add(new XElement("ADMIN", _config.CodeAdministration));
                sonrqElement.Add(new XElement("APPID", _config.CodeApplication));
                sonrqElement.Add(new XElement("APPVER", _config.VersionApplication));
                signonmsgsrqElement.Add(sonrqElement);
                avxmlElement.Add(signonmsgsrqElement);

                var ebusmsgsrqElement = new XElement("EBUSMSGSRQ");
                // Relations go first so each sub_nr in a later entry already has its relation
                // record earlier in the same message.
                foreach (var relation in BookingsRelations)
                {
                    ebusmsgsrqElement.Add(relation);
                }
                foreach (var booking in Bookings)
                {
                    ebusmsgsrqElement.Add(booking);
                }

                avxmlElement.Add(ebusmsgsrqElement);
                xdocument.Add(avxmlElement);

                string file = xdocument.ToString();

                result.Bytes = System.Text.Encoding.UTF8.GetBytes(file);
            }
            catch (Exception)
            {
                result.Valid = false;
                result.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }

            return result;
        }

        /// <summary>
        /// Nothing is written here. The relation and the entry are only added to the lists, and
        /// CreateFile later serialises everything gathered across calls.
        /// </summary>
        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result();
            result.Valid = true;

            CreateRelation(booking.Relation);

            Bookings.Add(FileFormatBooking(booking));

            return Task.FromResult(result);
        }

        public void SetPeriod(int? period)
        {
            Period = period;
        }

        private XElement CreateBUSOBJRelation()
        {
            // Only Purchase picks the creditor code. Sales and any other type fall through to the
            // debtor code, and the acct_nr collection account below follows the same rule.
            return new XElement("BUSOBJ", BookingType == BookingType.Purchase ? _config.ObjectCodeCreditor : _config.ObjectCodeDebitor);
        }

        private XElement CreateROWMODRQRelation(Relation relation)
        {
            var xelement = new XElement("ROWMODRQ",
                new XAttribute("ALLOWADD", "YES"));

            // recid and sub_nr both take the relation code. CreateRelation finds existing
            // relations by recid, and entries link to them by sub_nr.
            xelement.Add(new XElement("recid", relation.Code));
            xelement.Add(new XElement("sub_nr", relation.Code));
            xelement.Add(new XElement("src_code", relation.SearchCode));
            xelement.Add(new XElement("acct_name", relation.Name));
            xelement.Add(new XElement("address1", relation.Street));
            xelement.Add(new XElement("post_code", relation.ZipCode));
            xelement.Add(new XElement("city", relation.City));
            // The PO-box fields are always written as empty elements.
            xelement.Add(new XElement("po_box"));
            xelement.Add(new XElement("po_code"));
            xelement.Add(new XElement("po_city"));
            xelement.Add(new XElement("fax_bus", relation.Fax));
            xelement.Add(new XElement("tel_bus", relation.Telephone));
            xelement.Add(new XElement("mail_bus", relation.Email));
            xelement.Add(new XElement("www_url", relation.WebsiteUrl));
            xelement.Add(new XElement("bank_acct", relation.BankAccount));
            xelement.Add(new XElement("vat_nr", relation.VatNumber));
            xelement.Add(new XElement("acct_nr", BookingType == BookingType.Purchase ? _config.CollectionAccountCreditor : _config.CollectionAccountDebtor));
            xelement.Add(new XElement("coc_code", relation.Kvk));
            xelement.Add(new XElement("bnk_code1", relation.Bic));
            xelement.Add(new XElement("iban_nr", relation.Iban));
            xelement.Add(new XElement("disc_code", relation.PaymentTerm));

            return xelement;
        }

        /// <summary>
        /// Adds a relation only when no stored block has a ROWMODRQ/recid equal to this code, so
        /// repeated bookings for one relation give a single record. Because of this check there is
        /// never more than one match, which SingleOrDefault needs to avoid throwing.
        /// </summary>
        private void CreateRelation(Relation relation)
        {
            if (BookingsRelations.Select(x => x.Element("ROWMODRQ")).Select(x => x.Element("recid")).SingleOrDefault(x => x.Value == relation.Code) == null)
            {
                var xelement = new XElement("EBUSTRNRQ");
                xelement.Add(CreateTRNUID());
                xelement.Add(CreateBUSOBJRelation());
                xelement.Add(CreateROWMODRQRelation(relation));

                BookingsRelations.Add(xelement);
            }
        }

        private XElement CreateDJLINEBooking(BookingRule bookingRule, Booking booking)
        {
            var djline = new XElement("DJ_LINE");
            djline.Add(new XElement("acct_nr", bookingRule.Ledger));
            djline.Add(new XElement("trn_desc", booking.Description));
            djline.Add(new XElement("vat_code", bookingRule.Btw.Code));
            // The decimal amounts are written through XElement's own value conversion, but trn_qty
            // below goes through string.Format with the current culture.
            djline.Add(new XElement("amount", bookingRule.PriceExclusive.Value));
            djline.Add(new XElement("vat_amt", bookingRule.Btw.Price.Value));
            // "0.##" keeps at most two decimals and drops trailing zeros, so 3 becomes "3", 2.5
            // becomes "2.5" and 1.234 becomes "1.23".
            djline.Add(new XElement("trn_qty", string.Format("{0:0.##}", bookingRule.Amount.Value)));

            // trn_wgt is left out of the line entirely when there is no weight.
            if (bookingRule.Weight.HasValue)
            {
                djline.Add(new XElement("trn_wgt", bookingRule.Weight.Value));
            }

            return djline;
        }

        /// <summary>
        /// Header of one journal entry, followed by one DJ_LINE for each booking rule in list
        /// order.
        /// </summary>
        private XElement CreateROWMODRQBooking(Booking booking)
        {
            var xelement = new XElement("ROWMODRQ",
                new XAttribute("ALLOWADD", "YES"));

            xelement.Add(new XElement("sys_val", ".F."));
            // Period is read now. If it is null when the booking is added, the element is written
            // empty, even if SetPeriod is called before CreateFile.
            xelement.Add(new XElement("period", Period));
            // TransactionDate.Value throws when the date is missing.
            xelement.Add(new XElement("trn_date", string.Format("{0:yyyy-MM-dd}", booking.TransactionDate.Value)));
            xelement.Add(new XElement("gross_flg", "FALSE"));
            xelement.Add(new XElement("hdr_desc", booking.Description));
            // This relation code must match the recid written by CreateROWMODRQRelation for the
            // same relation.
            xelement.Add(new XElement("sub_nr", booking.Relation.Code));
            xelement.Add(new XElement("inv_nr", booking.InvoiceNumber));
            xelement.Add(new XElement("tgt_bal", booking.InvoicePrice.Value));

            foreach (var bookingRule in booking.BookingRules)
            {
                xelement.Add(CreateDJLINEBooking(bookingRule, booking));
            }

            return xelement;
        }

        /// <summary>
        /// The journal code goes into the KEY attribute, and the element text is the configured
        /// journal-entries object code.
        /// </summary>
        private XElement CreateBUSOBJBooking(string bookcode)
        {
            return new XElement("BUSOBJ",
                new XAttribute("KEY", bookcode),
                    _config.ObjectCodeJournalEntries);
        }

        private XElement CreateBooking(Booking booking)
        {
            var xelement = new XElement("EBUSTRNRQ");
            xelement.Add(CreateTRNUID());
            xelement.Add(CreateBUSOBJBooking(booking.JournalCode));
            xelement.Add(CreateROWMODRQBooking(booking));

            return xelement;
        }

        /// <summary>
        /// Builds a transaction id by joining the current UTC tick count with an unpadded random
        /// number from 0 to 99999. For example, ticks 638000000000000000 and random 42 give
        /// "63800000000000000042", so ids can differ in length.
        /// </summary>
        private XElement CreateTRNUID()
        {
            var randomValue = Random.Next(0, 100000);
            return new XElement("TRNUID",
                DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture) + randomValue.ToString());
        }
    }
}
