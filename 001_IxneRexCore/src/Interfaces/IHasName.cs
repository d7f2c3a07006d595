/*
 * Settable string name, with the same shape as the Domain.Interfaces IHasName.
 */
namespace IxneRex.Core.Interfaces;

public interface IHasName
{
    string Name { get; set; }
}
