/*
 * Declares a generic AFAS API client with an access token call, typed GET, POST and DELETE
 * requests, and an attachment upload returning a Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService
{
    public interface IAfasApiClient
    {
        Task<string> GetAccessTokenAsync();
        /// <summary>
        /// queryParams defaults to null, and skip and take both default to 9999 when omitted.
        /// </summary>
        Task<T> GetAsync<T>(string endpoint, string acceptversion, Dictionary<string, string> queryParams = null, int skip = 9999, int take = 9999);
        Task<TResponse> PostAsync<TRequest, TResponse>(string endpoint, string acceptversion, TRequest data);
        Task<bool> DeleteAsync<TRequest>(string endpoint, TRequest data);
        Task<Guid> UploadAttachmentAsync(string fileName, long fileSize, byte[] fileContent);
    }
}
