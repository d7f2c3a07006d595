/*
 * A rule reports through IsBroken whether it is violated, and Message gives its text.
 */
namespace IxneRex.Core.Domain.Rules
{
    public interface IBusinessRule
    {
        bool IsBroken();

        string Message { get; }
    }
}
