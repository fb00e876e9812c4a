// Stand-in for AFAS SB (AFAS Focus) on a loopback port, in memory: the OAuth sign-in page (it signs in at
// once and redirects with a code), the token endpoint (authorization code and refresh token grants) and the
// REST calls the library makes: administrations, ledger accounts, organisations, persons, journal entries, blobs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServers
{
    public class AfasSBServer : LoopbackServer
    {
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly HashSet<string> _codes = new HashSet<string>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();

        public AfasSBServer(string clientId, string clientSecret)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
        }

        public string AccessToken { get; private set; }
        public int TokensIssued { get; private set; }
        public bool LookupsFail { get; set; }
        public List<JObject> Administrations { get; } = new List<JObject>();
        public List<JObject> LedgerAccounts { get; } = new List<JObject>();
        public List<JObject> Organisations { get; } = new List<JObject>();
        public List<JObject> Persons { get; } = new List<JObject>();
        public List<JObject> SalesJournalEntries { get; } = new List<JObject>();
        public List<JObject> PurchaseJournalEntries { get; } = new List<JObject>();
        public Dictionary<string, byte[]> Blobs { get; } = new Dictionary<string, byte[]>();

        public void AddAdministration(string id, string description)
        {
            Administrations.Add(new JObject { ["Id"] = id, ["Description"] = description });
        }

        public string AddLedgerAccount(string administrationId, string number)
        {
            var id = Guid.NewGuid().ToString();
            LedgerAccounts.Add(new JObject { ["Id"] = id, ["LedgerAccountNumber"] = number, ["AdministrationId"] = administrationId });
            return id;
        }

        public string IssueRefreshToken()
        {
            var refreshToken = Guid.NewGuid().ToString("N");
            _refreshTokens.Add(refreshToken);
            return refreshToken;
        }

        protected override Reply Handle(Request request)
        {
            if (request.Method == "GET" && request.Path == "/app/auth")
            {
                if (request.Query["client_id"] != _clientId)
                {
                    return new Reply(400, "{\"error\":\"invalid_client\"}");
                }
                var code = Guid.NewGuid().ToString("N");
                _codes.Add(code);
                return new Reply(302, "", "text/plain") { Location = $"{request.Query["redirect_uri"]}?code={code}&state={request.Query["state"]}" };
            }
            if (request.Method == "POST" && request.Path == "/app/token")
            {
                return Token(HttpUtility.ParseQueryString(request.Text));
            }
            if (AccessToken == null || request.Headers["Authorization"] != "Bearer " + AccessToken)
            {
                return new Reply(401, "{\"message\":\"Unauthorized\"}");
            }
            if (LookupsFail && request.Method == "GET")
            {
                return new Reply(503, "{\"message\":\"Service Unavailable\"}");
            }

            var filter = request.Query["Filter"];
            switch (request.Method + " " + request.Path)
            {
                case "GET /api/administrations":
                    return List(Administrations, filter);
                case "GET /api/ledgeraccounts":
                    return List(LedgerAccounts, filter);
                case "GET /api/organisations":
                    return List(Organisations, filter);
                case "GET /api/persons":
                    return List(Persons, filter);
                case "POST /api/organisation":
                    return Create(Organisations, JObject.Parse(request.Text), "Name");
                case "POST /api/person":
                    return Create(Persons, JObject.Parse(request.Text), "LastName");
                case "PUT /api/organisation":
                    return Update(Organisations, JObject.Parse(request.Text));
                case "PUT /api/person":
                    return Update(Persons, JObject.Parse(request.Text));
                case "POST /api/salesjournalentry":
                    return Keep(SalesJournalEntries, JObject.Parse(request.Text), "SalesJournalEntryId");
                case "POST /api/purchasejournalentry":
                    return Keep(PurchaseJournalEntries, JObject.Parse(request.Text), "PurchaseJournalEntryId");
            }

            if (request.Method == "PUT" && request.Path.StartsWith("/api/blob/"))
            {
                var id = request.Path.Substring("/api/blob/".Length);
                if (request.Headers["blob-upload-type"] != "blob")
                {
                    Blobs[id] = new byte[0];
                    return new Reply(200, "{}");
                }
                if (!Blobs.ContainsKey(id))
                {
                    return new Reply(404, "{\"message\":\"blob niet gereserveerd\"}");
                }
                Blobs[id] = FilePart(request);
                return new Reply(200, "{}");
            }

            return new Reply(404, "{\"message\":\"onbekend endpoint\"}");
        }

        private Reply Token(System.Collections.Specialized.NameValueCollection form)
        {
            if (form["client_id"] != _clientId || form["client_secret"] != _clientSecret)
            {
                return new Reply(401, "{\"error\":\"invalid_client\"}");
            }
            var grant = form["grant_type"] == "authorization_code" ? _codes : form["grant_type"] == "refresh_token" ? _refreshTokens : null;
            var value = form["grant_type"] == "authorization_code" ? form["code"] : form["refresh_token"];
            // An authorization code is accepted here whatever redirect_uri the form carries, or
            // with none, whereas under OAuth 2.0 the token endpoint must check that redirect_uri
            // is present and identical when one was sent to the authorization request.
            if (grant == null || !grant.Remove(value))
            {
                return new Reply(400, "{\"error\":\"invalid_grant\"}");
            }

            AccessToken = Guid.NewGuid().ToString("N");
            TokensIssued++;
            return new Reply(200, JsonConvert.SerializeObject(new { access_token = AccessToken, refresh_token = IssueRefreshToken(), expires_in = 3600, token_type = "Bearer" }));
        }

        private static Reply List(IEnumerable<JObject> rows, string filter)
        {
            return new Reply(200, JsonConvert.SerializeObject(new { TrackingToken = Guid.NewGuid(), Result = rows.Where(row => Matches(row, filter)) }));
        }

        private static Reply Succeeded(object data)
        {
            return new Reply(200, JsonConvert.SerializeObject(new { result = "Succeeded", data }));
        }

        private static Reply Failed(string error)
        {
            return new Reply(400, JsonConvert.SerializeObject(new { result = "Failed", errors = new[] { error } }));
        }

        private static Reply Create(List<JObject> relations, JObject relation, string requiredField)
        {
            if (string.IsNullOrEmpty((string)relation[requiredField]))
            {
                return Failed($"{requiredField} is verplicht");
            }
            var id = Guid.NewGuid().ToString();
            relation["Id"] = id;
            relation["RelationId"] = id;
            relation["IsArchived"] = false;
            if (relation["Name"] == null)
            {
                relation["Name"] = string.Join(" ", new[] { "FirstName", "Prefix", "LastName" }.Select(f => (string)relation[f]).Where(v => !string.IsNullOrEmpty(v)));
            }
            relations.Add(relation);
            return Succeeded(new { RelationId = id });
        }

        private static Reply Update(List<JObject> relations, JObject changes)
        {
            var relation = relations.FirstOrDefault(r => (string)r["RelationId"] == (string)changes["RelationId"]);
            if (relation == null)
            {
                return Failed($"Relatie {changes["RelationId"]} bestaat niet");
            }
            relation.Merge(changes);
            return Succeeded(new { RelationId = (string)relation["RelationId"] });
        }

        private Reply Keep(List<JObject> entries, JObject entry, string idName)
        {
            var relationId = (string)entry["RelationId"];
            if (!Organisations.Concat(Persons).Any(r => (string)r["RelationId"] == relationId))
            {
                return Failed($"Relatie {relationId} bestaat niet");
            }
            foreach (var line in entry["InvoiceLine"] ?? new JArray())
            {
                if (!LedgerAccounts.Any(l => (string)l["Id"] == (string)line["LedgerAccountId"]))
                {
                    return Failed($"Grootboekrekening {line["LedgerAccountId"]} bestaat niet");
                }
            }
            foreach (var attachment in entry["Attachments"] ?? new JArray())
            {
                if (!Blobs.ContainsKey((string)attachment["AttachmentId"]))
                {
                    return Failed($"Bijlage {attachment["AttachmentId"]} bestaat niet");
                }
            }

            var id = Guid.NewGuid().ToString();
            entry["Id"] = id;
            entries.Add(entry);
            return Succeeded(new Dictionary<string, string> { { idName, id } });
        }

        private static byte[] FilePart(Request request)
        {
            var boundary = "--" + request.Headers["Content-Type"].Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            var latin1 = Encoding.GetEncoding(28591);
            var body = latin1.GetString(request.Body);
            var start = body.IndexOf("\r\n\r\n", body.IndexOf(boundary, StringComparison.Ordinal), StringComparison.Ordinal) + 4;
            var end = body.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            return latin1.GetBytes(body.Substring(start, end - start));
        }
    }
}
