/*
 * Declares building a code from a prefix and a number, with the length defaulting to 6.
 */
namespace IxneRex.Core.Services
{
    public interface ICodeGenerator
    {
        string Generate(string prefix, int number, int length = 6);
    }
}
