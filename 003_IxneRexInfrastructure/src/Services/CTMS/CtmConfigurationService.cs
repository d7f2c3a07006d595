/*
 * Reads and writes CTMS configuration rows through the ErpDbContext and returns them as DTOs,
 * scoping every query to the given branch plus global rows whose BranchId is null. GetActiveAsync
 * resolves the one configuration that applies to a branch and, if none is active, inserts and
 * returns a global default. SaveAsync validates the DTO, creates or updates a row, and keeps at
 * most one active global row by deactivating the others in the same save. DeleteAsync removes a
 * row in the same branch scope, and all results pass through Map or Fail.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS
{
    public class CtmConfigurationService : ICtmConfigurationService
    {
        /// <summary>
        /// Shared by all methods; entities loaded without AsNoTracking are tracked here, so
        /// SaveChangesAsync persists every pending edit made earlier in the same method.
        /// </summary>
        private readonly ErpDbContext _context;

        public CtmConfigurationService(ErpDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Prefers an active branch-specific row over an active global one, and never returns null
        /// because the fallback path creates a row.
        /// </summary>
        public async Task<CtmConfigurationDto?> GetActiveAsync(long branchId)
        {
            // For branch 5 with active rows {id 3, global} and {id 2, branch 5}, HasValue sorts
            // true first, so id 2 wins; among several branch rows, the highest id wins.
            var c = await _context.CtmConfigurations
                .AsNoTracking()
                .Where(x => x.IsActive && (x.BranchId == branchId || x.BranchId == null))
                .OrderByDescending(x => x.BranchId.HasValue)
                .ThenByDescending(x => x.CtmConfigurationId)
                .FirstOrDefaultAsync();

            if (c != null)
                return Map(c);

            // fallback if seed is missing
            var global = new CtmConfiguration
            {
                BranchId = null,
                TrackingMethod = CtmTrackingMethod.Cylinder,
                CylinderTrackingLevel = CtmCylinderTrackingLevel.AllTransactions,
                RentalEnabled = false,
                SalesOutwardMultipleBranches = false,
                OrderReferenceRequired = false,
                IsActive = true,
                Remarks = "Auto-created default CTMS configuration",
                UserCreated = "SYSTEM"
            };

            // This read method writes to the database here, so a later call finds this row instead
            // of inserting another.
            _context.CtmConfigurations.Add(global);
            await _context.SaveChangesAsync();

            return Map(global);
        }

        /// <summary>
        /// Returns global and branch rows together, active ones first and then in ascending id
        /// order; inactive rows are included.
        /// </summary>
        public async Task<List<CtmConfigurationDto>> GetAllAsync(long branchId)
        {
            var list = await _context.CtmConfigurations
                .AsNoTracking()
                .Where(x => x.BranchId == null || x.BranchId == branchId)
                .OrderByDescending(x => x.IsActive)
                .ThenBy(x => x.CtmConfigurationId)
                .ToListAsync();

            return list.Select(Map).ToList();
        }

        public async Task<CtmSaveResultDto> SaveAsync(CtmConfigurationDto dto, long branchId, string user)
        {
            // A cylinder tracking method needs a level; other methods may leave it null.
            if (dto.CylinderTrackingLevel == null && dto.TrackingMethod == CtmTrackingMethod.Cylinder)
                return Fail("Cylinder Tracking Level is required when tracking by Cylinder.");

            // A null BranchId means a global row, which any branch may save.
            if (dto.BranchId != null && dto.BranchId != branchId)
                return Fail("Configuration branch does not match the current branch.");

            if (dto.CtmConfigurationId == 0)
            {
                // Checks the whole table without a branch filter, so a new record is only created
                // when no configuration row exists at all.
                var exists = await _context.CtmConfigurations.AnyAsync();
                if (exists)
                    return Fail("General Configuration already exists. Edit the existing record instead of creating another one.");
            }

            CtmConfiguration entity;

            if (dto.CtmConfigurationId == 0)
            {
                entity = new CtmConfiguration { UserCreated = user };
                _context.CtmConfigurations.Add(entity);
            }
            else
            {
                // Tracked load, so the assignments below become an update; a row from another
                // branch is reported as not found.
                entity = await _context.CtmConfigurations
                    .FirstOrDefaultAsync(x => x.CtmConfigurationId == dto.CtmConfigurationId && (x.BranchId == null || x.BranchId == branchId));
                if (entity == null)
                    return Fail("Configuration record not found.");
            }

            entity.BranchId = dto.BranchId;
            entity.TrackingMethod = dto.TrackingMethod;
            // The level is cleared whenever the method is not Cylinder, so a stale level never
            // survives a method change.
            entity.CylinderTrackingLevel =
                dto.TrackingMethod == CtmTrackingMethod.Cylinder ? dto.CylinderTrackingLevel : null;
            entity.RentalEnabled = dto.RentalEnabled;
            entity.SalesOutwardMultipleBranches = dto.SalesOutwardMultipleBranches;
            entity.OrderReferenceRequired = dto.OrderReferenceRequired;

            entity.StockInBookReferenceRequired = dto.StockInBookReferenceRequired;
            entity.SalesBookReferenceRequired = dto.SalesBookReferenceRequired;
            entity.EmptyReceiptBookReferenceRequired = dto.EmptyReceiptBookReferenceRequired;
            entity.EmptyOutwardBookReferenceRequired = dto.EmptyOutwardBookReferenceRequired;
            entity.SalesReturnBookReferenceRequired = dto.SalesReturnBookReferenceRequired;
            entity.EmptyOutwardReturnBookReferenceRequired = dto.EmptyOutwardReturnBookReferenceRequired;
            entity.DamageReturnBookReferenceRequired = dto.DamageReturnBookReferenceRequired;
            entity.ScrapBookReferenceRequired = dto.ScrapBookReferenceRequired;

            entity.IsActive = dto.IsActive;
            entity.Remarks = dto.Remarks;
            entity.UserModified = user;

            // Keeps a single active global row: saving one active global row deactivates every
            // other active global row, while branch rows are left alone.
            if (entity.IsActive && entity.BranchId == null)
            {
                var others = await _context.CtmConfigurations
                    .Where(x => x.CtmConfigurationId != entity.CtmConfigurationId && x.IsActive && x.BranchId == null)
                    .ToListAsync();

                foreach (var other in others)
                {
                    other.IsActive = false;
                    other.UserModified = user;
                }
            }

            // Inserts or updates the entity and the deactivations in one SaveChangesAsync call.
            await _context.SaveChangesAsync();

            // Id is read after saving, so for a new row it holds the key assigned on insert.
            return new CtmSaveResultDto
            {
                Success = true,
                Message = "CTMS configuration saved.",
                Id = entity.CtmConfigurationId
            };
        }

        /// <summary>
        /// Removes the row outright; a missing id or one owned by another branch yields the same
        /// not-found failure.
        /// </summary>
        public async Task<CtmSaveResultDto> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.CtmConfigurations
                .FirstOrDefaultAsync(x => x.CtmConfigurationId == id && (x.BranchId == null || x.BranchId == branchId));

            if (entity == null)
                return Fail("Configuration record not found.");

            _context.CtmConfigurations.Remove(entity);
            await _context.SaveChangesAsync();

            return new CtmSaveResultDto
            {
                Success = true,
                Message = "CTMS configuration deleted."
            };
        }

        /// <summary>
        /// Copies the stored settings field by field; the audit fields UserCreated and UserModified
        /// are not carried into the DTO.
        /// </summary>
        private static CtmConfigurationDto Map(CtmConfiguration x)
        {
            return new CtmConfigurationDto
            {
                CtmConfigurationId = x.CtmConfigurationId,
                BranchId = x.BranchId,

                TrackingMethod = x.TrackingMethod,
                CylinderTrackingLevel = x.CylinderTrackingLevel,

                RentalEnabled = x.RentalEnabled,
                SalesOutwardMultipleBranches = x.SalesOutwardMultipleBranches,
                OrderReferenceRequired = x.OrderReferenceRequired,

                StockInBookReferenceRequired = x.StockInBookReferenceRequired,
                SalesBookReferenceRequired = x.SalesBookReferenceRequired,
                EmptyReceiptBookReferenceRequired = x.EmptyReceiptBookReferenceRequired,
                EmptyOutwardBookReferenceRequired = x.EmptyOutwardBookReferenceRequired,
                SalesReturnBookReferenceRequired = x.SalesReturnBookReferenceRequired,
                EmptyOutwardReturnBookReferenceRequired = x.EmptyOutwardReturnBookReferenceRequired,
                DamageReturnBookReferenceRequired = x.DamageReturnBookReferenceRequired,
                ScrapBookReferenceRequired = x.ScrapBookReferenceRequired,

                IsActive = x.IsActive,
                Remarks = x.Remarks
            };
        }

        /// <summary>
        /// Builds a failed result with only a message; Id keeps its default value.
        /// </summary>
        private static CtmSaveResultDto Fail(string message)
        {
            return new CtmSaveResultDto
            {
                Success = false,
                Message = message
            };
        }
    }
}
