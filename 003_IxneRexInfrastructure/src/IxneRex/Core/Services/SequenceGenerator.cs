using System.Collections.Concurrent;

namespace IxneRex.Core.Services
{
    /// <summary>
    /// In-memory counters, one per key, starting at 1; safe to share across requests.
    /// </summary>
    public class SequenceGenerator : ISequenceGenerator
    {
        private readonly ConcurrentDictionary<string, long> _counters = new();

        public long Next(string key) => _counters.AddOrUpdate(key, 1, (_, current) => current + 1);
    }
}
