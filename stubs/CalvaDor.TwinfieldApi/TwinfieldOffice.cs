// Replacement for Twinfield's web services behind the maker's client library: an in-memory Twinfield office
// (dimensions per type, transactions checked for their relation and balance, a finder over the dimensions),
// answered the way Twinfield answers: the request echoed with result and msg attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CalvaDor.TwinfieldApi
{
    public class TwinfieldOffice
    {
        /// <summary>
        /// This stub keeps offices in a static dictionary in process memory, so dimensions and
        /// transactions vanish when the process ends, unlike Twinfield, which stores them in its
        /// hosted administration.
        /// </summary>
        private static readonly Dictionary<string, TwinfieldOffice> Offices = new Dictionary<string, TwinfieldOffice>();

        private TwinfieldOffice(string code)
        {
            Code = code;
        }

        public string Code { get; }
        public List<XElement> Dimensions { get; } = new List<XElement>();
        public List<XElement> Transactions { get; } = new List<XElement>();
        public List<int> Batches { get; } = new List<int>();

        public static TwinfieldOffice Open(string code)
        {
            lock (Offices)
            {
                if (!Offices.ContainsKey(code))
                {
                    Offices[code] = new TwinfieldOffice(code);
                }
                return Offices[code];
            }
        }

        public void AddDimension(string type, string code, string name)
        {
            AddDimension(new XElement("dimension", new XElement("office", Code), new XElement("type", type), new XElement("code", code), new XElement("name", name)));
        }

        internal static XElement Process(XElement request)
        {
            switch (request.Name.LocalName)
            {
                case "dimension":
                    return Find((string)request.Element("office"))?.AddDimension(request) ?? Refuse(request, "Administratie is onbekend");
                case "transaction":
                    return Find((string)request.Element("header")?.Element("office"))?.AddTransaction(request) ?? Refuse(request, "Administratie is onbekend");
                default:
                    return Refuse(request, $"Onbekend verzoek {request.Name.LocalName}");
            }
        }

        internal static List<XElement> ProcessBatch(XElement transactions)
        {
            var answers = transactions.Elements("transaction").Select(Process).ToList();
            Find((string)transactions.Descendants("office").FirstOrDefault())?.Batches.Add(answers.Count);
            return answers;
        }

        internal static string[][] Search(string office, string dimensionType, string pattern)
        {
            var found = Find(office)?.Dimensions
                .Where(d => (string)d.Element("type") == dimensionType)
                .Where(d => pattern == "*" || (string)d.Element("code") == pattern || (string)d.Element("name") == pattern)
                .Select(d => new[] { (string)d.Element("code"), (string)d.Element("name") });
            return found?.ToArray() ?? new string[0][];
        }

        private static TwinfieldOffice Find(string code)
        {
            lock (Offices)
            {
                return code != null && Offices.ContainsKey(code) ? Offices[code] : null;
            }
        }

        private XElement AddDimension(XElement dimension)
        {
            var code = (string)dimension.Element("code");
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty((string)dimension.Element("name")))
            {
                return Refuse(dimension, "Code en naam zijn verplicht");
            }

            Dimensions.RemoveAll(d => (string)d.Element("type") == (string)dimension.Element("type") && (string)d.Element("code") == code);
            Dimensions.Add(dimension);
            return Accept(dimension);
        }

        private XElement AddTransaction(XElement transaction)
        {
            var lines = transaction.Element("lines")?.Elements("line").ToList() ?? new List<XElement>();
            var total = lines.FirstOrDefault(l => (string)l.Attribute("type") == "total");
            var details = lines.Where(l => (string)l.Attribute("type") == "detail").ToList();
            if (total == null || details.Count == 0)
            {
                return Refuse(transaction, "Een boeking heeft een totaalregel en detailregels nodig");
            }

            var relation = (string)total.Element("dim2");
            if (!Dimensions.Any(d => (string)d.Element("code") == relation))
            {
                return Refuse(transaction, $"Relatie {relation} bestaat niet");
            }

            var detailTotal = details.Sum(l => Amount(l, "value") + Amount(l, "vatvalue"));
            if (Amount(total, "value") != detailTotal)
            {
                return Refuse(transaction, $"Boeking {(string)transaction.Element("header")?.Element("invoicenumber")} is niet in balans: {Amount(total, "value")} tegen {detailTotal}");
            }

            Transactions.Add(transaction);
            return Accept(transaction);
        }

        private static decimal Amount(XElement line, string name)
        {
            var value = (string)line.Element(name);
            return string.IsNullOrEmpty(value) ? 0m : decimal.Parse(value, CultureInfo.InvariantCulture);
        }

        private static XElement Accept(XElement request)
        {
            var answer = new XElement(request);
            answer.SetAttributeValue("result", "1");
            return answer;
        }

        private static XElement Refuse(XElement request, string message)
        {
            var answer = new XElement(request);
            answer.SetAttributeValue("result", "0");
            answer.SetAttributeValue("msg", message);
            return answer;
        }
    }
}
