// Replacement for SnelStart's B2B API client (SnelStart.B2B.V2.Client), which no registry here serves: the
// client and operations that SnelStartWebservice calls, working on an in-memory administration
// (SnelStartAdministration) found by its koppelsleutel instead of SnelStart's web API.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SnelStart.B2B.V2.Client.Operations;

namespace SnelStart.B2B.V2.Client
{
    public class Config
    {
        public Config(string subscriptionKey, string koppelsleutel)
        {
            SubscriptionKey = subscriptionKey;
            Koppelsleutel = koppelsleutel;
        }

        public string SubscriptionKey { get; }
        public string Koppelsleutel { get; }
    }

    public class Response<T>
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public T Result { get; set; }
        public string ResponseBody { get; set; }
    }

    public class B2BClient
    {
        private readonly Config _config;

        public B2BClient(Config config)
        {
            _config = config;
            Relaties = new RelatiesOperations(this);
            Grootboeken = new GrootboekenOperations(this);
            Landen = new LandenOperations(this);
            Verkoopboekingen = new VerkoopboekingenOperations(this);
            Inkoopboekingen = new InkoopboekingenOperations(this);
            VerkoopboekingBijlages = new VerkoopboekingBijlagesOperations(this);
            InkoopboekingBijlages = new InkoopboekingBijlagesOperations(this);
            Inkoopfacturen = new InkoopfacturenOperations(this);
        }

        public RelatiesOperations Relaties { get; }
        public GrootboekenOperations Grootboeken { get; }
        public LandenOperations Landen { get; }
        public VerkoopboekingenOperations Verkoopboekingen { get; }
        public InkoopboekingenOperations Inkoopboekingen { get; }
        public VerkoopboekingBijlagesOperations VerkoopboekingBijlages { get; }
        public InkoopboekingBijlagesOperations InkoopboekingBijlages { get; }
        public InkoopfacturenOperations Inkoopfacturen { get; }

        public Task AuthorizeAsync()
        {
            if (Administration == null)
            {
                throw new UnauthorizedAccessException("Ongeldige subscription key of koppelsleutel");
            }
            return Task.CompletedTask;
        }

        internal SnelStartAdministration Administration =>
            string.IsNullOrEmpty(_config.SubscriptionKey) ? null : SnelStartAdministration.Find(_config.Koppelsleutel);

        internal Task<Response<T>> Answer<T>(Func<SnelStartAdministration, Response<T>> operation)
        {
            var administration = Administration;
            if (administration == null)
            {
                return Task.FromResult(new Response<T> { HttpStatusCode = HttpStatusCode.Unauthorized, ResponseBody = "{\"message\":\"Unauthorized\"}" });
            }
            lock (administration)
            {
                return Task.FromResult(operation(administration));
            }
        }

        internal Task<Response<T>> Create<T>(T model, Func<SnelStartAdministration, string> refusal, HttpStatusCode refusedWith, Action<SnelStartAdministration, Guid> keep)
        {
            return Answer(a =>
            {
                var message = refusal(a);
                if (message != null)
                {
                    return Refused<T>(refusedWith, message);
                }
                keep(a, Guid.NewGuid());
                return Ok(model, HttpStatusCode.Created);
            });
        }

        internal static Response<T> Ok<T>(T result, HttpStatusCode status = HttpStatusCode.OK)
        {
            return new Response<T> { HttpStatusCode = status, Result = result, ResponseBody = string.Empty };
        }

        internal static Response<T> Refused<T>(HttpStatusCode status, string message)
        {
            return new Response<T> { HttpStatusCode = status, ResponseBody = $"[{{\"errorCode\":\"{(int)status}\",\"message\":\"{message}\"}}]" };
        }
    }

    public class RelatiesOperations
    {
        private readonly B2BClient _client;

        internal RelatiesOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<RelatieModel[]>> GetAsync(string options)
        {
            var soort = Regex.Match(options ?? string.Empty, @"Relatiesoort/any\(r:r eq '([^']*)'\)");
            var code = Regex.Match(options ?? string.Empty, @"Relatiecode eq '?([^' ]*)'?");
            return _client.Answer(a => B2BClient.Ok(a.Relaties
                .Where(r => !soort.Success || r.RelatieSoort.Contains(soort.Groups[1].Value))
                .Where(r => !code.Success || r.Relatiecode.ToString() == code.Groups[1].Value)
                .ToArray()));
        }

        public Task<Response<RelatieModel>> CreateAsync(RelatieModel relatie)
        {
            return _client.Create(relatie,
                a => relatie.VestigingsAdres?.Land != null && a.Landen.Any(l => l.Id == relatie.VestigingsAdres.Land.Id) ? null : "Land is onbekend",
                HttpStatusCode.BadRequest,
                (a, id) => { relatie.Id = id; a.Relaties.Add(relatie); });
        }
    }

    public class GrootboekenOperations
    {
        private readonly B2BClient _client;

        internal GrootboekenOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<GrootboekModel[]>> GetAsync(string options)
        {
            var nummer = Regex.Match(options ?? string.Empty, @"Nummer eq '?([^' ]*)'?");
            return _client.Answer(a => B2BClient.Ok(a.Grootboeken.Where(g => !nummer.Success || g.Nummer.ToString() == nummer.Groups[1].Value).ToArray()));
        }
    }

    public class LandenOperations
    {
        private readonly B2BClient _client;

        internal LandenOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<LandModel[]>> GetAllAsync()
        {
            return _client.Answer(a => B2BClient.Ok(a.Landen.ToArray()));
        }
    }

    public class VerkoopboekingenOperations
    {
        private readonly B2BClient _client;

        internal VerkoopboekingenOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<VerkoopBoekingModel>> CreateAsync(VerkoopBoekingModel boeking)
        {
            return _client.Create(boeking,
                a => a.Check(boeking.Klant?.Id, boeking.Boekingsregels.Select(r => r.Grootboek?.Id)),
                HttpStatusCode.BadRequest,
                (a, id) => { boeking.Id = id; a.Verkoopboekingen.Add(boeking); });
        }
    }

    public class InkoopboekingenOperations
    {
        private readonly B2BClient _client;

        internal InkoopboekingenOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<InkoopboekingModel>> CreateAsync(InkoopboekingModel boeking)
        {
            return _client.Create(boeking,
                a => a.Check(boeking.Leverancier?.Id, boeking.Boekingsregels.Select(r => r.Grootboek?.Id)),
                HttpStatusCode.BadRequest,
                (a, id) => { boeking.Id = id; a.Inkoopboekingen.Add(boeking); });
        }
    }

    public class VerkoopboekingBijlagesOperations
    {
        private readonly B2BClient _client;

        internal VerkoopboekingBijlagesOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<VerkoopBoekingBijlageContentModel>> CreateAsync(VerkoopBoekingBijlageContentModel bijlage)
        {
            return _client.Create(bijlage,
                a => a.Verkoopboekingen.Any(b => b.Id == bijlage.ParentIdentifier) ? null : "Verkoopboeking bestaat niet",
                HttpStatusCode.NotFound,
                (a, id) => { bijlage.Id = id; a.Bijlagen[bijlage.ParentIdentifier] = bijlage.Content; });
        }
    }

    public class InkoopboekingBijlagesOperations
    {
        private readonly B2BClient _client;

        internal InkoopboekingBijlagesOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<InkoopBoekingBijlageContentModel>> CreateAsync(InkoopBoekingBijlageContentModel bijlage)
        {
            return _client.Create(bijlage,
                a => a.Inkoopboekingen.Any(b => b.Id == bijlage.ParentIdentifier) ? null : "Inkoopboeking bestaat niet",
                HttpStatusCode.NotFound,
                (a, id) => { bijlage.Id = id; a.Bijlagen[bijlage.ParentIdentifier] = bijlage.Content; });
        }
    }

    public class InkoopfacturenOperations
    {
        private readonly B2BClient _client;

        internal InkoopfacturenOperations(B2BClient client)
        {
            _client = client;
        }

        public Task<Response<InkoopFactuurModel[]>> GetAsync(string options)
        {
            return _client.Answer(a => B2BClient.Ok(a.Inkoopboekingen.Select(b => new InkoopFactuurModel()).ToArray()));
        }
    }
}
