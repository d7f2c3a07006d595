/*
 * Supplies the current date-time and today's date through an injectable interface.
 */
namespace IxneRex.Core.Services
{
    public interface IDateTimeService
    {
        DateTime Now { get; }
        DateTime Today { get; }
    }
}
