using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Interfaces;

namespace CalvaDor.AccountancyBookingLibrary.Services.FileService
{
    /// <summary>
    /// Maakt een xml bestand aan voor King Business Software
    /// </summary>
    internal class KingBusinessSoftwareFileService : BookingService, IFileService, IRelationService, IHasBookDate
    {
        /// <summary>
        /// De Valutacode is standaard voor het bestand en het afzonderlijke boekingsregels
        /// </summary>
        private XElement JR_VALUTACODE;

        /// <summary>
        /// De omschrijving is standaard voor het bestand en de afzonderlijke boekingsregels
        /// </summary>
        private XElement JR_OMSCHRIJVING;

        /// <summary>
        /// Het factuurnummer is standaard voor het bestand en de afzonderlijke boekingsregels
        /// </summary>
        private XElement JR_FACTUURNUMMER;

        /// <summary>
        /// De factuurdatum is standaard voor het bestand en de afzonderlijke boekingsregels
        /// </summary>
        private XElement JR_FACTUURDATUM;

        /// <summary>
        /// De JOURNAALPOST wordt opgebouwd vanuit de XML-koppen maar is standaard en wordt in meerdere methodes gebruikt
        /// </summary>
        private XElement JOURNAALPOST;

        /// <summary>
        /// De boekdatum kan namelijk meegegeven worden
        /// </summary>
        private DateTime? BookDate;

        /// <summary>
        /// De XML Berichten worde hier in toegevoegd aan de hand van de grootte van de factuur
        /// </summary>
        private readonly List<XElement> JournalRegelKoppen = new List<XElement>();

        /// <summary>
        /// Passing false leaves the booking validation rules switched off.
        /// </summary>
        public KingBusinessSoftwareFileService(bool bookingService = true)
        {
            Name = SoftwareService.KingBusinessSoftware_XML_FileService;

            if (bookingService)
            {
                Validation.EnableCustomerCard();
                Validation.EnableDescription();
                Validation.EnableAmountBookingRule();
                Validation.EnableAmountBooking();
                Validation.EnableTransactionDate();
            }
        }

        protected List<XElement> FileFormatBooking(Booking booking)
        {
            return CreateJOURNAALRegels(booking);
        }

        /// <summary>
        /// Maakt het bestand aan 
        /// </summary>
        /// <returns>Geeft een FileResult terug</returns>
        public FileResult CreateFile()
        {
            var fileResult = new FileResult { Valid = true };

            try
            {
                // Any other booking type leaves FileName unset.
                switch (BookingType)
                {
                    case BookingType.Sales:
                        fileResult.FileName = "KingBusiness-vk";
                        break;
                    case BookingType.Purchase:
                        fileResult.FileName = "KingBusiness-ik";
                        break;
                }

                fileResult.FileExtension = "xml";

                var document = new XDocument();

                var elements = new XElement("KING_JOURNAAL");
                // De aparte elementen worden ontleed

                var boekingsgangen = new XElement("BOEKINGSGANGEN");
                var boekingsgang = new XElement("BOEKINGSGANG");
                var bgOmschrijving = new XElement("BG_OMSCHRIJVING");
                var bgDefinitief = new XElement("BG_DEFINITIEF");
                var journaalposten = new XElement("JOURNAALPOSTEN");

                var journaalregels = new XElement("JOURNAALREGELS");

                // Rows collected over all DoBookingService calls end up under the single
                // JOURNAALPOST that was built from the first booking.
                foreach (var element in JournalRegelKoppen)
                {
                    journaalregels.Add(element);
                }

                // If no booking has been processed, JOURNAALPOST is null, so this throws and the
                // result comes back invalid. Removing the earlier JOURNAALREGELS stops a repeated
                // CreateFile from nesting the rows twice. JournalRegelKoppen itself is never
                // cleared, so rows accumulate across calls.
                JOURNAALPOST.Elements("JOURNAALREGELS").Remove();
                JOURNAALPOST.Add(journaalregels);

                // After a first call JOURNAALPOST already has a parent, so adding it again inserts
                // a clone.
                journaalposten.Add(JOURNAALPOST);
                boekingsgang.Add(bgOmschrijving);
                boekingsgang.Add(bgDefinitief);


                boekingsgang.Add(journaalposten);
                boekingsgangen.Add(boekingsgang);

                elements.Add(boekingsgangen);

                document.Add(elements);

                // No XML declaration is written, because XDocument.ToString omits it.
                var actualDocument = document.ToString();

                fileResult.Bytes = Encoding.UTF8.GetBytes(actualDocument);

            }
            catch (Exception)
            {
                // Every exception, including a null JOURNAALPOST, ends up as this fixed message
                // without its details.
                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets mis gegaan bij aanmaken van bestand");
            }




            return fileResult;
        }

        protected override Task<Result> DoBookingService(Booking booking)
        {
            var result = new Result
            {
                Valid = true
            };

            // Adds the header row for the relation, followed by one row per booking rule.
            JournalRegelKoppen.AddRange(FileFormatBooking(booking));

            return Task.FromResult(result);
        }

        public void SetBookDate(DateTime? bookDate)
        {
            BookDate = bookDate;
        }

        /// <summary>
        /// Methode op het aan maken van het element wat JR_REKENINGNUMMER heet
        /// </summary>
        /// <param name="relationCode">Het relatienummer die de subadministratie aangeeft</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_REKENINGNUMMER(string relationCode)
        {
            return new XElement("JR_REKENINGNUMMER", relationCode);
        }

        /// <summary>
        /// Methode op het aan maken van het element wat JP_BOEKDATUM heet
        /// </summary>
        /// <param name="invoiceDate">De factuurdatum die 'geformateerd' gaat worden</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJP_BOEKDATUM(DateTime invoiceDate)
        {
            return new XElement("JP_BOEKDATUM", $"{invoiceDate:yyyy-MM-dd}");
        }

        /// <summary>
        /// Methode op het aan maken van het element wat JR_BOEKDATUM heet
        /// </summary>
        /// <param name="invoiceDate">De factuurdatum die 'geformateerd' gaat worden</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_BOEKDATUM(DateTime invoiceDate)
        {
            return new XElement("JR_BOEKDATUM", $"{invoiceDate:yyyy-MM-dd}");
        }

        /// <summary>
        /// Boekingsrichting van de kopregel wordt bepaald en gecreëerd
        /// A.d.h. inkoop of verkoop creeër ik een andere code
        /// </summary>
        /// <param name="bookingtype">BookingType => inkoop of verkoop</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_BOEKZIJDEKopRegel(BookingType bookingtype)
        {
            // The header row books the relation on CRED for purchases and on DEB for every other
            // type.
            var bookSide = bookingtype == BookingType.Purchase ? "CRED" : "DEB";
            return new XElement("JR_BOEKZIJDE", bookSide);
        }

        /// <summary>
        /// Boekingsrichting van de specifieke regel wordt bepaald en gecreëerd
        /// A.d.h. inkoop of verkoop creeër ik een andere code
        /// </summary>
        /// <param name="bookingtype">BookingType => inkoop of verkoop</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_BOEKZIJDERegel(BookingType bookingtype)
        {
            // Rule rows always take the side opposite to the header row.
            var bookSide = bookingtype == BookingType.Purchase ? "DEB" : "CRED";
            return new XElement("JR_BOEKZIJDE", bookSide);
        }

        /// <summary>
        /// Valutacode wordt opgebouwd hier en hij is standaard
        /// </summary>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_VALUTACODE()
        {
            const string valutaCode = "EUR";
            return new XElement("JR_VALUTACODE", valutaCode);
        }

        // Hier wordt het bedrag in een element gestopt
        private static XElement CreateJR_VALUTABEDRAG(decimal price)
        {
            // The amount keeps its sign, and a decimal content value is written in invariant
            // format.
            return new XElement("JR_VALUTABEDRAG", price);
        }

        /// <summary>
        /// De omschrijving wordt aan een element gelinkt en hij is hetzelfde voor de koppen
        /// als voor de specifieke boekingsregels
        /// </summary>
        /// <param name="description">Omschrijving van de boekingsregel</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_OMSCHRIJVING(string description)
        {
            return new XElement("JR_OMSCHRIJVING", description);
        }

        /// <summary>
        /// Creëert het factuurnummer element die standaard is voor alle JR regels
        /// </summary>
        /// <param name="invoiceNumber">Het factuurnummer </param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private static XElement CreateJR_FACTUURNUMMER(string invoiceNumber, BookingType type)
        {
            // A null invoice number gives an empty element instead of leaving the element out.
            return new XElement("JR_FACTUURNUMMER", invoiceNumber ?? "");
        }

        /// <summary>
        /// Creëert de Factuurdatum die standaard is de kop en alle boekingsregels
        /// </summary>
        /// <param name="invoiceDate">De factuurdatum</param>
        /// <returns></returns>
        private static XElement CreateJR_FACTUURDATUM(DateTime invoiceDate)
        {
            return new XElement("JR_FACTUURDATUM", $"{invoiceDate:yyyy-MM-dd}");
        }

        /// <summary>
        /// Maakt het element die aangeeft van hoeveel dozen het gaat
        /// </summary>
        /// <param name="amount">Aantal dozen</param>
        /// <returns></returns>
        private static XElement CreateJR_AANTAL(decimal amount)
        {
            // Rounds to at most two decimals with an invariant dot. For example, 3.456 becomes
            // "3.46" and 2 becomes "2".
            return new XElement("JR_AANTAL", amount.ToString("0.##", CultureInfo.InvariantCulture));
        }

        // De hulpregels worden in een element geplaast
        private XElement CreateHULPREKENING(Btw btw)
        {
            var element = new XElement("HULPREKENING");
            element.Add(new XElement("HULP_SOORT", "BTW"));
            element.Add(new XElement("HULP_BTWCODE", btw.Card));

            // The VAT row takes the same side as the rule rows.
            var bookSide = BookingType == BookingType.Purchase ? "DEB" : "CRED";
            element.Add(new XElement("HULP_BOEKZIJDE", bookSide));

            element.Add(new XElement("HULP_VALUTACODE", "EUR"));
            element.Add(new XElement("HULP_VALUTABEDRAG", btw.Price));

            return element;
        }

        /// <summary>
        /// De journaalregels worden opgebouwd vanuit de bestaande informatie die gegeven is
        /// en het geheel wordt in een element gestopt die een JOURNAALREGEL is
        /// </summary>
        /// <param name="bookingRule">De boekingsregel die gegeven is vanuit de factuur</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private XElement CreateJOURNAALREGEL(BookingRule bookingRule)
        {
            var element = new XElement("JOURNAALREGEL");
            element.Add(CreateJR_REKENINGNUMMER(bookingRule.Ledger));
            element.Add(CreateJR_BOEKZIJDERegel(BookingType));
            // The shared elements are reused across rows. Once one has a parent, each further Add
            // inserts a clone, so every row gets its own copy.
            element.Add(JR_VALUTACODE);
            element.Add(CreateJR_VALUTABEDRAG(bookingRule.PriceExclusive.Value));
            element.Add(JR_OMSCHRIJVING);
            element.Add(JR_FACTUURNUMMER);
            element.Add(JR_FACTUURDATUM);
            element.Add(CreateJR_AANTAL(bookingRule.Amount.Value));

            // Rules without Btw get no HULPREKENING.
            if (bookingRule.Btw != null)
            {
                element.Add(CreateHULPREKENING(bookingRule.Btw));
            }

            return element;
        }

        /// <summary>
        /// Maakt het journaalregel koppeling wat alle informatie bevat van de te registreren factuur en stopt het in een element
        /// </summary>
        /// <param name="booking">De factuur die ontleedt worden</param>
        /// <returns>Geeft een XELement terug voor gebruik door XML bestand</returns>
        private XElement CreateJOURNAALREGELKop(Booking booking)
        {
            var element = new XElement("JOURNAALREGEL");
            element.Add(CreateJR_REKENINGNUMMER(booking.Relation.Code));
            element.Add(CreateJR_BOEKZIJDEKopRegel(BookingType));
            element.Add(JR_VALUTACODE);
            // The header amount and quantity come from the booking's InvoicePrice and Amount, not
            // from a sum over its rules.
            element.Add(CreateJR_VALUTABEDRAG(booking.InvoicePrice.Value));
            element.Add(JR_OMSCHRIJVING);
            element.Add(JR_FACTUURNUMMER);
            element.Add(JR_FACTUURDATUM);
            element.Add(CreateJR_AANTAL(booking.Amount.Value));

            return element;
        }

        /// <summary>
        /// Maakt de journaalregels aan vanuit de informatie gegeven door de eerste factuur en de boekingsregels
        /// onder, die gelinkt zijn aan de eerste factuur
        /// </summary>
        /// <param name="booking">De factuur waarvan de boekingsregels opgebouwd moeten worden in journaalregels</param>
        /// <returns>Geeft een Lijst van XELement terug voor gebruik door XML bestand</returns>
        private List<XElement> CreateJOURNAALRegels(Booking booking)
        {
            var element = new List<XElement>();

            // JOURNAALPOST is built only once, from the first booking. Later bookings'
            // CustomerCard is never used as the day book code. BookDate must be set before that
            // first booking, because a null BookDate throws here.
            if (JOURNAALPOST == null)
            {
                JOURNAALPOST = new XElement("JOURNAALPOST");
                JOURNAALPOST.Add(new XElement("JP_DAGBOEKCODE", booking.CustomerCard));
                JOURNAALPOST.Add(CreateJP_BOEKDATUM(BookDate.Value));
            }

            // The shared elements are rebuilt for each booking, so each booking's rows carry that
            // booking's own description, invoice number and date.
            JR_VALUTACODE = CreateJR_VALUTACODE();
            JR_OMSCHRIJVING = CreateJR_OMSCHRIJVING(booking.Description);
            JR_FACTUURNUMMER =
                CreateJR_FACTUURNUMMER(booking.InvoiceNumber, BookingType);
            // Sales rows use the invoice date, and every other type uses the transaction date.
            JR_FACTUURDATUM = CreateJR_FACTUURDATUM(BookingType == BookingType.Sales ? booking.InvoiceDate.Value : booking.TransactionDate.Value);

            element.Add(CreateJOURNAALREGELKop(booking));

            foreach (var bookingRule in booking.BookingRules)
            {
                element.Add(CreateJOURNAALREGEL(bookingRule));
            }

            return element;
        }

        public System.Threading.Tasks.Task<FileResult> CreateRelationFile(List<Relation> relations)
        {
            // FileName stays null for types other than Sales and Purchase. All work runs
            // synchronously and is returned as a completed task.
            var fileResult = new FileResult { Valid = true, FileExtension = "xml" };

            switch (BookingType)
            {
                case BookingType.Sales:
                    fileResult.FileName = "KingBusiness-deb";
                    break;
                case BookingType.Purchase:
                    fileResult.FileName = "KingBusiness-cred";
                    break;
            }


            try
            {

                var document = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "utf-8", null)
                };

                // Every type other than Sales is written as creditors.
                var elements = BookingType == BookingType.Sales
                        ? new XElement("KING_DEBITEUREN")
                        : new XElement("KING_CREDITEUREN");
                var subElements = BookingType == BookingType.Sales
                        ? new XElement("DEBITEUREN")
                        : new XElement("CREDITEUREN");


                // A null list throws inside the try and yields an invalid result. An empty list
                // gives an empty DEBITEUREN or CREDITEUREN element.
                foreach (var relation in relations)
                {


                    var subElement = BookingType == BookingType.Sales
                        ? new XElement("DEBITEUR")
                        : new XElement("CREDITEUR");

                    subElement.Add(new XElement("NAW_NUMMER", relation.Code));

                    subElement.Add(new XElement("NAW_ZOEKCODE", relation.SearchCode));
                    // Payment condition, VAT code, currency and language are the same for every
                    // relation.
                    subElement.Add(new XElement("NAW_BETALINGSCONDITIE", 1));
                    subElement.Add(new XElement("NAW_VALUTACODE", "Eur"));
                    subElement.Add(new XElement("NAW_BTWCODE", 1));
                    subElement.Add(new XElement("NAW_TAALCODE", "N"));

                    if (!string.IsNullOrEmpty(relation.VatNumber))
                    {
                        // Dots are stripped, so "12.34.56" becomes "123456". The element is left
                        // out when the number is null or empty.
                        subElement.Add(new XElement("NAW_BTWNUMMER", relation.VatNumber.Replace(".", string.Empty)));
                    }

                    var adress = new XElement("NAW_VESTIGINGADRES");

                    // XElement ignores null content, so null address values give empty elements.
                    adress.Add(new XElement("ADR_NAAM1", relation.Name));
                    adress.Add(new XElement("ADR_STRAAT", relation.Street));
                    adress.Add(new XElement("ADR_HUISNUMMER", relation.HouseNumber));
                    adress.Add(new XElement("ADR_POSTCODE", relation.ZipCode));
                    adress.Add(new XElement("ADR_WOONPLAATS", relation.City));
                    adress.Add(new XElement("ADR_LAND", relation.Country));
                    adress.Add(new XElement("ADR_EMAIL", relation.Email));
                    adress.Add(new XElement("ADR_TELEFOON", relation.Telephone));
                    adress.Add(new XElement("ADR_TELEFAX", relation.Fax));

                    subElement.Add(adress);

                    subElements.Add(subElement);
                }

                elements.Add(subElements);
                document.Add(elements);

                // XDocument.ToString omits the declaration, so the utf-8 declaration is prepended
                // by hand, followed by a line break.
                var actualDocument = document.Declaration + "\r\n" + document.ToString();

                fileResult.Bytes = Encoding.UTF8.GetBytes(actualDocument);

            }
            catch (Exception)
            {

                fileResult.Valid = false;
                fileResult.Errors.Add("Er is iets fout gegaan bij aanmaken van klantenbestand");
            }

            return System.Threading.Tasks.Task.FromResult(fileResult);
        }
    }

}
