/*
 * Settable string code, with the same shape as the Domain.Interfaces IHasCode.
 */
namespace IxneRex.Core.Interfaces;

public interface IHasCode
{
    string Code { get; set; }
}
