/*
 * Declares hashing a password and checking a password against a stored hash.
 */
namespace IxneRex.Core.Security
{
    public interface IPasswordHasher
    {
        string HashPassword(string password);
        bool VerifyPassword(string password, string passwordHash);
    }
}
