/*
 * Describes one file upload: a Guid, file name, byte content and its length. Content type and
 * upload type default to PDF and "Blob/Image". ContentLength is set separately and is not computed
 * from Content.
 */
using System;

namespace CalvaDor.AccountancyBookingLibrary.Services.WebService.AfasSB.Models
{
    public class AfasSBBlobUploadRequest
    {
        public Guid BlobId { get; set; }
        public string FileName { get; set; }
        public long ContentLength { get; set; }
        public byte[] Content { get; set; }
        public string ContentType { get; set; } = "application/pdf";
        public string UploadType { get; set; } = "Blob/Image";
    }
}
