// Replacement for the maker's Twinfield client library (CalvaDor.TwinfieldApi), which cannot be had: the
// client with the members TwinfieldWebservice calls, working on an in-memory Twinfield office
// (TwinfieldOffice) and a plain sign-in stand-in (TwinfieldSignIn) instead of Twinfield's web services.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using CalvaDor.TwinfieldApi.Dto;
using CalvaDor.TwinfieldApi.Dto.OAuth;
using CalvaDor.TwinfieldApi.TwinfieldFinderService;
using CalvaDor.TwinfieldApi.TwinfieldProcessXmlService;

namespace CalvaDor.TwinfieldApi
{
    public class TwinfieldApi
    {
        private readonly OAuthClientSettings _settings;

        public TwinfieldApi(OAuthClientSettings settings, string officeCode)
        {
            _settings = settings;
            ServiceFactory = new ServiceFactory(this);
        }

        public OAuthToken Token { get; set; }
        public ServiceFactory ServiceFactory { get; }

        public string GetAuthorizationUrl(string redirectUrl)
        {
            return $"{TwinfieldSignIn.AuthorizationEndpoint}?client_id={Uri.EscapeDataString(_settings.Id ?? string.Empty)}" +
                   $"&redirect_uri={Uri.EscapeDataString(redirectUrl ?? string.Empty)}&response_type=code&scope=openid+twf.user+twf.organisation+offline_access";
        }

        public Task SetAccessTokenByAuthorizationCodeAsync(string code, string redirectUrl)
        {
            // In this stub the code is exchanged locally and redirectUrl is ignored, whereas a
            // standard OAuth 2.0 authorization-code exchange posts the code and redirect URI to
            // the provider's token endpoint.
            Token = TwinfieldSignIn.ExchangeCode(_settings, code);
            return Task.CompletedTask;
        }

        public Task RefreshTokenAsync()
        {
            Token = TwinfieldSignIn.Refresh(_settings, Token?.RefreshToken);
            return Task.CompletedTask;
        }

        internal void EnsureSignedIn()
        {
            if (!TwinfieldSignIn.IsValidAccessToken(Token?.AccessToken))
            {
                throw new UnauthorizedAccessException("Access token is ongeldig of verlopen");
            }
        }
    }

    public class ServiceFactory
    {
        internal ServiceFactory(TwinfieldApi api)
        {
            ProcessXmlDataService = new ProcessXmlDataService(api);
            FinderDataService = new FinderDataService(api);
        }

        public ProcessXmlDataService ProcessXmlDataService { get; }
        public FinderDataService FinderDataService { get; }
    }

    public class ProcessXmlDataService
    {
        private readonly TwinfieldApi _api;

        internal ProcessXmlDataService(TwinfieldApi api)
        {
            _api = api;
        }

        public Task<ProcessXmlDocumentResponse> ProcessXmlDocumentAsync(ProcessXmlDocumentRequest request)
        {
            _api.EnsureSignedIn();
            // This stub answers in-process from TwinfieldOffice after checking the token itself,
            // whereas Twinfield's ProcessXml service is a remote web service reached over the
            // network.
            var answer = TwinfieldOffice.Process(XElement.Parse(request.xmlRequest.OuterXml));
            var document = new XmlDocument();
            document.LoadXml(answer.ToString());
            return Task.FromResult(new ProcessXmlDocumentResponse { ProcessXmlDocumentResult = document.DocumentElement });
        }

        public Task<BatchProcessResult> ProcessTransactionBatchAsync(XmlElement transactions)
        {
            _api.EnsureSignedIn();
            var answers = TwinfieldOffice.ProcessBatch(XElement.Parse(transactions.OuterXml));
            return Task.FromResult(new BatchProcessResult
            {
                Success = answers.All(a => (string)a.Attribute("result") == "1"),
                ProcessedCount = answers.Count(a => (string)a.Attribute("result") == "1"),
                Errors = answers.Where(a => (string)a.Attribute("result") != "1").Select(a => (string)a.Attribute("msg")).ToList()
            });
        }
    }

    public class FinderDataService
    {
        private readonly TwinfieldApi _api;

        internal FinderDataService(TwinfieldApi api)
        {
            _api = api;
        }

        public Task<SearchResponse> SearchAsync(SearchRequest request)
        {
            _api.EnsureSignedIn();
            string Option(string name) => request.options?.FirstOrDefault(o => o[0] == name)?[1];
            var rows = TwinfieldOffice.Search(Option("office"), Option("dimtype"), request.pattern);
            return Task.FromResult(new SearchResponse
            {
                data = new FinderData { TotalRows = rows.Length, Columns = new[] { "code", "name" }, Items = rows }
            });
        }
    }
}
