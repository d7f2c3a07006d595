/*
 * Contract for entities that carry a settable string code.
 */
namespace IxneRex.Core.Domain.Interfaces
{
    public interface IHasCode
    {
        string Code { get; set; }
    }
}
