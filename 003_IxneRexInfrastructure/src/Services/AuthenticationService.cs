/*
 * Lists the branches a sign-in screen can offer and checks a user's credentials against a chosen
 * branch. LoginAsync trims the login name and loads an active user matching that name and branch,
 * with role and branch included. It then checks the password through the injected hasher. It
 * returns null for an unknown user and for a wrong password alike, so callers cannot tell the two
 * apart. Logout keeps no state here and completes at once.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Services;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services;

public class AuthenticationService : IUserAuthenticationService
{
    private readonly ErpDbContext _context;
    private readonly IPasswordHasherService _passwordHasher;

    public AuthenticationService(
        ErpDbContext context,
        IPasswordHasherService passwordHasher)
    {
        _context = context;
        _passwordHasher = passwordHasher;
    }

    public async Task<List<AdmBranch>> GetActiveBranchesAsync()
    {
        return await _context.AdmBranches
            .Where(branch => branch.IsActive)
            .OrderBy(branch => branch.BranchName)
            .ToListAsync();
    }

    public async Task<AdmUser?> LoginAsync(
        string loginName,
        string password,
        long branchId)
    {
        // Only the login name is trimmed; the password reaches the hasher exactly as typed.
        loginName = loginName.Trim();

        var user = await _context.AdmUsers
            .Include(x => x.Role)
            .Include(x => x.Branch)
            .FirstOrDefaultAsync(x =>
                x.LoginName == loginName &&
                x.BranchId == branchId &&
                x.IsActive);

        if (user is null)
        {
            return null;
        }

        var isValid = _passwordHasher.VerifyPassword(
            user,
            user.PasswordHash,
            password);

        return isValid ? user : null;
    }

    public Task LogoutAsync()
    {
        return Task.CompletedTask;
    }
}
