using IxneRex.Core.Entities.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

/// <summary>
/// Resolves (or auto-creates) a <see cref="SrvServiceCustomer"/> for walk-in service bookings.
/// The customer is looked up within the branch by contact number, or by name when no contact
/// number is given, and created if not found; an existing match is updated with the given details.
/// </summary>
public static class SrvWalkInCustomerHelper
{
    /// <summary>
    /// Returns null when the name is blank, so callers must allow for no customer. Nothing is saved
    /// here; the caller must call SaveChanges for the add or the updates to persist.
    /// </summary>
    public static async Task<SrvServiceCustomer?> ResolveOrCreateAsync(
        ErpDbContext context,
        long branchId,
        string? name,
        string? contact,
        string? email,
        string? city,
        string? pin,
        string? user)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }

        var cleanName = name.Trim();
        var cleanContact = string.IsNullOrWhiteSpace(contact) ? null : contact.Trim();

        SrvServiceCustomer? existing;
        if (cleanContact != null)
        {
            // Branch → Contact is the duplicate rule for walk-ins.
            existing = await context.SrvServiceCustomers.FirstOrDefaultAsync(x =>
                x.BranchId == branchId && !x.IsDeleted &&
                x.ContactNo != null && x.ContactNo == cleanContact);
        }
        else
        {
            // Without a contact number the match is a case-insensitive name match, and the first
            // such customer in the branch is taken.
            existing = await context.SrvServiceCustomers.FirstOrDefaultAsync(x =>
                x.BranchId == branchId && !x.IsDeleted &&
                x.CustomerName.ToUpper() == cleanName.ToUpper());
        }

        if (existing == null)
        {
            existing = new SrvServiceCustomer
            {
                BranchId = branchId,
                CustomerName = cleanName,
                ContactNo = cleanContact,
                EmailId = string.IsNullOrWhiteSpace(email) ? null : email.Trim(),
                City = string.IsNullOrWhiteSpace(city) ? null : city.Trim(),
                PinCode = string.IsNullOrWhiteSpace(pin) ? null : pin.Trim(),
                UserCreated = user
            };
            context.SrvServiceCustomers.Add(existing);
        }
        else
        {
            existing.CustomerName = cleanName;
            // On a name match the stored contact number is kept, since cleanContact is null on
            // that path.
            existing.ContactNo = cleanContact ?? existing.ContactNo;
            // Blank optional fields overwrite stored values with null rather than keeping them.
            existing.EmailId = string.IsNullOrWhiteSpace(email) ? null : email.Trim();
            existing.City = string.IsNullOrWhiteSpace(city) ? null : city.Trim();
            existing.PinCode = string.IsNullOrWhiteSpace(pin) ? null : pin.Trim();
            existing.UserModified = user;
        }

        return existing;
    }
}
