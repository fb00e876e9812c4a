// Stand-in for the AFAS Online REST API, in memory on a loopback port: access token for the application
// token, ledger accounts, VAT types, organisations, sales and purchase journal entries and blobs.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServers
{
    public class AfasOnlineServer : LoopbackServer
    {
        private readonly string _applicationToken;
        private readonly string _accessToken = Guid.NewGuid().ToString();

        public AfasOnlineServer(string applicationToken)
        {
            _applicationToken = applicationToken;
        }

        public List<JObject> LedgerAccounts { get; } = new List<JObject>();
        public List<JObject> VatTypes { get; } = new List<JObject>();
        public List<JObject> Organisations { get; } = new List<JObject>();
        public List<JObject> SalesJournalEntries { get; } = new List<JObject>();
        public List<JObject> PurchaseJournalEntries { get; } = new List<JObject>();
        public Dictionary<string, byte[]> Blobs { get; } = new Dictionary<string, byte[]>();
        public bool LookupsFail { get; set; }

        public string AddLedgerAccount(string administrationId, string number)
        {
            var id = Guid.NewGuid().ToString();
            LedgerAccounts.Add(new JObject { ["Id"] = id, ["LedgerAccountNumber"] = number, ["AdministrationId"] = administrationId });
            return id;
        }

        public string AddVatType(string code)
        {
            var id = Guid.NewGuid().ToString();
            VatTypes.Add(new JObject { ["Id"] = id, ["Code"] = code });
            return id;
        }

        protected override Reply Handle(Request request)
        {
            var route = request.Method + " " + request.Path.ToLowerInvariant();
            if (route == "POST /authentication/getaccesstoken")
            {
                return (string)JObject.Parse(request.Text)["token"] == _applicationToken
                    ? new Reply(200, JsonConvert.SerializeObject(new { access_token = _accessToken, expires_in = 3600, token_type = "bearer" }))
                    : new Reply(401, "{\"message\":\"invalid token\"}");
            }
            if (request.Headers["AccessToken"] != _accessToken)
            {
                return new Reply(401, "{\"message\":\"unauthorized\"}");
            }
            if (LookupsFail && request.Method == "GET")
            {
                return new Reply(503, "{\"message\":\"service unavailable\"}");
            }

            switch (route)
            {
                case "GET /api/ledgeraccounts":
                    return new Reply(200, JsonConvert.SerializeObject(Filter(LedgerAccounts, request.Query["Filter"])));
                case "GET /api/vattype":
                    return new Reply(200, JsonConvert.SerializeObject(Filter(VatTypes, request.Query["Filter"])));
                case "GET /api/organisations":
                    return new Reply(200, JsonConvert.SerializeObject(Filter(Organisations, request.Query["Filter"])));
                case "POST /api/organisation":
                    return CreateOrganisation(JObject.Parse(request.Text));
                case "POST /api/salesjournalentry":
                    return Keep(SalesJournalEntries, JObject.Parse(request.Text), "InvoiceLine");
                case "POST /api/purchasejournalentry":
                    return Keep(PurchaseJournalEntries, JObject.Parse(request.Text), "InvoiceLine");
            }

            if (request.Method == "PUT" && request.Path.StartsWith("/api/blob/", StringComparison.OrdinalIgnoreCase))
            {
                var id = request.Path.Substring("/api/blob/".Length);
                if (request.Headers["blob-upload-type"] == "blob")
                {
                    if (!Blobs.ContainsKey(id))
                    {
                        return new Reply(404, "{\"message\":\"blob not reserved\"}");
                    }
                    Blobs[id] = request.Body;
                }
                else
                {
                    Blobs[id] = new byte[0];
                }
                return new Reply(200, "{}");
            }

            return new Reply(404, "{\"message\":\"unknown endpoint\"}");
        }

        private Reply CreateOrganisation(JObject organisation)
        {
            if (string.IsNullOrEmpty((string)organisation["Name"]))
            {
                return new Reply(400, "{\"message\":\"Name is verplicht\"}");
            }

            var id = Guid.NewGuid().ToString();
            organisation["Id"] = id;
            organisation["RelationId"] = id;
            Organisations.Add(organisation);
            return new Reply(201, JsonConvert.SerializeObject(new { Result = "Created", Data = new { RelationId = id } }));
        }

        private Reply Keep(List<JObject> entries, JObject entry, string linesName)
        {
            if (!Organisations.Any(o => (string)o["RelationId"] == (string)entry["RelationId"]))
            {
                return new Reply(400, $"{{\"message\":\"Relatie {entry["RelationId"]} bestaat niet\"}}");
            }
            foreach (var line in entry[linesName] ?? new JArray())
            {
                if (!LedgerAccounts.Any(l => (string)l["Id"] == (string)line["LedgerAccountId"]))
                {
                    return new Reply(400, $"{{\"message\":\"Grootboekrekening {line["LedgerAccountId"]} bestaat niet\"}}");
                }
            }

            var id = Guid.NewGuid().ToString();
            entry["Id"] = id;
            entries.Add(entry);
            return new Reply(201, JsonConvert.SerializeObject(new { Id = id }));
        }

        private static IEnumerable<JObject> Filter(IEnumerable<JObject> rows, string filter)
        {
            return rows.Where(row => Matches(row, filter));
        }
    }
}
