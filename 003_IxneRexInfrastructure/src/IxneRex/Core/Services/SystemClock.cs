namespace IxneRex.Core.Services
{
    /// <summary>
    /// IClock on the machine's clock.
    /// </summary>
    public class SystemClock : IClock
    {
        public DateTime UtcNow => DateTime.UtcNow;
    }
}
