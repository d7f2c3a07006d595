/*
 * Declares hashing and verifying passwords for an AdmUser; the stored hash given to verification
 * may be null.
 */
using IxneRex.Core.Entities.Administration;

namespace IxneRex.Core.Services
{
    public interface IPasswordHasherService
    {
        string HashPassword(AdmUser user, string password);
        bool VerifyPassword(AdmUser user, string? hashedPassword, string password);
    }
}
