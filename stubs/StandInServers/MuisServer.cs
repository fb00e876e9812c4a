// Stand-in for iMUIS Online's SOAP web service (ws1.asmx) on a loopback port, in memory: Login, KeepSession,
// Logout, GetStamtabelRecords, CreateStamTabelRecord and CreateJournaalpost, with the DataSets as the
// SOAP messages carry them (XML schema and diffgram).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace StandInServers
{
    public class MuisServer : LoopbackServer
    {
        private const string Ns = "https://cloudswitch.imuisonline.com/";
        private readonly string _partnerKey;
        private readonly HashSet<string> _sessions = new HashSet<string>();

        public MuisServer(string partnerKey)
        {
            _partnerKey = partnerKey;
        }

        public HashSet<string> AdministrationCodes { get; } = new HashSet<string>();
        public Dictionary<string, DataTable> Tables { get; } = new Dictionary<string, DataTable>();
        public List<DataTable> Journaalposten { get; } = new List<DataTable>();
        public int KeepSessions { get; private set; }
        public int Logouts { get; private set; }
        public string Url => BaseUrl + "/ws1.asmx";

        public void AddRecord(string table, string nr, string description)
        {
            var row = Table(table).NewRow();
            row["NR"] = nr;
            row["OMSCHR"] = description;
            Tables[table].Rows.Add(row);
        }

        protected override Reply Handle(Request request)
        {
            var message = XDocument.Parse(request.Text).Descendants(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/")).Single().Elements().Single();
            string Field(string name) => (string)message.Element(XName.Get(name, Ns));
            var operation = message.Name.LocalName;

            if (Field("PartnerKey") != _partnerKey)
            {
                return Answer(operation, false, "Onbekende partnersleutel");
            }
            if (operation == "Login")
            {
                if (!AdministrationCodes.Contains(Field("Omgevingscode")))
                {
                    return Answer(operation, false, "Onbekende omgevingscode", ("SessionId", null));
                }
                var sessionId = Guid.NewGuid().ToString("N");
                _sessions.Add(sessionId);
                return Answer(operation, true, null, ("SessionId", sessionId));
            }
            if (!_sessions.Contains(Field("SessionId") ?? string.Empty))
            {
                return Answer(operation, false, "Sessie is ongeldig of verlopen");
            }

            switch (operation)
            {
                case "KeepSession":
                    KeepSessions++;
                    return Answer(operation, true, null);
                case "Logout":
                    Logouts++;
                    _sessions.Remove(Field("SessionId"));
                    return Answer(operation, true, null);
                case "GetStamtabelRecords":
                    return Answer(operation, true, null, ("Records", Select(ReadDataSet(message, "Selectie").Tables[0].Rows[0])));
                case "CreateStamTabelRecord":
                    var stamtabel = ReadDataSet(message, "Stamtabel");
                    var table = Table((string)stamtabel.Tables["METADATA"].Rows[0]["TABLE"]);
                    var data = stamtabel.Tables["DATA"];
                    foreach (DataColumn column in data.Columns)
                    {
                        if (!table.Columns.Contains(column.ColumnName))
                        {
                            table.Columns.Add(column.ColumnName, typeof(string));
                        }
                    }
                    var record = table.NewRow();
                    foreach (DataColumn column in data.Columns)
                    {
                        record[column.ColumnName] = data.Rows[0][column];
                    }
                    table.Rows.Add(record);
                    return Answer(operation, true, null, ("Primarykey", (string)record["NR"]));
                case "CreateJournaalpost":
                    Journaalposten.Add(ReadDataSet(message, "Journaalpost").Tables["BOE"].Copy());
                    return Answer(operation, true, null);
            }

            return new Reply(500, "onbekende operatie " + operation, "text/plain");
        }

        private DataTable Table(string name)
        {
            if (!Tables.ContainsKey(name))
            {
                Tables[name] = new DataTable(name);
                Tables[name].Columns.Add("NR", typeof(string));
                Tables[name].Columns.Add("OMSCHR", typeof(string));
            }
            return Tables[name];
        }

        private DataSet Select(DataRow selection)
        {
            var found = Tables.TryGetValue((string)selection["TABLE"], out var table)
                ? table.AsEnumerable().Where(row => (string)selection["WHEREFIELDS"] != "NR" || (string)row["NR"] == (string)selection["WHEREVALUES"]).ToList()
                : new List<DataRow>();

            var result = new DataSet("Records");
            var count = result.Tables.Add("RESULT");
            count.Columns.Add("RECORDCOUNT", typeof(int));
            count.Rows.Add(found.Count);
            var records = result.Tables.Add("RECORD");
            records.Columns.Add("NR", typeof(string));
            foreach (var row in found)
            {
                records.Rows.Add(row["NR"]);
            }
            return result;
        }

        private static DataSet ReadDataSet(XElement message, string name)
        {
            var dataSet = new DataSet();
            using (var reader = message.Element(XName.Get(name, Ns)).CreateReader())
            {
                reader.MoveToContent();
                ((IXmlSerializable)dataSet).ReadXml(reader);
            }
            return dataSet;
        }

        private static Reply Answer(string operation, bool result, string error, params (string Name, object Value)[] fields)
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(new StringWriter(text), new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement(operation + "Response", Ns);
                writer.WriteElementString(operation + "Result", Ns, result ? "true" : "false");
                foreach (var field in fields)
                {
                    writer.WriteStartElement(field.Name, Ns);
                    if (field.Value is DataSet dataSet)
                    {
                        ((IXmlSerializable)dataSet).WriteXml(writer);
                    }
                    else if (field.Value != null)
                    {
                        writer.WriteString(field.Value.ToString());
                    }
                    writer.WriteEndElement();
                }
                if (error != null)
                {
                    writer.WriteElementString("Foutmelding", Ns, error);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return new Reply(200, text.ToString(), "text/xml; charset=utf-8");
        }
    }
}
