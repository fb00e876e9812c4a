/*
 * Checks that each supported bookkeeping export format turns the same standard booking into the
 * expected file name, extension and content. Each test builds a sales and a purchase export
 * through the statically imported Bookings helper, passing a format, an optional format config and
 * optional bookings. It then parses the resulting FileResult with Xml, Lines, Sheet or the local
 * Fragments reader and compares fields. Across the formats, the expected values follow from one
 * booking with a debtor total of 171.50: a 100.00 revenue line on 8000 with 21.00 VAT on 1500, and
 * a 50.50 line on 8100 whose VAT card is 1510 with no amount. Purchase exports are expected to
 * mirror sales, usually with flipped signs or swapped debit/credit sides.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using CalvaDor.AccountancyBookingLibrary.Entities;
using CalvaDor.AccountancyBookingLibrary.Services.Configuration;
using Xunit;
using static CalvaDor.AccountancyBookingLibrary.Tests.FileExport;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    /// <summary>
    /// Holds one fact per export format. The ExactGlobeXml fact swaps the thread culture; the
    /// assembly-level attribute disables test parallelization, so that swap cannot leak into a fact
    /// running at the same time.
    /// </summary>
    public class BookingFileTests
    {
        /// <summary>
        /// The cash format writes R301 rows with no single root element, so it is read through
        /// Fragments; Single() asserts that exactly one top-level fragment was written for the one
        /// booking.
        /// </summary>
        [Fact]
        public async Task CashXml()
        {
            var sales = await Bookings(SoftwareService.cashfile, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.cashfile, BookingType.Purchase);

            AssertName(sales, "Cash", "xml");
            // Expects four rows: the debtor line, the two revenue lines and one VAT line. The
            // fourth row carries 1500, so the zero VAT on 1510 gets no row here.
            var rows = Fragments(sales).Single().Elements("R301").ToList();
            Assert.Equal(4, rows.Count);
            Assert.Equal("DEB001", rows[0].Element("F101").Value);
            // The date 2026-03-14 is expected in yyMMdd form, giving 260314.
            Assert.Equal("260314", rows[0].Element("F302").Value);
            // The signed amounts balance to zero: 171.50 - 100.00 - 50.50 - 21.00 = 0. The
            // purchase rows below expect every sign flipped.
            Assert.Equal("171.50", rows[0].Element("F307").Value);
            Assert.Equal("-100.00", rows[1].Element("F307").Value);
            Assert.Equal("-50.50", rows[2].Element("F307").Value);
            Assert.Equal("1500", rows[3].Element("F201").Value);
            Assert.Equal("-21.00", rows[3].Element("F307").Value);

            var purchaseRows = Fragments(purchase).Single().Elements("R301").ToList();
            Assert.Equal("-171.50", purchaseRows[0].Element("F307").Value);
            Assert.Equal("100.00", purchaseRows[1].Element("F307").Value);
            Assert.Equal("21.00", purchaseRows[3].Element("F307").Value);
        }

        /// <summary>
        /// Passing two explicit bookings replaces the default one, and the second uses debtor
        /// DEB002 so that the test can tell the two blocks apart.
        /// </summary>
        [Fact]
        public async Task SnelstartCsv()
        {
            var sales = await Bookings(SoftwareService.Snelstart_CSV_FileService, BookingType.Sales, null, TestBookings.Create("F2026-001"), TestBookings.Create("F2026-002", "DEB002"));
            var purchase = await Bookings(SoftwareService.Snelstart_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "SNELSTART_JP_Verkoop", "csv");
            var lines = Lines(sales);
            // 11 lines are one header plus five lines per booking: debtor 1300, revenue 8000, VAT
            // 1500, revenue 8100 and the zero VAT on 1510. That is 1 + 2 × 5.
            Assert.Equal(11, lines.Length);
            // The header has no trailing separator, while every data line below ends with a
            // semicolon.
            Assert.Equal("fldDagboek;fldBoekingcode;fldDatum;fldGrootboeknummer;fldDebet;fldCredit;fldVolgnummer;fldOmschrijving;fldRelatiecode;fldFactuurnummer", lines[0]);
            Assert.Equal("1300;F2026-001;2026-03-14;1300;171.50;0;F2026-001;Levering wijn F2026-001;DEB001;F2026-001;", lines[1]);
            Assert.Equal("1300;F2026-001;2026-03-14;8000;0;100.00;F2026-001;Levering wijn F2026-001;DEB001;F2026-001;", lines[2]);
            Assert.Equal("1300;F2026-001;2026-03-14;1500;0;21.00;F2026-001;Levering wijn F2026-001;DEB001;F2026-001;", lines[3]);
            // Index 6 is the first line of the second booking, after the header and the five lines
            // of the first.
            Assert.Equal("1300;F2026-002;2026-03-14;1300;171.50;0;F2026-002;Levering wijn F2026-002;DEB002;F2026-002;", lines[6]);

            AssertName(purchase, "SNELSTART_JP_Inkoop", "csv");
            Assert.Equal("1300;F2026-001;2026-03-14;1300;0;171.50;F2026-001;Levering wijn F2026-001;DEB001;F2026-001;", Lines(purchase)[1]);
            // Index 4 is the 8100 revenue line: header 0, debtor 1, 8000 2, VAT 3. For purchases
            // it moves from the credit column to the debit column.
            Assert.Equal("1300;F2026-001;2026-03-14;8100;50.50;0;F2026-001;Levering wijn F2026-001;DEB001;F2026-001;", Lines(purchase)[4]);

            // A semicolon in the description would split the field in this semicolon-separated
            // format, so the export is expected to replace it with a comma.
            var semicolon = TestBookings.Create("F2026-003");
            semicolon.Description = "Levering wijn; fust retour";
            var line = Lines(await Bookings(SoftwareService.Snelstart_CSV_FileService, BookingType.Sales, null, semicolon))[1];
            Assert.Equal("1300;F2026-003;2026-03-14;1300;171.50;0;F2026-003;Levering wijn, fust retour;DEB001;F2026-003;", line);
        }

        [Fact]
        public async Task SnelstartExcel()
        {
            // Uses the same column layout as the semicolon CSV facts, but reads it as a worksheet
            // where each row is a string array. The fixed-point amounts and the zero are expected
            // as text.
            var sales = await Bookings(SoftwareService.Snelstart_Excel_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Snelstart_Excel_FileService, BookingType.Purchase);

            AssertName(sales, "SNELSTART_JP_Verkoop", "xlsx");
            var rows = Sheet(sales);
            // Six rows are the header plus the same five lines per booking as in the CSV variant.
            Assert.Equal(6, rows.Count);
            Assert.Equal("fldDagboek", rows[0][0]);
            Assert.Equal("fldFactuurnummer", rows[0][9]);
            Assert.Equal(new[] { "1300", "F2026-001", "2026-03-14", "1300", "171.50", "0", "F2026-001", "Levering wijn F2026-001", "DEB001", "F2026-001" }, rows[1]);
            // Skip(3).Take(3) selects the ledger, debit and credit columns. The sales revenue line
            // is credit 100.00.
            Assert.Equal(new[] { "8000", "0", "100.00" }, rows[2].Skip(3).Take(3));

            AssertName(purchase, "SNELSTART_JP_Inkoop", "xlsx");
            Assert.Equal(new[] { "1300", "0", "171.50" }, Sheet(purchase)[1].Skip(3).Take(3));
            // For purchases, the 8000 line moves to debit 100.00 and the debtor line moves to
            // credit.
            Assert.Equal(new[] { "8000", "100.00", "0" }, Sheet(purchase)[2].Skip(3).Take(3));

            // With BookNumber null, the booking code and sequence columns are expected empty,
            // while the invoice number column still shows F2026-003. That column therefore comes
            // from a different booking field.
            var withoutBookNumber = TestBookings.Create("F2026-003");
            withoutBookNumber.BookNumber = null;
            var row = Sheet(await Bookings(SoftwareService.Snelstart_Excel_FileService, BookingType.Sales, null, withoutBookNumber))[1];
            Assert.Equal(new[] { "1300", "", "2026-03-14", "1300", "171.50", "0", "", "Levering wijn F2026-003", "DEB001", "F2026-003" }, row);
        }

        [Fact]
        public async Task ExactOnlineXml()
        {
            // UseVatLine is set for both the sales and the purchase runs. The final check of this
            // fact repeats the sales run without any config.
            var config = new ExactOnlineFileServiceConfig { UseVatLine = true };
            var sales = await Bookings(SoftwareService.ExactOnline_XML_FileService, BookingType.Sales, config);
            var purchase = await Bookings(SoftwareService.ExactOnline_XML_FileService, BookingType.Purchase, config);

            AssertName(sales, "ExactOnlineVk", "xml");
            var transaction = Xml(sales).Descendants("GLTransaction").Single();
            Assert.Equal("F2026-001", transaction.Attribute("entry").Value);
            Assert.Equal("70", transaction.Element("Journal").Attribute("code").Value);
            // Period number 3 matches the March date of 2026-03-14.
            Assert.Equal("3", transaction.Element("FinPeriod").Attribute("number").Value);
            Assert.Equal("Utrecht", transaction.Element("Account").Element("Address").Element("City").Value);
            var lines = transaction.Elements("GLTransactionLine").ToList();
            // The debtor line is 0 and the revenue lines count up from 1. Both VAT lines share the
            // fixed number 9999.
            Assert.Equal(new[] { "0", "1", "2", "9999", "9999" }, lines.Select(l => l.Attribute("line").Value));
            Assert.Equal("2026-03-14", lines[0].Element("Date").Value);
            // In this format, sales revenue and VAT amounts are expected to be positive, like the
            // debtor total. Compare the negated values in the variant format below.
            Assert.Equal(new[] { "171.50", "100.00", "50.50", "21.00", "0" }, lines.Select(l => l.Element("Amount").Element("Value").Value));
            // VAT type O is expected on sales and A on purchases.
            Assert.Equal("O", lines[3].Element("VATType").Value);

            AssertName(purchase, "ExactOnlineIk", "xml");
            var purchaseLines = Xml(purchase).Descendants("GLTransactionLine").ToList();
            Assert.Equal(new[] { "-171.50", "-100.00", "-50.50", "-21.00", "0" }, purchaseLines.Select(l => l.Element("Amount").Element("Value").Value));
            Assert.Equal("A", purchaseLines[3].Element("VATType").Value);

            // Without a config the sales run still writes two 9999 VAT lines, so for this booking
            // the flag does not change the VAT line count.
            var withoutConfig = await Bookings(SoftwareService.ExactOnline_XML_FileService, BookingType.Sales);
            Assert.Equal(2, Xml(withoutConfig).Descendants("GLTransactionLine").Count(l => l.Attribute("line").Value == "9999"));
        }

        [Fact]
        public async Task ExactOnlineMdlXml()
        {
            var sales = await Bookings(SoftwareService.ExactOnline_MDL_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.ExactOnline_MDL_XML_FileService, BookingType.Purchase);

            AssertName(sales, "ExactOnlineVk", "xml");
            var lines = Xml(sales).Descendants("GLTransactionLine").ToList();
            Assert.Equal("DEB001", lines[0].Element("Account").Attribute("code").Value);
            Assert.Equal("2026-03-14", lines[0].Element("Date").Value);
            Assert.Equal("171.50", lines[0].Element("Amount").Element("Value").Value);
            Assert.Equal("-100.00", lines[1].Element("Amount").Element("Value").Value);
            // Filters the VAT lines by the 9999 number and reads their ledger codes. They should
            // be 1500 and then 1510, in the order of the booking rules.
            Assert.Equal(new[] { "1500", "1510" }, lines.Where(l => l.Attribute("line").Value == "9999").Select(l => l.Element("GLAccount").Attribute("code").Value));

            AssertName(purchase, "ExactOnlineIk", "xml");
            var purchaseLines = Xml(purchase).Descendants("GLTransactionLine").ToList();
            Assert.Equal("-171.50", purchaseLines[0].Element("Amount").Element("Value").Value);
            Assert.Equal("100.00", purchaseLines[1].Element("Amount").Element("Value").Value);
        }

        [Fact]
        public async Task ExactOnlineDorvinixXml()
        {
            var config = new ExactOnlineFileServiceConfig { UseVatLine = true };
            var sales = await Bookings(SoftwareService.ExactOnline_Dorvinix_XML_FileService, BookingType.Sales, config);
            var purchase = await Bookings(SoftwareService.ExactOnline_Dorvinix_XML_FileService, BookingType.Purchase, config);

            AssertName(sales, "ExactOnlineVk", "xml");
            var transaction = Xml(sales).Descendants("GLTransaction").Single();
            Assert.Equal("DEB001", transaction.Element("Account").Attribute("code").Value);
            var lines = transaction.Elements("GLTransactionLine").ToList();
            Assert.Equal(new[] { "171.50", "-100.00", "-50.50", "-21.00", "0" }, lines.Select(l => l.Element("Amount").Element("Value").Value));
            Assert.Equal("21", lines[1].Element("ForeignAmount").Element("VATPercentage").Value);
            Assert.Equal("-21.00", lines[1].Element("ForeignAmount").Element("VATAmount").Value);
            Assert.Equal("A", lines[3].Element("VATType").Value);

            AssertName(purchase, "ExactOnlineIk", "xml");
            var purchaseLines = Xml(purchase).Descendants("GLTransactionLine").ToList();
            Assert.Equal(new[] { "-171.50", "100.00", "50.50", "21.00", "0" }, purchaseLines.Select(l => l.Element("Amount").Element("Value").Value));
            Assert.Equal("O", purchaseLines[3].Element("VATType").Value);

            var withoutConfig = await Bookings(SoftwareService.ExactOnline_Dorvinix_XML_FileService, BookingType.Sales);
            Assert.Equal(2, Xml(withoutConfig).Descendants("GLTransactionLine").Count(l => l.Attribute("line").Value == "9999"));

            var withoutVatData = TestBookings.Create("F2026-002");
            // Replaces the second rule's VAT with one that has only a card. ElementAt(2) is that
            // rule's line: debtor 0, first rule 1, second rule 2. The expected output then drops
            // the Amount/VAT element and writes a VATAmount of 0.
            withoutVatData.BookingRules[1].Btw = new Btw { Card = "1510" };
            var line = Xml(await Bookings(SoftwareService.ExactOnline_Dorvinix_XML_FileService, BookingType.Sales, config, withoutVatData)).Descendants("GLTransactionLine").ElementAt(2);
            Assert.Null(line.Element("Amount").Element("VAT"));
            Assert.Equal("0", line.Element("ForeignAmount").Element("VATAmount").Value);
        }

        [Fact]
        public async Task AbabXml()
        {
            // Most of the config values appear directly in the output: ADM1 in the file name and
            // ADMIN element, the collection accounts as acct_nr of the relation rows, and the
            // object codes as BUSOBJ values.
            var config = new AbabFileServiceConfig
            {
                CodeAdministration = "ADM1", CodeApplication = "CALVADOR", VersionApplication = "1.0",
                CollectionAccountDebtor = "1300", CollectionAccountCreditor = "1600",
                ObjectCodeDebitor = "DEB", ObjectCodeCreditor = "CRED", ObjectCodeJournalEntries = "DJ"
            };
            var sales = await Bookings(SoftwareService.Abab_XML_FileService, BookingType.Sales, config, TestBookings.Create("F2026-001"), TestBookings.Create("F2026-002"));
            var purchase = await Bookings(SoftwareService.Abab_XML_FileService, BookingType.Purchase, config);

            // StartsWith is used because the file name continues after the administration code, so
            // only the prefix is pinned.
            Assert.StartsWith("AbabVk_ADM1_", sales.FileName);
            Assert.Equal("xml", sales.FileExtension);
            var document = Xml(sales);
            Assert.Equal("ADM1", document.Descendants("ADMIN").Single().Value);
            // Both bookings use DEB001, and Single() expects one relation row for that debtor, not
            // one per booking.
            var relation = document.Descendants("EBUSTRNRQ").Where(e => e.Element("BUSOBJ").Value == "DEB").Single();
            Assert.Equal("1300", relation.Element("ROWMODRQ").Element("acct_nr").Value);
            var entries = document.Descendants("EBUSTRNRQ").Where(e => e.Element("BUSOBJ").Value == "DJ").ToList();
            // Expects one journal entry per booking, so two in total.
            Assert.Equal(2, entries.Count);
            var entry = entries[0].Element("ROWMODRQ");
            Assert.Equal("70", entries[0].Element("BUSOBJ").Attribute("KEY").Value);
            Assert.Equal("3", entry.Element("period").Value);
            // The transaction date is expected to be 2026-03-15, not the 2026-03-14 invoice date
            // that other formats write.
            Assert.Equal("2026-03-15", entry.Element("trn_date").Value);
            // The target balance 171.50 is the entry total. Its DJ_LINE children carry the
            // exclusive amounts 100.00 and 50.50 with their VAT 21.00 and 0.
            Assert.Equal("171.50", entry.Element("tgt_bal").Value);
            Assert.Equal(new[] { "100.00", "50.50" }, entry.Elements("DJ_LINE").Select(l => l.Element("amount").Value));
            Assert.Equal(new[] { "21.00", "0" }, entry.Elements("DJ_LINE").Select(l => l.Element("vat_amt").Value));

            Assert.StartsWith("AbabIk_ADM1_", purchase.FileName);
            // For purchases, the creditor object code selects the relation row and its account is
            // the creditor collection account 1600.
            Assert.Equal("1600", Xml(purchase).Descendants("EBUSTRNRQ").First(e => e.Element("BUSOBJ").Value == "CRED").Element("ROWMODRQ").Element("acct_nr").Value);
        }

        [Fact]
        public async Task ExactGlobeXml()
        {
            var sales = await Bookings(SoftwareService.ExactGlobe_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.ExactGlobe_XML_FileService, BookingType.Purchase);

            AssertName(sales, "ExactGlobeVk", "xml");
            // Only the two revenue rules become FinEntryLine elements. The debtor total and VAT
            // are not separate lines: the VAT is given as a code on each line's Amount.
            var entry = Xml(sales).Descendants("GLEntry").Single();
            Assert.Equal("V", entry.Element("Journal").Attribute("type").Value);
            Assert.Equal("1300", entry.Element("Journal").Element("GLAccount").Attribute("code").Value);
            var lines = entry.Elements("FinEntryLine").ToList();
            Assert.Equal(2, lines.Count);
            Assert.Equal("DEB001", lines[0].Element("Debtor").Attribute("code").Value);
            Assert.Equal("2026-03-14", lines[0].Element("Date").Value);
            Assert.Equal("3", lines[0].Element("FinPeriod").Attribute("number").Value);
            Assert.Equal("100.00", lines[0].Element("Amount").Element("Debit").Value);
            // Credit is written as 0.00 with two decimals. The Cash-style and CSV formats instead
            // write a bare 0 for an empty side.
            Assert.Equal("0.00", lines[0].Element("Amount").Element("Credit").Value);
            Assert.Equal("2", lines[0].Element("Amount").Element("VAT").Attribute("code").Value);
            Assert.Equal("50.50", lines[1].Element("Amount").Element("Debit").Value);

            AssertName(purchase, "ExactGlobeIk", "xml");
            var purchaseEntry = Xml(purchase).Descendants("GLEntry").Single();
            // Purchases switch the journal type from V to I, and the relation element from Debtor
            // to Creditor.
            Assert.Equal("I", purchaseEntry.Element("Journal").Attribute("type").Value);
            Assert.Equal("DEB001", purchaseEntry.Element("FinEntryLine").Element("Creditor").Attribute("code").Value);

            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Switches the thread culture to nl-NL, whose decimal separator is a comma. The
            // Quantity check then proves the export formats 1.5 independent of culture. The
            // finally block restores the saved culture even when an assertion throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("nl-NL");
            try
            {
                // Builds the service straight from the factory and books through it, not through
                // the Bookings helper. The file it creates is expected to have FinPeriod without a
                // number attribute.
                var withoutPeriod = BookingServiceFactory.Create(SoftwareService.ExactGlobe_XML_FileService);
                var booking = TestBookings.Create("F2026-002");
                booking.BookingRules[0].Amount = 1.5m;
                Assert.True((await withoutPeriod.Book(booking)).Valid);
                // The file is taken by casting the booking service to IFileService and calling
                // CreateFile after Book has returned a valid result.
                var line = Xml(((Interfaces.IFileService)withoutPeriod).CreateFile()).Descendants("FinEntryLine").First();
                Assert.Null(line.Element("FinPeriod").Attribute("number"));
                // Setting Amount on the first rule to 1.5m must appear as 1.5 under the nl-NL
                // culture, not as 1,5.
                Assert.Equal("1.5", line.Element("Quantity").Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task KingBusinessSoftwareXml()
        {
            var sales = await Bookings(SoftwareService.KingBusinessSoftware_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.KingBusinessSoftware_XML_FileService, BookingType.Purchase);

            AssertName(sales, "KingBusiness-vk", "xml");
            var post = Xml(sales).Descendants("JOURNAALPOST").Single();
            // The journal post date 2026-03-31 differs from the 2026-03-14 invoice date that each
            // line carries in JR_FACTUURDATUM.
            Assert.Equal("2026-03-31", post.Element("JP_BOEKDATUM").Value);
            var lines = post.Descendants("JOURNAALREGEL").ToList();
            // Three lines: the debtor line on DEB001 and the two revenue ledgers. The VAT has no
            // line of its own and is expected inside the 8000 line's HULPREKENING as 21.00.
            Assert.Equal(new[] { "DEB001", "8000", "8100" }, lines.Select(l => l.Element("JR_REKENINGNUMMER").Value));
            Assert.Equal(new[] { "DEB", "CRED", "CRED" }, lines.Select(l => l.Element("JR_BOEKZIJDE").Value));
            Assert.Equal(new[] { "171.50", "100.00", "50.50" }, lines.Select(l => l.Element("JR_VALUTABEDRAG").Value));
            Assert.Equal("2026-03-14", lines[0].Element("JR_FACTUURDATUM").Value);
            Assert.Equal("21.00", lines[1].Element("HULPREKENING").Element("HULP_VALUTABEDRAG").Value);

            AssertName(purchase, "KingBusiness-ik", "xml");
            // Purchases swap every booking side: the relation line becomes CRED and the revenue
            // lines DEB.
            Assert.Equal(new[] { "CRED", "DEB", "DEB" }, Xml(purchase).Descendants("JOURNAALREGEL").Select(l => l.Element("JR_BOEKZIJDE").Value));
        }

        [Fact]
        public async Task KingWijntjesXml()
        {
            var sales = await Bookings(SoftwareService.KingWijntjes_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.KingWijntjes_XML_FileService, BookingType.Purchase);

            AssertName(sales, "KingWijntjes-vk", "xml");
            var post = Xml(sales).Descendants("JOURNAALPOST").Single();
            Assert.Equal("VERKOOP", post.Element("JP_DAGBOEKCODE").Value);
            Assert.Equal("2026-03-31", post.Element("JP_BOEKDATUM").Value);
            // This variant nests the rule lines inside one head line. The head holds the debtor,
            // the 171.50 total and its own booking date 2026-03-15, under a post dated 2026-03-31.
            var head = post.Descendants("JOURNAALREGELKOP").Single();
            Assert.Equal("DEB001", head.Element("JR_REKENINGNUMMER").Value);
            Assert.Equal("DEB", head.Element("JR_BOEKZIJDE").Value);
            Assert.Equal("171.50", head.Element("JR_VALUTABEDRAG").Value);
            Assert.Equal("2026-03-15", head.Element("JR_BOEKDATUM").Value);
            var lines = head.Elements("JOURNAALREGEL").ToList();
            Assert.Equal(new[] { "CRED", "CRED" }, lines.Select(l => l.Element("JR_BOEKZIJDE").Value));
            Assert.Equal(new[] { "100.00", "50.50" }, lines.Select(l => l.Element("JR_VALUTABEDRAG").Value));

            AssertName(purchase, "KingWijntjes-ik", "xml");
            var purchaseHead = Xml(purchase).Descendants("JOURNAALREGELKOP").Single();
            Assert.Equal("INKOOP", Xml(purchase).Descendants("JP_DAGBOEKCODE").Single().Value);
            Assert.Equal("CRED", purchaseHead.Element("JR_BOEKZIJDE").Value);
            // Purchases reverse both the head side and the nested line side, and the journal code
            // changes from VERKOOP to INKOOP.
            Assert.Equal("DEB", purchaseHead.Element("JOURNAALREGEL").Element("JR_BOEKZIJDE").Value);
        }

        [Fact]
        public async Task TwinfieldExcel()
        {
            var sales = await Bookings(SoftwareService.Twinfield_Excel_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Twinfield_Excel_FileService, BookingType.Purchase);

            AssertName(sales, "Twinfield_Vrk", "xlsx");
            var rows = Sheet(sales);
            // Four rows are the header, the debtor line and the two revenue lines. VAT appears
            // only as a code in the btwcode column (index 13).
            Assert.Equal(4, rows.Count);
            Assert.Equal("code", rows[0][0]);
            Assert.Equal("btwcode", rows[0][13]);
            // Date 2026-03-14 becomes 20260314 and the period becomes 2026/3. The debtor line has
            // amount 171.50 on the debit side.
            Assert.Equal(new[] { "70", "EUR", "20260314", "2026/3", "F2026-001", "", "F2026-001", "1300", "DEB001", "", "171.50", "debit", "Levering wijn F2026-001" }, rows[1].Take(13));
            // Columns 7 to 13 of the 8000 row: ledger, two empty columns, the exclusive 100.00,
            // the credit side, the description and VAT code 1500.
            Assert.Equal(new[] { "8000", "", "", "100.00", "credit", "Levering wijn F2026-001", "1500" }, rows[2].Skip(7).Take(7));

            AssertName(purchase, "Twinfield_Ik", "xlsx");
            // For purchases, column 11 flips, so the debtor row is credit and the revenue row is
            // debit.
            Assert.Equal("credit", Sheet(purchase)[1][11]);
            Assert.Equal("debit", Sheet(purchase)[2][11]);
        }

        [Fact]
        public async Task VismaEaccountingCsv()
        {
            // Turns F2026-002 into a credit note by negating each rule's exclusive price and VAT
            // price.
            var credit = TestBookings.Create("F2026-002");
            credit.BookingRules.ForEach(r => { r.PriceExclusive = -r.PriceExclusive; r.Btw.Price = -r.Btw.Price; });
            var sales = await Bookings(SoftwareService.VismaEaccounting_CSV_FileService, BookingType.Sales, null, TestBookings.Create("F2026-001"), credit);
            var purchase = await Bookings(SoftwareService.VismaEaccounting_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "Verkoop", "csv");
            var lines = Lines(sales);
            Assert.Equal("DebiteurNummer;FactuurNummer;FactuurDatum;Omschrijving;RekeningNummer;Debet;Credit;", lines[0]);
            // One line per revenue rule with the VAT folded in: 100.00 + 21.00 = 121.00. A
            // positive sale lands in the Credit column, which is the last one, leaving Debet
            // empty.
            Assert.Equal("DEB001;F2026-001;14-03-2026;Levering wijn F2026-001;8000;;121.00", lines[1]);
            Assert.Equal("DEB001;F2026-001;14-03-2026;Levering wijn F2026-001;8100;;50.50", lines[2]);
            // The negated credit note moves the same 121.00 into the Debet column, unsigned. The
            // header ends with a semicolon, but data lines end without one.
            Assert.Equal("DEB001;F2026-002;14-03-2026;Levering wijn F2026-002;8000;121.00;", lines[3]);

            AssertName(purchase, "Inkoop", "csv");
            // The purchase file is expected to have the header plus the two rule lines.
            Assert.Equal(3, Lines(purchase).Length);
        }

        [Fact]
        public async Task TsAgroCsv()
        {
            var sales = await Bookings(SoftwareService.TsAgro_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.TsAgro_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "FMUTAVRK", "csv");
            var lines = Lines(sales);
            Assert.Equal(3, lines.Length);
            // 2026-03-14 is written as ddMMyy, 140326, and the period is 3. For sales the debtor
            // code is the tenth field; for purchases it moves one field right, into the creditor
            // position.
            Assert.StartsWith("0,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"\",\"DEB001\",\"\",\"\",171.50,", lines[0]);
            Assert.StartsWith("1,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8000\",\"\",\"\",\"\",100.00,", lines[1]);
            // The VAT code and amount 1500 and 21.00 follow later on the 8000 line, so only their
            // presence is checked.
            Assert.Contains(",\"1500\",21.00,", lines[1]);
            Assert.StartsWith("2,\"V\",", lines[2]);

            AssertName(purchase, "FMUTAINK", "csv");
            Assert.StartsWith("0,\"I\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"\",\"\",\"DEB001\",\"\",171.50,", Lines(purchase)[0]);
        }

        [Fact]
        public async Task YobXml()
        {
            var sales = await Bookings(SoftwareService.Yob_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Yob_XML_FileService, BookingType.Purchase);

            AssertName(sales, "Yob-vk", "xml");
            // One transact element per revenue rule, each with its own VAT code and amount. The
            // amount is the inclusive total, 100.00 + 21.00 = 121.00 for the 8000 rule.
            var lines = Xml(sales).Root.Elements("transact").ToList();
            Assert.Equal(new[] { "8000", "8100" }, lines.Select(l => l.Element("acct_nr").Value));
            Assert.Equal("1300", lines[0].Element("dj_code").Value);
            Assert.Equal("3", lines[0].Element("period").Value);
            // The invoice date is expected as 2026-03-15, not the 2026-03-14 booking date.
            Assert.Equal("2026-03-15", lines[0].Element("inv_date").Value);
            Assert.Equal("1500", lines[0].Element("vat_code").Value);
            Assert.Equal("21.00", lines[0].Element("vat_amt").Value);
            Assert.Equal(new[] { "121.00", "50.50" }, lines.Select(l => l.Element("amount").Value));

            AssertName(purchase, "Yob-ik", "xml");
            Assert.Equal(2, Xml(purchase).Root.Elements("transact").Count());
        }

        [Fact]
        public async Task AfasCsv()
        {
            var sales = await Bookings(SoftwareService.Afas_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Afas_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "Verkoop", "csv");
            var lines = Lines(sales);
            // Five lines: the header, the debtor line, 8000, the 1500 VAT line and 8100. The zero
            // VAT on 1510 gets no line of its own.
            Assert.Equal(5, lines.Length);
            Assert.StartsWith("\"Rekeningnummer\";\"Deb/Cre nr\";", lines[0]);
            // Text fields are quoted and amounts are not. The debtor line takes the relation's
            // name before the invoice number as its description, and has an empty VAT code and a
            // trailing flag of 0, where rule lines have 1.
            Assert.Equal("\"\";\"DEB001\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Wijnhandel De Kurk F2026-001\";171.50;0;\"\";0;", lines[1]);
            Assert.Equal("\"8000\";\"\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";0;100.00;\"2\";1;", lines[2]);
            Assert.Equal("\"1500\";\"\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";0;21.00;\"2\";1;", lines[3]);
            // The 8100 rule keeps VAT code 0, which marks that no VAT is charged on it.
            Assert.Equal("\"8100\";\"\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";0;50.50;\"0\";1;", lines[4]);

            AssertName(purchase, "Inkoop", "csv");
            // For purchases the debtor line keeps the booking description instead of the relation
            // name, and its 171.50 moves to the second amount column.
            Assert.Equal("\"\";\"DEB001\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";0;171.50;\"\";0;", Lines(purchase)[1]);
            Assert.Equal("\"8000\";\"\";\"14-03-2026\";\"14-03-2026\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";100.00;0;\"2\";1;", Lines(purchase)[2]);
        }

        [Fact]
        public async Task ReeleezeeSoftwareXml()
        {
            // Unlike the other facts, this format is selected by a member without the FileService
            // suffix.
            var sales = await Bookings(SoftwareService.Reeleezee, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Reeleezee, BookingType.Purchase);

            AssertName(sales, "Reeleezee-vk", "xml");
            var invoices = Xml(sales).Root.Elements("SalesInvoice").ToList();
            // Each revenue rule becomes its own SalesInvoice with its exclusive price.
            // PriceIncudeVat is 0 to match, and the misspelling of that element name is what the
            // assertion expects.
            Assert.Equal(2, invoices.Count);
            Assert.Equal("2026-03-14", invoices[0].Element("Header").Element("DocumentDate").Value);
            Assert.Equal(new[] { "100.00", "50.50" }, invoices.Select(i => i.Element("Header").Element("Price").Value));
            Assert.Equal("0", invoices[0].Element("Header").Element("PriceIncudeVat").Value);
            Assert.Equal("DEB001", invoices[0].Element("Customer").Element("ID").Value);

            AssertName(purchase, "Reeleezee-ik", "xml");
            // Only the count of the purchase root's children is checked, not their element name.
            Assert.Equal(2, Xml(purchase).Root.Elements().Count());
        }

        [Fact]
        public async Task ExactCsv()
        {
            var sales = await Bookings(SoftwareService.Exact_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Exact_CSV_FileService, BookingType.Purchase);

            // The same 140326 date and field layout as the TsAgro fact, but here every rule line
            // is numbered 1 (see the purchase index 2 below) instead of counting up.
            AssertName(sales, "FMUTAVRK", "csv");
            var lines = Lines(sales);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("0,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"\",\"DEB001\",\"\",\"\",171.50,", lines[0]);
            Assert.StartsWith("1,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8000\",\"\",\"\",\"\",100.00,", lines[1]);
            Assert.Contains(",\"1500\",21.00,", lines[1]);

            AssertName(purchase, "FMUTAINK", "csv");
            Assert.StartsWith("0,\"I\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"\",\"\",\"DEB001\",\"\",171.50,", Lines(purchase)[0]);
            // Lines(purchase)[2] is the 8100 rule, and its first field is 1, not 2.
            Assert.StartsWith("1,\"I\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8100\",\"\",\"\",\"\",50.50,", Lines(purchase)[2]);
        }

        [Fact]
        public async Task ExactInclusiveBtwCsv()
        {
            // Same layout as the plain Exact CSV, except that rule amounts include VAT: 8000 shows
            // 121.00 = 100.00 + 21.00, and 8100 stays 50.50 because its VAT is zero.
            var sales = await Bookings(SoftwareService.Exact_Inc_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Exact_Inc_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "FMUTAVRK", "csv");
            Assert.StartsWith("1,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8000\",\"\",\"\",\"\",121.00,", Lines(sales)[1]);
            Assert.StartsWith("1,\"V\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8100\",\"\",\"\",\"\",50.50,", Lines(sales)[2]);

            AssertName(purchase, "FMUTAINK", "csv");
            Assert.StartsWith("1,\"I\",\"1300\",\"3\",\"\",\"F2026-001\",\"Levering wijn F2026-001\",\"140326\",\"8000\",\"\",\"\",\"\",121.00,", Lines(purchase)[1]);
        }

        [Fact]
        public async Task ExactDorvinixCsv()
        {
            var sales = await Bookings(SoftwareService.Exact_Dorvinix_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Exact_Dorvinix_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "FMUTAVRK", "csv");
            var lines = Lines(sales);
            Assert.Equal(3, lines.Length);
            // Same fields as the comma variant, but separated by semicolons.
            Assert.StartsWith("0;\"V\";\"1300\";\"3\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";\"140326\";\"\";\"DEB001\";\"\";\"\";171.50;", lines[0]);
            Assert.StartsWith("1;\"V\";\"1300\";\"3\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";\"140326\";\"8000\";\"\";\"\";\"\";100.00;", lines[1]);
            // The VAT code 1500 is followed by an empty field, so this variant writes no VAT
            // amount at that position.
            Assert.Contains(";\"1500\";;", lines[1]);

            AssertName(purchase, "FMUTAINK", "csv");
            Assert.StartsWith("0;\"I\";\"1300\";\"3\";\"\";\"F2026-001\";\"Levering wijn F2026-001\";\"140326\";\"\";\"\";\"DEB001\";\"\";171.50;", Lines(purchase)[0]);
        }

        [Fact]
        public async Task AfasCompaxoCsv()
        {
            var sales = await Bookings(SoftwareService.Afas_Compaxo_CSV_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Afas_Compaxo_CSV_FileService, BookingType.Purchase);

            AssertName(sales, "JPVERK", "csv");
            Assert.Equal(new[]
            {
                "JAAR;PER#;BKDAT;ADMIN;BKS#;FAC#;DAGB;TYPR;REK#;BEDRD;BEDRC;BTWC;OMS;KOSP;",
                "Jaar;Periode;Boekingsdatum;Administratie;Boekstuknummer;Factuurnummer;Dagboek;Type rekening;Rekeningnummer;Bedrag Debet;Bedrag Credit;BTW Code;Omschrijving;Kostenplaat;",
                "2026;3;14032026;5;7;26-001;70;D;DEB001;171.50;0;;;",
                "2026;3;14032026;5;7;26-001;70;G;1500;0;21.00;2;Levering wijn F2026-001;",
                "2026;3;14032026;5;7;26-001;70;G;8000;0;100.00;2;Levering wijn F2026-001;",
                "2026;3;14032026;5;7;26-001;70;G;8100;0;50.50;0;Levering wijn F2026-001;"
            }, Lines(sales));

            AssertName(purchase, "JPINK", "csv");
            // Purchases switch the debtor type to C and move every amount to the other column.
            // Skip(2) passes over both header lines.
            Assert.Equal(new[]
            {
                "2026;3;14032026;5;7;26-001;70;C;DEB001;0;171.50;;;",
                "2026;3;14032026;5;7;26-001;70;G;1500;21.00;0;2;Levering wijn F2026-001;",
                "2026;3;14032026;5;7;26-001;70;G;8000;100.00;0;2;Levering wijn F2026-001;",
                "2026;3;14032026;5;7;26-001;70;G;8100;50.50;0;0;Levering wijn F2026-001;"
            }, Lines(purchase).Skip(2));
        }

        [Fact]
        public async Task MuisXml()
        {
            var sales = await Bookings(SoftwareService.Muis_XML_FileService, BookingType.Sales);
            var purchase = await Bookings(SoftwareService.Muis_XML_FileService, BookingType.Purchase);

            AssertName(sales, "Muis-vk", "xml");
            // One boe row per revenue rule, with the counter account in tegrek and the debtor in
            // deb.
            var rows = Xml(sales).Root.Elements("boe").ToList();
            Assert.Equal(new[] { "8000", "8100" }, rows.Select(r => r.Element("tegrek").Value));
            Assert.Equal("DEB001", rows[0].Element("deb").Value);
            // bedr is the VAT-inclusive amount, 121.00 for the 8000 rule. bedrbtw carries the
            // 21.00 VAT with the opposite sign, -21.00 for sales.
            Assert.Equal(new[] { "121.00", "50.50" }, rows.Select(r => r.Element("bedr").Value));
            Assert.Equal("-21.00", rows[0].Element("bedrbtw").Value);
            Assert.Equal("2026-03-14", rows[0].Element("dat").Value);
            Assert.Equal("2026", rows[0].Element("jr").Value);
            Assert.Equal("3", rows[0].Element("pn").Value);

            AssertName(purchase, "Muis-ik", "xml");
            var purchaseRow = Xml(purchase).Root.Elements("boe").First();
            // For purchases the relation moves to cre and both signs flip: bedr -121.00 and
            // bedrbtw 21.00.
            Assert.Equal("DEB001", purchaseRow.Element("cre").Value);
            Assert.Equal("-121.00", purchaseRow.Element("bedr").Value);
            Assert.Equal("21.00", purchaseRow.Element("bedrbtw").Value);
        }

        /// <summary>
        /// Reads every top-level element of a file whose XML has no single root, such as the cash
        /// export, and returns them in document order. The bytes are decoded as UTF-8 first.
        /// </summary>
        private static XElement[] Fragments(FileResult file)
        {
            // Fragment conformance lets the reader accept several top-level elements, which a
            // document-level reader would reject after the first root.
            var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            using (var reader = XmlReader.Create(new System.IO.StringReader(Encoding.UTF8.GetString(file.Bytes)), settings))
            {
                var fragments = new System.Collections.Generic.List<XElement>();
                // Skips any leading declaration, whitespace or comments so the loop starts at the
                // first element.
                reader.MoveToContent();
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // ReadFrom consumes the whole element and leaves the reader on the next
                        // node. The loop therefore must not call Read after it, or it would skip
                        // an adjacent sibling element.
                        fragments.Add((XElement)XNode.ReadFrom(reader));
                    }
                    else
                    {
                        // Non-element nodes between fragments, such as whitespace, are stepped
                        // over one at a time until the reader reaches EOF.
                        reader.Read();
                    }
                }
                return fragments.ToArray();
            }
        }
    }
}
