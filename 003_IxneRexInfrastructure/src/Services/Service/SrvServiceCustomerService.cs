/*
 * Maintains service customers per branch, with paged search and count by name or contact number,
 * single fetch, create or update, and soft delete. Reads and writes are scoped by branchId and
 * exclude rows flagged IsDeleted. SaveAsync requires a name and a contact number. DeleteAsync
 * refuses to remove a customer that a non-deleted service inward or AMC contract still references.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service
{
    public class SrvServiceCustomerService : ISrvServiceCustomerService
    {
        private readonly ErpDbContext _context;
        public SrvServiceCustomerService(ErpDbContext context) => _context = context;

        public async Task<List<SrvServiceCustomerDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            var query = _context.SrvServiceCustomers.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                // ContactNo can be null on stored rows, so it is tested before Contains. A row
                // with no contact number can still match on its name.
                query = query.Where(x => x.CustomerName.Contains(s) || (x.ContactNo != null && x.ContactNo.Contains(s)));
            }
            return await query.OrderBy(x => x.CustomerName)
                .Skip((pageNo - 1) * pageSize)
                .Take(pageSize)
                .Select(x => new SrvServiceCustomerDto
                {
                    SrvServiceCustomerId = x.SrvServiceCustomerId,
                    BranchId = x.BranchId,
                    CustomerName = x.CustomerName,
                    ContactPerson = x.ContactPerson,
                    ContactNo = x.ContactNo,
                    EmailId = x.EmailId,
                    City = x.City,
                    PinCode = x.PinCode
                }).ToListAsync();
        }

        /// <summary>
        /// Uses the same filter as SearchAsync, so the total agrees with the paged list.
        /// </summary>
        public async Task<int> CountAsync(long branchId, string? search)
        {
            var query = _context.SrvServiceCustomers.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.CustomerName.Contains(s) || (x.ContactNo != null && x.ContactNo.Contains(s)));
            }
            return await query.CountAsync();
        }

        /// <summary>
        /// Returns null when the id is unknown, belongs to another branch or is soft-deleted.
        /// </summary>
        public async Task<SrvServiceCustomerDto?> GetAsync(long id, long branchId)
        {
            return await _context.SrvServiceCustomers.AsNoTracking()
                .Where(x => x.SrvServiceCustomerId == id && x.BranchId == branchId && !x.IsDeleted)
                .Select(x => new SrvServiceCustomerDto
                {
                    SrvServiceCustomerId = x.SrvServiceCustomerId,
                    BranchId = x.BranchId,
                    CustomerName = x.CustomerName,
                    ContactPerson = x.ContactPerson,
                    ContactNo = x.ContactNo,
                    EmailId = x.EmailId,
                    City = x.City,
                    PinCode = x.PinCode
                }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Creates when SrvServiceCustomerId is 0 and otherwise updates the existing row in the
        /// same branch. Nothing here checks for duplicates, so two customers may share a name or a
        /// contact number.
        /// </summary>
        public async Task<SrvSaveResultDto> SaveAsync(SrvServiceCustomerEntryDto dto, long branchId, string user)
        {
            // A null name becomes an empty string, so it fails the required check instead of being
            // stored.
            dto.CustomerName = dto.CustomerName?.Trim() ?? "";
            if (string.IsNullOrWhiteSpace(dto.CustomerName))
                return Fail("Customer name is required.");
            if (string.IsNullOrWhiteSpace(dto.ContactNo))
                return Fail("Contact number is required.");

            SrvServiceCustomer? entity;
            if (dto.SrvServiceCustomerId == 0)
            {
                entity = new SrvServiceCustomer { BranchId = branchId, UserCreated = user };
            }
            else
            {
                entity = await _context.SrvServiceCustomers.FirstOrDefaultAsync(x =>
                    x.SrvServiceCustomerId == dto.SrvServiceCustomerId && x.BranchId == branchId && !x.IsDeleted);
                if (entity == null) return Fail("Service customer not found.");
            }

            entity.CustomerName = dto.CustomerName;
            entity.ContactPerson = dto.ContactPerson;
            // Only the name and contact number are trimmed; the other fields are stored exactly as
            // given.
            entity.ContactNo = dto.ContactNo.Trim();
            entity.EmailId = dto.EmailId;
            entity.City = dto.City;
            entity.PinCode = dto.PinCode;
            entity.UserModified = user;

            if (dto.SrvServiceCustomerId == 0)
                _context.SrvServiceCustomers.Add(entity);

            await _context.SaveChangesAsync();
            // The id is read after SaveChangesAsync, so a new customer returns the key that the
            // database assigned.
            return Ok(entity.SrvServiceCustomerId, "Service customer saved.");
        }

        public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.SrvServiceCustomers.FirstOrDefaultAsync(x =>
                x.SrvServiceCustomerId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return Fail("Service customer not found.");

            // The second query runs only when no inward uses the customer. Both queries look up by
            // customer id with no branch filter, and only non-deleted references block the delete.
            var used = await _context.SrvServiceInwards.AnyAsync(x => x.SrvServiceCustomerId == id && !x.IsDeleted)
                    || await _context.SrvAMCContracts.AnyAsync(x => x.SrvServiceCustomerId == id && !x.IsDeleted);
            if (used) return Fail("This customer is already used on service inwards or AMC contracts.");

            // The row stays in the table with IsDeleted set, a local timestamp and DeletedBy fixed
            // to "SYSTEM".
            entity.IsDeleted = true;
            entity.DeletedOn = DateTime.Now;
            entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return Ok(null, "Service customer deleted.");
        }

        /// <summary>
        /// Fail leaves Id unset, while Ok carries the saved id or null.
        /// </summary>
        private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
        private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
    }
}
