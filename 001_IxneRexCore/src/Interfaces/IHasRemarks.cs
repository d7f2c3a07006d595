/*
 * Optional remarks text. It is nullable, so absent remarks can be null.
 */
namespace IxneRex.Core.Interfaces;

public interface IHasRemarks
{
    string? Remarks { get; set; }
}
