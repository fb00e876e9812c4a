/*
 * Checks each format's debtor and creditor exports by writing the same two relations once as sales
 * and once as purchase. Each test then compares file names, extensions and content. The FileExport
 * helpers are imported statically. Because both relations carry debtor codes, creditor files
 * contain DEB001 and DEB002 too. Several formats write identical rows for both kinds and differ
 * only in file name, while others change element names or column layout.
 */
using System.Linq;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;
using Xunit;
using static CalvaDor.AccountancyBookingLibrary.Tests.FileExport;

namespace CalvaDor.AccountancyBookingLibrary.Tests
{
    public class RelationFileTests
    {
        [Fact]
        public async Task Snelstart()
        {
            var debtors = await Relations(SoftwareService.Snelstart_CSV_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Snelstart_CSV_FileService, BookingType.Purchase);

            // This is a semicolon file with a twelve-column header, and each data row ends with an
            // extra semicolon that the header lacks.
            AssertName(debtors, "Snelstart-deb", "csv");
            Assert.Equal(new[]
            {
                "Relatiecode;Naam;Contactpersoon;Adres;Postcode;Plaats;Telefoon;Fax;Banknummer;Iban;Bic;Email",
                "DEB001;Wijnhandel De Kurk;;Dorpsstraat 12;1234 AB;Utrecht;030-1234567;;;NL91ABNA0417164300;ABNANL2A;info@example.nl;",
                "DEB002;Slijterij Het Vat;;Dorpsstraat 12;1234 AB;Utrecht;030-1234567;;;NL91ABNA0417164300;ABNANL2A;info@example.nl;"
            }, Lines(debtors));
            AssertName(creditors, "Snelstart-cred", "csv");
            // The creditor content matches the debtor content; only the file name differs.
            Assert.Equal(Lines(debtors), Lines(creditors));
        }

        [Fact]
        public async Task KingBusinessSoftware()
        {
            var debtors = await Relations(SoftwareService.KingBusinessSoftware_XML_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.KingBusinessSoftware_XML_FileService, BookingType.Purchase);

            AssertName(debtors, "KingBusiness-deb", "xml");
            // Each relation is a DEBITEUR element, with its number in NAW_NUMMER and its name and
            // place nested in NAW_VESTIGINGADRES.
            var relations = Xml(debtors).Descendants("DEBITEUR").ToList();
            Assert.Equal(new[] { "DEB001", "DEB002" }, relations.Select(r => r.Element("NAW_NUMMER").Value));
            Assert.Equal("Slijterij Het Vat", relations[1].Element("NAW_VESTIGINGADRES").Element("ADR_NAAM1").Value);
            Assert.Equal("Utrecht", relations[1].Element("NAW_VESTIGINGADRES").Element("ADR_WOONPLAATS").Value);

            AssertName(creditors, "KingBusiness-cred", "xml");
            // The creditor file uses CREDITEUR elements with the same numbers.
            Assert.Equal(new[] { "DEB001", "DEB002" }, Xml(creditors).Descendants("CREDITEUR").Select(r => r.Element("NAW_NUMMER").Value));
        }

        [Fact]
        public async Task KingWijntjes()
        {
            var debtors = await Relations(SoftwareService.KingWijntjes_XML_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.KingWijntjes_XML_FileService, BookingType.Purchase);

            AssertName(debtors, "KingWijntjes-deb", "xml");
            var relations = Xml(debtors).Descendants("DEBITEUR").ToList();
            Assert.Equal(new[] { "DEB001", "DEB002" }, relations.Select(r => r.Element("NAW_NUMMER").Value));
            // This variant splits the address, so ADR_STRAAT holds the street without its house
            // number.
            Assert.Equal("Dorpsstraat", relations[0].Element("NAW_VESTIGINGADRES").Element("ADR_STRAAT").Value);

            AssertName(creditors, "KingWijntjes-cred", "xml");
            Assert.Equal(2, Xml(creditors).Descendants("CREDITEUR").Count());
        }

        [Fact]
        public async Task Twinfield()
        {
            var debtors = await Relations(SoftwareService.Twinfield_Excel_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Twinfield_Excel_FileService, BookingType.Purchase);

            // The spreadsheet-named export is written as a headerless csv, so index 1 is the
            // DEB002 row.
            AssertName(debtors, "Twinfield-deb", "csv");
            Assert.Equal("DEB002,Slijterij Het Vat,,TRUE,invoice,,Dorpsstraat 12,,1234 AB,Utrecht,NL,030-1234567,,,,,,,,,30,FALSE,,FALSE,,,,,,,,,,,", Lines(debtors)[1]);
            AssertName(creditors, "Twinfield-cred", "csv");
            // Creditor rows use another layout: there is no empty field between name and TRUE, and
            // the value 30 sits in a later column.
            Assert.Equal("DEB001,Wijnhandel De Kurk,TRUE,invoice,,Dorpsstraat 12,,1234 AB,Utrecht,NL,030-1234567,,,,,,,,,,,,,,,,,,,,,30,FALSE,,,,,,", Lines(creditors)[0]);
        }

        [Fact]
        public async Task TsAgro()
        {
            var debtors = await Relations(SoftwareService.TsAgro_CSV_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.TsAgro_CSV_FileService, BookingType.Purchase);

            AssertName(debtors, "TsAgro-deb", "csv");
            // Two lines for two relations means there is no header row.
            Assert.Equal(2, Lines(debtors).Length);
            // Fields are quoted and comma separated, and the relation code appears again as the
            // eighth field.
            Assert.StartsWith("\"DEB002\",\"Slijterij Het Vat\",\"Dorpsstraat 12\",\"\",\"1234 AB\",\"Utrecht\",\"\",\"DEB002\",", Lines(debtors)[1]);
            AssertName(creditors, "TsAgro-cred", "csv");
            Assert.StartsWith("\"DEB001\",\"Wijnhandel De Kurk\",", Lines(creditors)[0]);
        }

        [Fact]
        public async Task Yob()
        {
            var debtors = await Relations(SoftwareService.Yob_XML_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Yob_XML_FileService, BookingType.Purchase);

            // Despite its XML option name, this export writes a headerless csv file.
            AssertName(debtors, "Yob-deb", "csv");
            Assert.Equal(2, Lines(debtors).Length);
            Assert.StartsWith("\"DEB002\",\"Slijterij Het Vat\",\"Dorpsstraat 12\",\"\",\"1234 AB\",\"Utrecht\",", Lines(debtors)[1]);
            // The bank account number and bank code sit next to each other as quoted fields later
            // in the row.
            Assert.Contains("\"NL91ABNA0417164300\",\"ABNANL2A\"", Lines(debtors)[1]);
            AssertName(creditors, "Yob-cred", "csv");
            Assert.StartsWith("\"DEB001\",\"Wijnhandel De Kurk\",", Lines(creditors)[0]);
        }

        [Fact]
        public async Task Afas()
        {
            var debtors = await Relations(SoftwareService.Afas_CSV_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Afas_CSV_FileService, BookingType.Purchase);

            AssertName(debtors, "Afas-deb", "csv");
            // This is a quoted semicolon file whose header ends with a semicolon, while data rows
            // do not.
            Assert.Equal(new[]
            {
                "\"Relatienummer\";\"Bedrijfsnaam\";\"Adres\";\"Postcode\";\"Plaats\";\"Zoekcode\";\"Telefoon\";\"Fax\";\"Banknummer\";\"BTW-Nummer\";\"Land\";",
                "\"DEB001\";\"Wijnhandel De Kurk\";\"Dorpsstraat 12\";\"1234 AB\";\"Utrecht\";\"DEB001\";\"030-1234567\";\"\";\"NL91ABNA0417164300\";\"\";\"NL\"",
                "\"DEB002\";\"Slijterij Het Vat\";\"Dorpsstraat 12\";\"1234 AB\";\"Utrecht\";\"DEB002\";\"030-1234567\";\"\";\"NL91ABNA0417164300\";\"\";\"NL\""
            }, Lines(debtors));
            AssertName(creditors, "Afas-cred", "csv");
            Assert.Equal(Lines(debtors), Lines(creditors));
        }

        [Fact]
        public async Task AfasCompaxo()
        {
            var debtors = await Relations(SoftwareService.Afas_Compaxo_CSV_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Afas_Compaxo_CSV_FileService, BookingType.Purchase);

            // This variant reuses the plain export's file names and writes a header plus two rows,
            // so the DEB002 row is at index 2.
            AssertName(debtors, "Afas-deb", "csv");
            Assert.Equal(3, Lines(debtors).Length);
            Assert.Equal("\"DEB002\";\"Slijterij Het Vat\";\"Dorpsstraat 12\";\"1234 AB\";\"Utrecht\";\"DEB002\";\"030-1234567\";\"\";\"NL91ABNA0417164300\";\"\";\"NL\"", Lines(debtors)[2]);
            AssertName(creditors, "Afas-cred", "csv");
            Assert.Equal(Lines(debtors), Lines(creditors));
        }

        [Fact]
        public async Task ExactCsvFamily()
        {
            var debtors = await Relations(SoftwareService.Exact_CSV_FileService, BookingType.Sales);
            // Two variants of one family are compared, debtors from one and creditors from the
            // other, and their rows must be identical.
            var creditors = await Relations(SoftwareService.Exact_Dorvinix_CSV_FileService, BookingType.Purchase);

            AssertName(debtors, "Exact-deb", "csv");
            Assert.Equal(2, Lines(debtors).Length);
            // Rows are headerless and quoted. The code repeats as the eighth field, followed by an
            // empty field and the phone number.
            Assert.StartsWith("\"DEB002\",\"Slijterij Het Vat\",\"Dorpsstraat 12\",\"\",\"1234 AB\",\"Utrecht\",\"\",\"DEB002\",\"\",\"030-1234567\",", Lines(debtors)[1]);
            Assert.Contains(",\"info@example.nl\",", Lines(debtors)[1]);
            AssertName(creditors, "Exact-cred", "csv");
            Assert.Equal(Lines(debtors), Lines(creditors));
        }

        [Fact]
        public async Task Muis()
        {
            var debtors = await Relations(SoftwareService.Muis_XML_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Muis_XML_FileService, BookingType.Purchase);

            AssertName(debtors, "Muis-deb", "xml");
            // Relations are direct children of the root: deb elements for debtors and cre for
            // creditors, each with nr, naam and adres.
            var relations = Xml(debtors).Root.Elements("deb").ToList();
            Assert.Equal(new[] { "DEB001", "DEB002" }, relations.Select(r => r.Element("nr").Value));
            Assert.Equal("Slijterij Het Vat", relations[1].Element("naam").Value);
            Assert.Equal("Dorpsstraat 12", relations[1].Element("adres").Value);

            AssertName(creditors, "Muis-cred", "xml");
            Assert.Equal(new[] { "DEB001", "DEB002" }, Xml(creditors).Root.Elements("cre").Select(r => r.Element("nr").Value));
        }

        [Fact]
        public async Task Accountview()
        {
            var debtors = await Relations(SoftwareService.Accountview_CSV_FileService, BookingType.Sales);
            var creditors = await Relations(SoftwareService.Accountview_CSV_FileService, BookingType.Purchase);

            AssertName(debtors, "Accountview-deb", "csv");
            // Debtor rows carry the country NL right after the place.
            Assert.StartsWith("\"DEB002\",\"Slijterij Het Vat\",\"Dorpsstraat 12\",\"\",\"1234 AB\",\"Utrecht\",\"NL\",", Lines(debtors)[1]);
            Assert.Contains(",\"\",\"NL91ABNA0417164300\",\"ABNANL2A\",", Lines(debtors)[1]);
            AssertName(creditors, "Accountview-cred", "csv");
            // Creditor rows have a different layout from debtor rows. This is checked only by the
            // first lines differing and the bank pair being present.
            Assert.NotEqual(Lines(debtors)[0], Lines(creditors)[0]);
            Assert.Contains(",\"NL91ABNA0417164300\",\"ABNANL2A\",", Lines(creditors)[0]);
        }
    }
}
