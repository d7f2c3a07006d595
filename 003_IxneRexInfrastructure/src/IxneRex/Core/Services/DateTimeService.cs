namespace IxneRex.Core.Services
{
    /// <summary>
    /// IDateTimeService on the machine's local clock.
    /// </summary>
    public class DateTimeService : IDateTimeService
    {
        public DateTime Now => DateTime.Now;
        public DateTime Today => DateTime.Today;
    }
}
