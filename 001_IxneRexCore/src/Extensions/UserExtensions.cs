/*
 * Reads numeric ids from named claims on a principal and returns 0 when a claim is missing. A
 * claim that is present but non-numeric makes Convert.ToInt64 throw. GetLoginName falls back to an
 * empty string when there is no identity name.
 */
using System.Security.Claims;

namespace IxneRex.Core.Extensions;

public static class UserExtensions
{
    public static long GetUserId(this ClaimsPrincipal user) =>
        Convert.ToInt64(user.FindFirst("UserId")?.Value ?? "0");

    public static long GetRoleId(this ClaimsPrincipal user) =>
        Convert.ToInt64(user.FindFirst("RoleId")?.Value ?? "0");

    public static long GetBranchId(this ClaimsPrincipal user) =>
        Convert.ToInt64(user.FindFirst("BranchId")?.Value ?? "0");

    public static long GetCompanyId(this ClaimsPrincipal user) =>
        Convert.ToInt64(user.FindFirst("CompanyId")?.Value ?? "0");

    public static string GetLoginName(this ClaimsPrincipal user) =>
        user.Identity?.Name ?? string.Empty;
}
