/*
 * An empty marker interface; implementing it adds no members.
 */
namespace CalvaDor.AccountancyBookingLibrary.Interfaces
{
    public interface IHasSendAttachment
    {
    }
}
