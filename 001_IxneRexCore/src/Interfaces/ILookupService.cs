/*
 * Returns lookup items asynchronously. IMasterService extends this contract.
 */
namespace IxneRex.Core.Interfaces;

public interface ILookupService
{
    Task<List<IxneRex.Core.Models.Shared.LookupItem>> GetLookupAsync();
}
