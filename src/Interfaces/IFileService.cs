/*
 * Implemented by services that produce a file; the example calls CreateFile after Book.
 */
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IFileService
    {
        FileResult CreateFile();
    }
}
