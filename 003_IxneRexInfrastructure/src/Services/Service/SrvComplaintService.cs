/*
 * Keeps a per-branch list of complaint entries with paged search and count, single fetch, save
 * with duplicate checks and code generation, soft delete, and bulk seeding from a category
 * catalog. Every read and write is scoped by branchId and skips rows flagged IsDeleted, so deleted
 * complaints drop out of lists and free their name and code for reuse. Validation failures come
 * back as SrvSaveResultDto values from the Ok and Fail helpers rather than as exceptions.
 */
using IxneRex.Core.Constants.Service;
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service
{
    public class SrvComplaintService : ISrvComplaintService
    {
        private readonly ErpDbContext _context;
        public SrvComplaintService(ErpDbContext context) => _context = context;

        /// <summary>
        /// Returns one page ordered by name, with pageNo starting at 1: pageNo 3 with pageSize 20
        /// skips 40 rows and takes the next 20. A search text that is not blank is trimmed and
        /// matched as a substring of either code or name.
        /// </summary>
        public async Task<List<SrvComplaintDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            var query = _context.SrvComplaints.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.ComplaintCode.Contains(s) || x.ComplaintName.Contains(s));
            }
            return await query.OrderBy(x => x.ComplaintName)
                .Skip((pageNo - 1) * pageSize)
                .Take(pageSize)
                .Select(x => new SrvComplaintDto
                {
                    SrvComplaintId = x.SrvComplaintId,
                    BranchId = x.BranchId,
                    ComplaintCode = x.ComplaintCode,
                    ComplaintName = x.ComplaintName,
                    IsActive = x.IsActive,
                    Remarks = x.Remarks
                }).ToListAsync();
        }

        /// <summary>
        /// Applies the same branch, deletion and search filter as SearchAsync, so the total matches
        /// the pages it returns.
        /// </summary>
        public async Task<int> CountAsync(long branchId, string? search)
        {
            var query = _context.SrvComplaints.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.ComplaintName.Contains(s) || x.ComplaintCode.Contains(s));
            }
            return await query.CountAsync();
        }

        /// <summary>
        /// Yields null when the id does not exist, belongs to another branch or is soft-deleted.
        /// </summary>
        public async Task<SrvComplaintDto?> GetAsync(long id, long branchId)
        {
            return await _context.SrvComplaints.AsNoTracking()
                .Where(x => x.SrvComplaintId == id && x.BranchId == branchId && !x.IsDeleted)
                .Select(x => new SrvComplaintDto
                {
                    SrvComplaintId = x.SrvComplaintId,
                    BranchId = x.BranchId,
                    ComplaintCode = x.ComplaintCode,
                    ComplaintName = x.ComplaintName,
                    IsActive = x.IsActive,
                    Remarks = x.Remarks
                }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Creates when SrvComplaintId is 0 and otherwise updates. Validation and duplicate checks
        /// run before any row is loaded or added, so a failed check leaves the database unchanged.
        /// </summary>
        public async Task<SrvSaveResultDto> SaveAsync(SrvComplaintEntryDto dto, long branchId, string user)
        {
            dto.ComplaintName = dto.ComplaintName.Trim();
            if (string.IsNullOrWhiteSpace(dto.ComplaintName))
                return Fail("Complaint name is required.");

            // A blank code means one is generated below for a new complaint; a given code is checked
            // for duplicates.
            var code = string.IsNullOrWhiteSpace(dto.ComplaintCode) ? null : dto.ComplaintCode.Trim();

            if (code != null)
            {
                // Excluding the row's own id lets an update keep its current code. Comparing
                // upper-cased values makes 'abc' clash with 'ABC', and because deleted rows are
                // ignored, their codes can be reused.
                var codeDup = await _context.SrvComplaints.AnyAsync(x => x.BranchId == branchId
                    && x.SrvComplaintId != dto.SrvComplaintId && !x.IsDeleted
                    && x.ComplaintCode.ToUpper() == code.ToUpper());
                if (codeDup) return Fail("Complaint code '" + code + "' already exists.");
            }

            // Names must be unique in the same way: case-insensitive, within the branch, among
            // non-deleted rows.
            var nameDup = await _context.SrvComplaints.AnyAsync(x => x.BranchId == branchId
                && x.SrvComplaintId != dto.SrvComplaintId && !x.IsDeleted
                && x.ComplaintName.ToUpper() == dto.ComplaintName.ToUpper());
            if (nameDup) return Fail("Complaint name '" + dto.ComplaintName + "' already exists.");

            SrvComplaint? entity;
            if (dto.SrvComplaintId == 0)
            {
                entity = new SrvComplaint { BranchId = branchId, UserCreated = user };
            }
            else
            {
                // The entity is loaded tracked, so the assignments below are saved as changes to
                // that row. A row from another branch, or one already deleted, counts as not
                // found.
                entity = await _context.SrvComplaints.FirstOrDefaultAsync(x =>
                    x.SrvComplaintId == dto.SrvComplaintId && x.BranchId == branchId && !x.IsDeleted);
                if (entity == null) return Fail("Complaint not found.");
            }

            // Generated codes are "CMP" plus a six-digit number from the count of all branch rows
            // including deleted ones: with 41 rows the next is CMP000042. On update with a blank
            // code the existing code is kept.
            entity.ComplaintCode = code ?? (dto.SrvComplaintId != 0 ? entity.ComplaintCode : "CMP" + (await _context.SrvComplaints.IgnoreQueryFilters().CountAsync(x => x.BranchId == branchId) + 1).ToString("000000"));
            entity.ComplaintName = dto.ComplaintName;
            entity.IsActive = dto.IsActive;
            entity.Remarks = dto.Remarks;
            // UserModified is set on both create and update, while UserCreated is set only when a
            // new entity is built.
            entity.UserModified = user;

            if (dto.SrvComplaintId == 0)
                _context.SrvComplaints.Add(entity);

            await _context.SaveChangesAsync();
            // The id is read after SaveChangesAsync, so for a new complaint it holds the key that
            // the database assigned.
            return Ok(entity.SrvComplaintId, "Complaint saved.");
        }

        /// <summary>
        /// This is a soft delete: the row stays, with IsDeleted set, a local timestamp and
        /// DeletedBy fixed to "SYSTEM". A second call for the same id finds no row and fails.
        /// </summary>
        public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.SrvComplaints.FirstOrDefaultAsync(x =>
                x.SrvComplaintId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return Fail("Complaint not found.");

            entity.IsDeleted = true;
            entity.DeletedOn = DateTime.Now;
            entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return Ok(null, "Complaint deleted.");
        }

        /// <summary>
        /// Adds the catalog's default complaints for a category and skips names that are already
        /// present. For an unknown category the catalog returns null, and the method fails without
        /// making changes.
        /// </summary>
        public async Task<SrvSaveResultDto> ApplyDefaultsAsync(string category, long branchId, string user)
        {
            var defaults = SrvComplaintCatalog.Names(category);
            if (defaults == null) return Fail("Select a valid complaint category.");

            var existing = (await _context.SrvComplaints.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted)
                .Select(x => x.ComplaintName).ToListAsync())
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Codes continue from the branch row count, as in SaveAsync. With 10 rows and three
            // new names, the codes are CMP000011, CMP000012 and CMP000013.
            var seq = await _context.SrvComplaints.IgnoreQueryFilters().CountAsync(x => x.BranchId == branchId) + 1;
            var added = 0;

            foreach (var name in defaults)
            {
                if (existing.Contains(name)) continue;
                _context.SrvComplaints.Add(new SrvComplaint
                {
                    BranchId = branchId,
                    ComplaintCode = "CMP" + (seq++).ToString("000000"),
                    ComplaintName = name,
                    IsActive = true,
                    Remarks = category,
                    UserCreated = user
                });
                // Adding the name to the set also skips a name that appears twice in the catalog
                // list, and added counts only real inserts.
                existing.Add(name); added++;
            }

            await _context.SaveChangesAsync();
            return added == 0
                ? Ok(null, "All default complaints for '" + category + "' already exist.")
                : Ok(null, added + " default complaint(s) added for '" + category + "'.");
        }

        /// <summary>
        /// Fail leaves Id unset, while Ok carries the saved id, or null for operations that have
        /// none.
        /// </summary>
        private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
        private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
    }
}
