/*
 * Reads and writes miscellaneous charge rows for one branch through the shared ErpDbContext,
 * mapping entities to LogisticsChargeDto. Every query filters by branchId, and all of them except
 * the update lookup in SaveAsync exclude soft-deleted rows. SearchAsync and CountAsync build the
 * same filter, so a caller can pair a page with its total. GetAsync returns one record with its
 * shipment and cargo links, which the list methods leave out. Deletion only flags the row, and
 * GetByShipmentAsync and GetByOutwardCargoAsync list the live charges linked to one parent.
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
    /// <summary>
    /// Miscellaneous charge CRUD. Each charge is tied to a Shipment, Inward Cargo, Outward Cargo
    /// or Import Cargo via FK.
    /// </summary>
    public class LogisticsChargeService : ILogisticsChargeService
    {
        /// <summary>
        /// The injected context is shared by all methods, and each write method commits with its
        /// own SaveChangesAsync call.
        /// </summary>
        private readonly ErpDbContext _db;
        public LogisticsChargeService(ErpDbContext context) { _db = context; }

        public async Task<List<LogisticsChargeDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            // AsNoTracking is used because results are only projected to DTOs; the branch and
            // IsDeleted filters keep other branches' charges and deleted charges out.
            var q = _db.LogisticsCharges.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
            // A null, empty or whitespace-only search skips name filtering and lists every live
            // charge for the branch.
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                q = q.Where(x => x.ChargeName.Contains(s));
            }
            // Newest ids come first; with pageNo 3 and pageSize 20, Skip(40) returns rows 41 to
            // 60. The DTO built here leaves the shipment and cargo ids unset.
            return await q.OrderByDescending(x => x.LogisticsChargeId)
                          .Skip((pageNo - 1) * pageSize).Take(pageSize)
                          .Select(x => new LogisticsChargeDto
                          {
                              Id = x.LogisticsChargeId,
                              ChargeType = x.ChargeType,
                              ChargeName = x.ChargeName,
                              Amount = x.Amount,
                              IsCost = x.IsCost,
                              IsRevenue = x.IsRevenue,
                              Remarks = x.Remarks
                          }).ToListAsync();
        }

        /// <summary>
        /// This must build the same filter as SearchAsync, or the reported total will not match the
        /// pages.
        /// </summary>
        public async Task<int> CountAsync(long branchId, string? search)
        {
            var q = _db.LogisticsCharges.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                q = q.Where(x => x.ChargeName.Contains(s));
            }
            return await q.CountAsync();
        }

        public async Task<LogisticsChargeDto?> GetAsync(long id, long branchId)
        {
            var c = await _db.LogisticsCharges.AsNoTracking()
                .FirstOrDefaultAsync(x => x.LogisticsChargeId == id && x.BranchId == branchId && !x.IsDeleted);
            // This also returns null for an id from another branch or for a deleted charge, so a
            // caller cannot tell these cases apart.
            if (c == null) return null;
            return new LogisticsChargeDto
            {
                Id = c.LogisticsChargeId,
                ChargeType = c.ChargeType,
                ChargeName = c.ChargeName,
                Amount = c.Amount,
                IsCost = c.IsCost,
                IsRevenue = c.IsRevenue,
                LogisticsInwardCargoId = c.LogisticsInwardCargoId,
                LogisticsOutwardCargoId = c.LogisticsOutwardCargoId,
                LogisticsShipmentId = c.LogisticsShipmentId,
                LogisticsImportCargoId = c.LogisticsImportCargoId,
                Remarks = c.Remarks
            };
        }

        /// <summary>
        /// An Id above zero updates an existing row, and zero or a negative Id inserts a new one. A
        /// missing row on update throws InvalidOperationException instead of returning a false
        /// tuple.
        /// </summary>
        public async Task<(bool Success, string Message, long SavedId)> SaveAsync(LogisticsChargeDto dto, long branchId, string user)
        {
            LogisticsCharge entity;
            if (dto.Id > 0)
            {
                // The row is loaded with tracking, so SaveChangesAsync detects the assignments
                // below.
                entity = await _db.LogisticsCharges.FirstOrDefaultAsync(x => x.LogisticsChargeId == dto.Id && x.BranchId == branchId)
                         ?? throw new System.InvalidOperationException("Charge not found.");
            }
            else
            {
                // UserCreated is set only on insert; on update the stored value is kept.
                entity = new LogisticsCharge { BranchId = branchId, UserCreated = user };
                _db.LogisticsCharges.Add(entity);
            }

            entity.ChargeType = dto.ChargeType;
            // ChargeName is trimmed with no null check, so a null name throws here, while a null
            // Remarks stays null.
            entity.ChargeName = dto.ChargeName.Trim();
            entity.Amount = dto.Amount;
            entity.IsCost = dto.IsCost;
            entity.IsRevenue = dto.IsRevenue;
            entity.LogisticsInwardCargoId = dto.LogisticsInwardCargoId;
            entity.LogisticsOutwardCargoId = dto.LogisticsOutwardCargoId;
            entity.LogisticsShipmentId = dto.LogisticsShipmentId;
            entity.LogisticsImportCargoId = dto.LogisticsImportCargoId;
            entity.Remarks = dto.Remarks?.Trim();
            entity.UserModified = user;
            await _db.SaveChangesAsync();
            // SaveChangesAsync fills in the key of a new row, so the returned id is valid for both
            // insert and update.
            return (true, "Charge saved.", entity.LogisticsChargeId);
        }

        public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
        {
            var c = await _db.LogisticsCharges.FirstOrDefaultAsync(x => x.LogisticsChargeId == id && x.BranchId == branchId && !x.IsDeleted);
            if (c == null) return (false, "Charge not found.");
            // This is a soft delete: the row stays in the table and the IsDeleted filters hide it.
            // DeletedOn uses UTC, and UserModified is fixed to "SYSTEM" because no user is passed
            // in.
            c.IsDeleted = true;
            c.DeletedOn = System.DateTime.UtcNow;
            c.UserModified = "SYSTEM";
            await _db.SaveChangesAsync();
            return (true, "Charge deleted.");
        }

        /// <summary>
        /// The result is unpaged and unordered, and it is an empty list when the shipment has no
        /// live charges.
        /// </summary>
        public async Task<List<LogisticsChargeDto>> GetByShipmentAsync(long shipmentId, long branchId)
        {
            return await _db.LogisticsCharges.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsShipmentId == shipmentId)
                .Select(x => new LogisticsChargeDto
                {
                    Id = x.LogisticsChargeId,
                    ChargeType = x.ChargeType,
                    ChargeName = x.ChargeName,
                    Amount = x.Amount,
                    IsCost = x.IsCost,
                    IsRevenue = x.IsRevenue,
                    Remarks = x.Remarks
                }).ToListAsync();
        }

        public async Task<List<LogisticsChargeDto>> GetByOutwardCargoAsync(long outwardCargoId, long branchId)
        {
            return await _db.LogisticsCharges.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsOutwardCargoId == outwardCargoId)
                .Select(x => new LogisticsChargeDto
                {
                    Id = x.LogisticsChargeId,
                    ChargeType = x.ChargeType,
                    ChargeName = x.ChargeName,
                    Amount = x.Amount,
                    IsCost = x.IsCost,
                    IsRevenue = x.IsRevenue,
                    Remarks = x.Remarks
                }).ToListAsync();
        }
    }
}
