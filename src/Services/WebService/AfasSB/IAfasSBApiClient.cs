/*
 * Declares the AFAS SB client: a typed GET, POST and PUT that return AfasSBApiResponse, and a blob
 * upload that yields a Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB
{
    /// <summary>
    /// Interface voor AFAS SB API Client
    /// </summary>
    public interface IAfasSBApiClient
    {
        /// <summary>
        /// queryParams defaults to null, so callers may leave it out.
        /// </summary>
        Task<T> GetAsync<T>(string endpoint, string acceptVersion, Dictionary<string, string> queryParams = null);
        Task<AfasSBApiResponse> PostAsync<TRequest>(string endpoint, string acceptVersion, TRequest data);
        Task<AfasSBApiResponse> PutAsync<TRequest>(string endpoint, string acceptVersion, TRequest data);
        /// <summary>
        /// The file size is passed as a separate long alongside the byte content.
        /// </summary>
        Task<Guid> UploadBlobAsync(string fileName, long fileSize, byte[] content);
    }
}
