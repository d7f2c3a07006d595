/*
 * Keeps container master rows per branch: paged search and count by container number, single
 * fetch, insert-or-update and soft delete, all through the injected ErpDbContext. Reads use
 * AsNoTracking and exclude rows flagged IsDeleted, while writes load tracked entities and commit
 * with SaveChangesAsync. SearchAsync and CountAsync share one filter, so a page and its total
 * agree.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IxneRex.Infrastructure.Services.Logistics
{
    /// <summary>Container CRUD + search against the LogisticsContainer master.</summary>
    public class LogisticsContainerService : ILogisticsContainerService
    {
        private readonly ErpDbContext _db;
        public LogisticsContainerService(ErpDbContext context) { _db = context; }

        public async Task<List<LogisticsContainerDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            // Branch scoping and the IsDeleted flag apply to every read in this class.
            var q = _db.LogisticsContainers.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                // The trimmed search text can match anywhere in the container number; a blank
                // search lists all live containers.
                q = q.Where(x => x.ContainerNumber.Contains(s));
            }
            // Descending id puts the newest containers first; pageNo 1 with pageSize 25 skips 0
            // rows and takes 25.
            return await q.OrderByDescending(x => x.LogisticsContainerId)
                          .Skip((pageNo - 1) * pageSize).Take(pageSize)
                          .Select(x => new LogisticsContainerDto
                          {
                              Id = x.LogisticsContainerId,
                              ContainerNumber = x.ContainerNumber,
                              ContainerType = x.ContainerType,
                              ShippingLine = x.ShippingLine,
                              SealNo = x.SealNo,
                              CurrentLocation = x.CurrentLocation,
                              Remarks = x.Remarks
                          }).ToListAsync();
        }

        /// <summary>
        /// This mirrors SearchAsync's filter without paging, so the caller can work out the page
        /// count.
        /// </summary>
        public async Task<int> CountAsync(long branchId, string? search)
        {
            var q = _db.LogisticsContainers.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                q = q.Where(x => x.ContainerNumber.Contains(s));
            }
            return await q.CountAsync();
        }

        public async Task<LogisticsContainerDto?> GetAsync(long id, long branchId)
        {
            var c = await _db.LogisticsContainers.AsNoTracking()
                .FirstOrDefaultAsync(x => x.LogisticsContainerId == id && x.BranchId == branchId && !x.IsDeleted);
            // Null is returned when the id is unknown, belongs to another branch, or is deleted.
            if (c == null) return null;
            return new LogisticsContainerDto
            {
                Id = c.LogisticsContainerId,
                ContainerNumber = c.ContainerNumber,
                ContainerType = c.ContainerType,
                ShippingLine = c.ShippingLine,
                SealNo = c.SealNo,
                CurrentLocation = c.CurrentLocation,
                Remarks = c.Remarks
            };
        }

        /// <summary>
        /// An Id above zero updates and any other value inserts; unlike the charge service, no
        /// saved id is returned. A missing row on update throws InvalidOperationException.
        /// </summary>
        public async Task<(bool Success, string Message)> SaveAsync(LogisticsContainerDto dto, long branchId, string user)
        {
            LogisticsContainer entity;
            if (dto.Id > 0)
            {
                entity = await _db.LogisticsContainers
                    .FirstOrDefaultAsync(x => x.LogisticsContainerId == dto.Id && x.BranchId == branchId)
                    ?? throw new System.InvalidOperationException("Container not found.");
            }
            else
            {
                entity = new LogisticsContainer { BranchId = branchId, UserCreated = user };
                _db.LogisticsContainers.Add(entity);
            }

            // ContainerNumber is trimmed without a null check, so it must be set; the optional
            // text fields stay null when null and are trimmed otherwise.
            entity.ContainerNumber = dto.ContainerNumber.Trim();
            entity.ContainerType = dto.ContainerType;
            entity.ShippingLine = dto.ShippingLine?.Trim();
            entity.SealNo = dto.SealNo?.Trim();
            entity.CurrentLocation = dto.CurrentLocation?.Trim();
            entity.Remarks = dto.Remarks?.Trim();
            // UserCreated was set only when the entity was created above.
            entity.UserModified = user;
            await _db.SaveChangesAsync();
            return (true, "Container saved.");
        }

        public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
        {
            var c = await _db.LogisticsContainers.FirstOrDefaultAsync(x => x.LogisticsContainerId == id && x.BranchId == branchId && !x.IsDeleted);
            if (c == null) return (false, "Container not found.");
            // The row is flagged rather than removed, so it drops out of every read, and a second
            // delete of it returns false.
            c.IsDeleted = true;
            c.DeletedOn = System.DateTime.UtcNow;
            c.UserModified = "SYSTEM";
            await _db.SaveChangesAsync();
            return (true, "Container deleted.");
        }
    }
}
