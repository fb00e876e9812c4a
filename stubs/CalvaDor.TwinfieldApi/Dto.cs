// Replacement for the maker's Twinfield client library (CalvaDor.TwinfieldApi), which cannot be had:
// the data types that TwinfieldWebservice uses, and nothing more.
using System;
using System.Collections.Generic;
using System.Xml;

namespace CalvaDor.TwinfieldApi.Dto.OAuth
{
    public class OAuthClientSettings
    {
        public string Id { get; set; }
        public string Secret { get; set; }
    }

    public class OAuthToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime? ExpiresAt { get; set; }
    }
}

namespace CalvaDor.TwinfieldApi.Dto
{
    public class BatchProcessResult
    {
        public bool Success { get; set; }
        public int ProcessedCount { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
    }
}

namespace CalvaDor.TwinfieldApi.TwinfieldFinderService
{
    public class SearchRequest
    {
        public int field { get; set; }
        public int firstRow { get; set; }
        public string[][] options { get; set; }
        public string pattern { get; set; }
        public string type { get; set; }
    }

    public class SearchResponse
    {
        public FinderData data { get; set; }
    }

    public class FinderData
    {
        public int TotalRows { get; set; }
        public string[] Columns { get; set; }
        public string[][] Items { get; set; }
    }
}

namespace CalvaDor.TwinfieldApi.TwinfieldProcessXmlService
{
    public class ProcessXmlDocumentRequest
    {
        public XmlElement xmlRequest { get; set; }
    }

    public class ProcessXmlDocumentResponse
    {
        public XmlNode ProcessXmlDocumentResult { get; set; }
    }
}
