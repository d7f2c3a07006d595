namespace IxneRex.Core.Tenancy
{
    /// <summary>
    /// Holds the tenant of one scope; whoever opens the scope sets it before the scope's services
    /// read it.
    /// </summary>
    public class TenantContext : ITenantContext
    {
        private ResolvedTenant? _tenant;

        public ResolvedTenant Tenant =>
            _tenant ?? throw new InvalidOperationException("No tenant has been set for this scope.");

        public void Set(ResolvedTenant tenant) => _tenant = tenant;
    }
}
