/*
 * Extends Result with a generated file's content bytes, its extension and its name.
 */
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class FileResult : Result
    {
        public byte[] Bytes { get; set; }
        public string FileExtension { get; set; }
        public string FileName { get; set; }
    }
}
