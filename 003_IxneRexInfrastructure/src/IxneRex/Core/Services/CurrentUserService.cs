using System.Security.Claims;
using IxneRex.Core.Constants;
using Microsoft.AspNetCore.Http;

namespace IxneRex.Core.Services
{
    /// <summary>
    /// Reads the signed-in user's ids from the request's claims (ClaimConstants); 0 or empty when
    /// there is no request or the claim is absent.
    /// </summary>
    public class CurrentUserService : ICurrentUserService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public CurrentUserService(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        private ClaimsPrincipal? User => _httpContextAccessor.HttpContext?.User;

        public long UserId => ReadLong(ClaimConstants.UserId);
        public long CompanyId => ReadLong(ClaimConstants.CompanyId);
        public long BranchId => ReadLong(ClaimConstants.BranchId);
        public string UserName => User?.Identity?.Name ?? string.Empty;

        private long ReadLong(string claimType) =>
            long.TryParse(User?.FindFirst(claimType)?.Value, out var value) ? value : 0;
    }
}
