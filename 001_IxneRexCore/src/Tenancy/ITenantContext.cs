/*
 * Exposes the tenant resolved for the current context.
 */
namespace IxneRex.Core.Tenancy
{
    public interface ITenantContext
    {
        ResolvedTenant Tenant { get; }
    }
}
