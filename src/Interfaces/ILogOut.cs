/*
 * Services that can log out, reporting success or errors as a Result.
 */
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface ILogOut
    {
        Task<Result> Logout();
    }
}
