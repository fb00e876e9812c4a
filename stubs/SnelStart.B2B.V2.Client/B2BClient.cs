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
            return _client.Answer(a =>
            {
                if (relatie.VestigingsAdres?.Land == null || a.Landen.All(l => l.Id != relatie.VestigingsAdres.Land.Id))
                {
                    return B2BClient.Refused<RelatieModel>(HttpStatusCode.BadRequest, "Land is onbekend");
                }
                relatie.Id = Guid.NewGuid();
                a.Relaties.Add(relatie);
                return B2BClient.Ok(relatie, HttpStatusCode.Created);
            });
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
            return _client.Answer(a =>
            {
                var refusal = a.Check(boeking.Klant?.Id, boeking.Boekingsregels.Select(r => r.Grootboek?.Id));
                if (refusal != null)
                {
                    return B2BClient.Refused<VerkoopBoekingModel>(HttpStatusCode.BadRequest, refusal);
                }
                boeking.Id = Guid.NewGuid();
                a.Verkoopboekingen.Add(boeking);
                return B2BClient.Ok(boeking, HttpStatusCode.Created);
            });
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
            return _client.Answer(a =>
            {
                var refusal = a.Check(boeking.Leverancier?.Id, boeking.Boekingsregels.Select(r => r.Grootboek?.Id));
                if (refusal != null)
                {
                    return B2BClient.Refused<InkoopboekingModel>(HttpStatusCode.BadRequest, refusal);
                }
                boeking.Id = Guid.NewGuid();
                a.Inkoopboekingen.Add(boeking);
                return B2BClient.Ok(boeking, HttpStatusCode.Created);
            });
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
            return _client.Answer(a =>
            {
                if (a.Verkoopboekingen.All(b => b.Id != bijlage.ParentIdentifier))
                {
                    return B2BClient.Refused<VerkoopBoekingBijlageContentModel>(HttpStatusCode.NotFound, "Verkoopboeking bestaat niet");
                }
                bijlage.Id = Guid.NewGuid();
                a.Bijlagen[bijlage.ParentIdentifier] = bijlage.Content;
                return B2BClient.Ok(bijlage, HttpStatusCode.Created);
            });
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
            return _client.Answer(a =>
            {
                if (a.Inkoopboekingen.All(b => b.Id != bijlage.ParentIdentifier))
                {
                    return B2BClient.Refused<InkoopBoekingBijlageContentModel>(HttpStatusCode.NotFound, "Inkoopboeking bestaat niet");
                }
                bijlage.Id = Guid.NewGuid();
                a.Bijlagen[bijlage.ParentIdentifier] = bijlage.Content;
                return B2BClient.Ok(bijlage, HttpStatusCode.Created);
            });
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
            return _client.Answer(a => B2BClient.Ok(a.Inkoopboekingen
                .Select(b => new InkoopFactuurModel { Id = b.Id, Factuurnummer = b.Factuurnummer, FactuurBedrag = b.Factuurbedrag, OpenstaandSaldo = b.Factuurbedrag })
                .Where(f => f.OpenstaandSaldo != 0 && f.OpenstaandSaldo != f.FactuurBedrag)
                .ToArray()));
        }
    }
}
