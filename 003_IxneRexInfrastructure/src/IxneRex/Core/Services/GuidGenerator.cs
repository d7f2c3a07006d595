namespace IxneRex.Core.Services
{
    /// <summary>
    /// IGuidGenerator on Guid.NewGuid.
    /// </summary>
    public class GuidGenerator : IGuidGenerator
    {
        public Guid NewGuid() => Guid.NewGuid();
    }
}
