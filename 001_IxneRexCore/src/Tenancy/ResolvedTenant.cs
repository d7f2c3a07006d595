/*
 * Immutable record that holds a tenant's codes, domain, API base URL and connection string.
 */
namespace IxneRex.Core.Tenancy;

public sealed record ResolvedTenant(string TenantCode, string AccessCode, string Domain, string ApiBaseUrl, string ConnectionString);
