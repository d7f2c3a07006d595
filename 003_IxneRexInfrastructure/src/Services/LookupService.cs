/*
 * Declares an internal class with no members, so it adds no behaviour.
 */
namespace IxneRex.Infrastructure.Services
{
    class LookupService
    {
    }
}
