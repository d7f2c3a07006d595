/*
 * Password hashing and checking are both handed to one Identity PasswordHasher, keyed on the
 * AdmUser.
 */
using IxneRex.Core.Entities.Administration;
using Microsoft.AspNetCore.Identity;

namespace IxneRex.Core.Services
{
    /// <summary>
    /// IPasswordHasherService on ASP.NET Core Identity's PasswordHasher; a missing stored hash
    /// never verifies.
    /// </summary>
    public class PasswordHasherService : IPasswordHasherService
    {
        private readonly PasswordHasher<AdmUser> _hasher = new();

        public string HashPassword(AdmUser user, string password) => _hasher.HashPassword(user, password);

        /// <summary>
        /// Only Failed is rejected, so SuccessRehashNeeded also counts as a match, and the caller
        /// is not told that the stored hash should be renewed.
        /// </summary>
        public bool VerifyPassword(AdmUser user, string? hashedPassword, string password) =>
            !string.IsNullOrEmpty(hashedPassword)
            && _hasher.VerifyHashedPassword(user, hashedPassword, password) != PasswordVerificationResult.Failed;
    }
}
