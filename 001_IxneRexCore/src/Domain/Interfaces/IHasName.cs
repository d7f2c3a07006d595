/*
 * Contract for entities that carry a settable string name.
 */
namespace IxneRex.Core.Domain.Interfaces
{
    public interface IHasName
    {
        string Name { get; set; }
    }
}
