// Stand-in for the Exact Globe AB generic web API (exact.sales / exact.purchase) on a loopback port, in
// memory: Basic authentication, sales and purchase transactions, creditors and open items (OpenstaandePosten).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServers
{
    public class ExactGlobeABServer : LoopbackServer
    {
        private readonly string _authorization;

        public ExactGlobeABServer(string user, string password)
        {
            _authorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes($"{user}:{password}"));
        }

        public HashSet<string> Journals { get; } = new HashSet<string>();
        public List<JObject> SalesTransactions { get; } = new List<JObject>();
        public List<JObject> PurchaseTransactions { get; } = new List<JObject>();
        public Dictionary<string, JObject> Creditors { get; } = new Dictionary<string, JObject>();
        public Dictionary<string, JObject> OpenItems { get; } = new Dictionary<string, JObject>();

        public void AddOpenItem(string invoiceNumber, string relation, decimal openAmount)
        {
            OpenItems[invoiceNumber] = new JObject { ["Relatie"] = relation, ["Factuurnummer"] = invoiceNumber, ["OpenStaandBedrag"] = openAmount };
        }

        protected override Reply Handle(Request request)
        {
            if (request.Headers["Authorization"] != _authorization)
            {
                return new Reply(401, Error("401", "Ongeldige gebruikersnaam of wachtwoord"));
            }

            var resource = Regex.Match(request.Path, @"/(\w+)(?:\('(.*)'\))?$");
            switch (request.Method + " " + resource.Groups[1].Value)
            {
                case "POST Verkooptransacties":
                    return Keep(SalesTransactions, JObject.Parse(request.Text));
                case "POST InkoopTransacties":
                    return Keep(PurchaseTransactions, JObject.Parse(request.Text));
                case "PUT Crediteuren":
                    Creditors[resource.Groups[2].Value] = JObject.Parse(request.Text);
                    return new Reply(200, "{}");
                case "GET OpenstaandePosten":
                    return OpenItems.TryGetValue(resource.Groups[2].Value, out var item)
                        ? new Reply(200, item.ToString())
                        : new Reply(404, Error("404", $"Openstaande post {resource.Groups[2].Value} niet gevonden"));
            }

            return new Reply(404, Error("404", "Onbekende resource"));
        }

        private Reply Keep(List<JObject> transactions, JObject transaction)
        {
            if (!Journals.Contains((string)transaction["Dagboek"]))
            {
                return new Reply(400, Error("400", $"Dagboek {transaction["Dagboek"]} bestaat niet"));
            }
            if (!(transaction["Line"] is JArray lines) || lines.Count == 0)
            {
                return new Reply(400, Error("400", "Een transactie zonder regels kan niet worden verwerkt"));
            }

            transactions.Add(transaction);
            return new Reply(200, "{}");
        }

        private static string Error(string code, string message)
        {
            return JsonConvert.SerializeObject(new { error = new { code, message } });
        }
    }
}
