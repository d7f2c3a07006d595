/*
 * Keeps vehicle loads for a branch: paged listing and counts, a detailed read, saving a load as a
 * draft or as loaded, cancelling it, deleting drafts, and finding cylinders that can be loaded.
 * SaveAsync checks the vehicle, the driver's role and the cylinder lines, then either rewrites an
 * existing draft's lines or creates a new load whose reference comes from the number series.
 * Marking a load Loaded moves each cylinder from AtStore to InTransit with a StatusRef naming the
 * load, and CancelAsync later finds those cylinders by that reference to put them back. Each write
 * ends with one SaveChangesAsync on the shared context, so tracked cylinder and load changes are
 * written together.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Extensions;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>Vehicle Load: dispatch of cylinders on a transport asset.</summary>
public class CtmVehicleLoadService : ICtmVehicleLoadService
{
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeriesService;

    public CtmVehicleLoadService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    /// <summary>
    /// Kept as an expression tree so FindLoadableCylinderAsync can pass it to Select and have the
    /// projection, including the null-guarded navigation names, run inside the database query.
    /// </summary>
    private static readonly Expression<Func<CtmCylinder, CtmCylinderDto>> MapExpression = x => new CtmCylinderDto
    {
        CtmCylinderId = x.CtmCylinderId,
        BranchId = x.BranchId,
        CylinderName = x.CylinderName,
        OriginalNo = x.OriginalNo,
        QrCode = x.QrCode,
        TrackId = x.TrackId,
        Capacity = x.Capacity,
        UnitId = x.UnitId,
        UnitSymbol = x.Unit != null ? x.Unit.Symbol : null,
        CurrentItemId = x.CurrentItemId,
        ItemName = x.CurrentItem != null ? x.CurrentItem.ItemName : null,
        OwnerLedgerId = x.OwnerLedgerId,
        OwnerName = x.OwnerLedger != null ? x.OwnerLedger.LedgerName : null,
        Status = x.Status,
        MovementStatus = x.MovementStatus,
        StatusRef = x.StatusRef,
        CurrentLedgerId = x.CurrentLedgerId,
        IsActive = x.IsActive,
        Remarks = x.Remarks
    };

    /// <summary>
    /// Pages newest LoadDate first with a 1-based pageNo: pageNo 3 with pageSize 20 skips 40 rows.
    /// The filtered Include brings only non-deleted details, and the DTOs are built in memory after
    /// ToListAsync, so CylinderCount counts those details.
    /// </summary>
    public async Task<List<CtmVehicleLoadDto>> SearchAsync(long branchId, int pageNo, int pageSize)
    {
        return (await _context.CtmVehicleLoads.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .OrderByDescending(x => x.LoadDate)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Include(x => x.Vehicle)
            .Include(x => x.Details.Where(d => !d.IsDeleted))
            .ToListAsync())
            .Select(x => new CtmVehicleLoadDto
            {
                CtmVehicleLoadId = x.CtmVehicleLoadId,
                BranchId = x.BranchId,
                RefNo = x.RefNo,
                LoadDate = x.LoadDate,
                FYear = x.FYear,
                VehicleId = x.VehicleId,
                VehicleNumber = x.Vehicle != null ? x.Vehicle.VehicleNumber : "",
                DriverUserId = x.DriverUserId,
                DriverName = x.DriverName,
                DriverMobileNo = x.DriverMobileNo,
                HelperName = x.HelperName,
                TruckNo = x.TruckNo,
                Status = x.Status,
                Remarks = x.Remarks,
                CylinderCount = x.Details.Count
            }).ToList();
    }

    /// <summary>
    /// Uses the same branch and soft-delete filter as SearchAsync, so it gives the total that
    /// SearchAsync pages through.
    /// </summary>
    public Task<int> CountAsync(long branchId) =>
        _context.CtmVehicleLoads.AsNoTracking()
            .CountAsync(x => x.BranchId == branchId && !x.IsDeleted);

    /// <summary>
    /// The same detail filter is repeated on every Include path, because EF Core needs one filter
    /// per navigation. The details are ordered by LineNo in memory when the DTO is built.
    /// </summary>
    public async Task<CtmVehicleLoadDto?> GetAsync(long id, long branchId)
    {
        var e = await _context.CtmVehicleLoads.AsNoTracking()
            .Include(x => x.Vehicle)
            .Include(x => x.Details.Where(d => !d.IsDeleted)).ThenInclude(x => x.Item)
            .Include(x => x.Details.Where(d => !d.IsDeleted)).ThenInclude(x => x.Unit)
            .Include(x => x.Details.Where(d => !d.IsDeleted)).ThenInclude(x => x.OwnerLedger)
            .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == id && x.BranchId == branchId && !x.IsDeleted);
        if (e is null) return null;

        return new CtmVehicleLoadDto
        {
            CtmVehicleLoadId = e.CtmVehicleLoadId,
            BranchId = e.BranchId,
            RefNo = e.RefNo,
            LoadDate = e.LoadDate,
            FYear = e.FYear,
            VehicleId = e.VehicleId,
            VehicleNumber = e.Vehicle?.VehicleNumber ?? "",
            DriverUserId = e.DriverUserId,
            DriverName = e.DriverName,
            DriverMobileNo = e.DriverMobileNo,
            HelperName = e.HelperName,
            TruckNo = e.TruckNo,
            Status = e.Status,
            Remarks = e.Remarks,
            CylinderCount = e.Details.Count,
            Details = e.Details.OrderBy(x => x.LineNo).Select(x => new CtmVehicleLoadDetailDto
            {
                LineNo = x.LineNo,
                CylinderId = x.CylinderId ?? 0,
                CylinderName = x.CylinderName,
                QrCode = x.QrCode,
                ItemId = x.ItemId,
                ItemName = x.Item?.ItemName,
                UnitId = x.UnitId,
                UnitSymbol = x.Unit?.Symbol,
                Capacity = x.Capacity,
                OwnerLedgerId = x.OwnerLedgerId,
                OwnerName = x.OwnerLedger?.LedgerName,
                Status = x.Status,
                Remarks = x.Remarks
            }).ToList()
        };
    }

    /// <summary>
    /// Checks run in order and the first failure is returned as a result, not thrown: vehicle,
    /// driver, lines, then each cylinder, and only for a Loaded request the cylinder statuses.
    /// </summary>
    public async Task<CtmSaveResultDto> SaveAsync(CtmVehicleLoadEntryDto dto, long branchId, string user)
    {
        if (dto.VehicleId <= 0) return Fail("Select a vehicle.");

        var vehicle = await _context.CtmVehicles.AsNoTracking()
            .FirstOrDefaultAsync(x => x.CtmVehicleId == dto.VehicleId && x.BranchId == branchId
                                      && x.IsActive && !x.IsDeleted);
        if (vehicle is null) return Fail("Select a valid active vehicle.");

        // Rejects both a missing driver and any id of zero or less.
        if (dto.DriverUserId is null or <= 0)
            return Fail("Select a driver for this load.");

        var driverUser = await _context.AdmUsers.AsNoTracking()
            .FirstOrDefaultAsync(x => x.UserId == dto.DriverUserId && x.IsActive);
        if (driverUser is null) return Fail("Selected driver user is not valid.");

        // The user counts as a driver only when their single RoleId points to a role whose code is
        // DRIVER.
        var isDriver = await _context.AdmRoles.AsNoTracking()
            .AnyAsync(x => x.RoleId == driverUser.RoleId && x.RoleCode == "DRIVER");
        if (!isDriver) return Fail("Selected user does not have the Driver role.");

        // Name and mobile always come from the user record, so values sent in the DTO are
        // overwritten.
        dto.DriverName = driverUser.FullName;
        dto.DriverMobileNo = driverUser.MobileNo;

        // Lines without a positive CylinderId are dropped and repeated cylinders keep their first
        // line: ids 5, 0, 5, 7 become 5 and 7.
        var lines = dto.Details.Where(x => x.CylinderId > 0).DistinctBy(x => x.CylinderId).ToList();
        if (lines.Count == 0) return Fail("Add at least one cylinder to the load.");

        // Also runs for edits, so saving a draft again moves its FYear to the current year while
        // its RefNo stays unchanged.
        var fy = await GetCurrentFyAsync(branchId);
        // The raw delete of an edit's old lines and the save share one transaction, so a Fail
        // below leaves the draft as it was. A new load draws its number in a transaction of its
        // own.
        await using var transaction = dto.CtmVehicleLoadId > 0 ? await _context.Database.BeginTransactionAsync() : null;
        CtmVehicleLoad entity;
        if (dto.CtmVehicleLoadId > 0)
        {
            var existing = await _context.CtmVehicleLoads
                .Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == dto.CtmVehicleLoadId && x.BranchId == branchId && !x.IsDeleted);
            if (existing is null) return Fail("Vehicle load not found.");
            entity = existing;
            if (entity.Status != CtmVehicleLoadStatus.Draft)
                return Fail("Only draft loads can be edited. Cancel the load first.");

            // The old detail rows are removed straight in the database, outside the change
            // tracker; the tracked copies are then detached so SaveChanges does not try to delete
            // or update rows that no longer exist.
            await _context.Database.ExecuteSqlRawAsync(
                "DELETE FROM CtmVehicleLoadDetails WHERE CtmVehicleLoadId = {0}", dto.CtmVehicleLoadId);
            foreach (var detail in entity.Details)
                _context.Entry(detail).State = EntityState.Detached;
            // Emptied so that only the rebuilt lines below are inserted, numbered again from 1.
            entity.Details.Clear();
            entity.UserModified = user;
        }
        else
        {
            // The reference is drawn before the cylinder lines are checked, so a later Fail can
            // follow a number that has already been issued.
            entity = new CtmVehicleLoad { BranchId = branchId, RefNo = await GenerateRefNoAsync(branchId, fy) };
            entity.UserCreated = user;
            _context.CtmVehicleLoads.Add(entity);
        }

        entity.VehicleId = dto.VehicleId;
        entity.LoadDate = dto.LoadDate;
        entity.FYear = fy;
        entity.DriverUserId = dto.DriverUserId;
        entity.DriverName = dto.DriverName;
        entity.DriverMobileNo = dto.DriverMobileNo;
        entity.HelperName = dto.HelperName;
        entity.TruckNo = vehicle.VehicleNumber; // mirror for display
        entity.Remarks = dto.Remarks;

        // Line numbers follow the order of the deduplicated lines, starting at 1.
        var lineNo = 1;
        foreach (var line in lines)
        {
            // One query per line; the cylinder's name, code, item, unit, capacity and owner are
            // copied into the detail, so the load keeps its own copy of these values when the
            // cylinder changes later.
            var cyl = await _context.CtmCylinders.AsNoTracking()
                .FirstOrDefaultAsync(x => x.CtmCylinderId == line.CylinderId && x.BranchId == branchId
                                          && !x.IsDeleted && x.IsActive);
            // Any invalid cylinder aborts the whole save before SaveChanges; for an edit the
            // earlier raw delete is rolled back with the transaction.
            if (cyl is null) return Fail($"Cylinder {line.CylinderName} is not valid for this branch.");

            entity.Details.Add(new CtmVehicleLoadDetail
            {
                LineNo = lineNo++,
                CylinderId = cyl.CtmCylinderId,
                CylinderName = cyl.CylinderName,
                QrCode = cyl.QrCode,
                ItemId = cyl.CurrentItemId,
                UnitId = cyl.UnitId,
                Capacity = cyl.Capacity,
                OwnerLedgerId = cyl.OwnerLedgerId,
                Status = CtmVehicleLoadDetailStatus.Loaded,
                Remarks = line.Remarks,
                UserCreated = user
            });
        }

        // For a new load this is the number just generated; it goes into the cylinders' StatusRef
        // and the result message.
        var loadRef = entity.RefNo;
        // Any requested status other than Loaded, including Cancelled or Completed, is saved as
        // Draft.
        if (dto.Status == CtmVehicleLoadStatus.Loaded)
        {
            // Load for real: every cylinder must currently be At Store.
            var validationError = await LoadCylindersAsync(lines, loadRef, branchId, user);
            // Returned before SaveChangesAsync, so neither the load nor any cylinder status
            // already changed in memory is written.
            if (validationError != null) return validationError;
            entity.Status = CtmVehicleLoadStatus.Loaded;
        }
        else
        {
            entity.Status = CtmVehicleLoadStatus.Draft;
        }

        // For a new load the database assigns CtmVehicleLoadId here, which is why the result reads
        // the Id afterwards.
        await _context.SaveChangesAsync();
        // Only edits opened a transaction; a new load is written by SaveChangesAsync alone.
        if (transaction != null) await transaction.CommitAsync();
        return new CtmSaveResultDto { Success = true, Id = entity.CtmVehicleLoadId,
            Message = entity.Status == CtmVehicleLoadStatus.Loaded
                ? $"Load {loadRef} loaded; cylinders marked In Transit."
                : $"Load {loadRef} saved as draft." };
    }

    /// <summary>
    /// Drafts and loaded loads can be cancelled; a draft only changes status, while a loaded load
    /// first hands back its cylinders.
    /// </summary>
    public async Task<CtmSaveResultDto> CancelAsync(long id, long branchId, string user)
    {
        var entity = await _context.CtmVehicleLoads.Include(x => x.Details.Where(d => !d.IsDeleted))
            .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Vehicle load not found.");
        if (entity.Status == CtmVehicleLoadStatus.Cancelled) return Fail("Load is already cancelled.");
        if (entity.Status == CtmVehicleLoadStatus.Completed)
            return Fail("Completed loads cannot be cancelled.");

        if (entity.Status == CtmVehicleLoadStatus.Loaded)
        {
            // Reverse: free cylinders still belonging to this load back to At Store.
            var cylinderIds = entity.Details.Where(x => x.CylinderId != null)
                .Select(x => x.CylinderId!.Value).Distinct().ToList();
            // Loaded with tracking so the status changes below are written by the SaveChangesAsync
            // at the end.
            var cylinders = await _context.CtmCylinders.Where(x => cylinderIds.Contains(x.CtmCylinderId)).ToListAsync();
            foreach (var cyl in cylinders.Where(c => c.Status == CtmCylinderStatus.InTransit))
            {
                // A cylinder is freed only while its StatusRef still names this load, compared
                // case-insensitively; "Loaded / VEHLOAD-<fy>-00012" matches load
                // VEHLOAD-<fy>-00012, while a cylinder whose StatusRef names another load is left
                // alone.
                if ((cyl.StatusRef ?? "").Contains(entity.RefNo, StringComparison.OrdinalIgnoreCase))
                {
                    cyl.Status = CtmCylinderStatus.AtStore;
                    cyl.CurrentLedgerId = null;
                    cyl.StatusRef = $"Reversed / {entity.RefNo}";
                    cyl.StatusOn = DateTime.Now;
                    cyl.UserModified = user;
                }
            }
        }

        // Set whether or not any cylinder matched, so a load whose cylinders have all moved on
        // still cancels.
        entity.Status = CtmVehicleLoadStatus.Cancelled;
        entity.UserModified = user;
        await _context.SaveChangesAsync();
        return new CtmSaveResultDto { Success = true, Message = $"Load {entity.RefNo} cancelled; cylinder statuses restored." };
    }

    public async Task<CtmSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.CtmVehicleLoads
            .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Vehicle load not found.");
        // Loaded, cancelled and completed loads are refused; a loaded load must be cancelled first
        // so its cylinders are released.
        if (entity.Status != CtmVehicleLoadStatus.Draft)
            return Fail("Only draft loads can be deleted. Cancel loaded loads first.");

        _context.CtmVehicleLoads.Remove(entity);
        await _context.SaveChangesAsync();
        return new CtmSaveResultDto { Success = true, Message = $"Draft load {entity.RefNo} deleted." };
    }

    /// <summary>Lookup an active cylinder for load entry by qr-code / track / original no / name.</summary>
    public Task<CtmCylinderDto?> FindLoadableCylinderAsync(long branchId, string key)
    {
        // The key is trimmed and uppercased; QrCode, OriginalNo and CylinderName are uppercased
        // before comparing, but TrackId is compared as stored. Only AtStore cylinders match, and
        // with several matches the first returned row wins.
        var k = key.Trim().ToUpper();
        return _context.CtmCylinders.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted && x.Status == CtmCylinderStatus.AtStore &&
                (x.TrackId == k || (x.QrCode != null && x.QrCode.ToUpper() == k)
                 || (x.OriginalNo != null && x.OriginalNo.ToUpper() == k)
                 || (x.CylinderName != null && x.CylinderName.ToUpper() == k)))
            .Select(MapExpression)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Returns null on success or a failure result; the cylinders it changes stay tracked, and the
    /// caller writes them with its own SaveChangesAsync.
    /// </summary>
    private async Task<CtmSaveResultDto?> LoadCylindersAsync(List<CtmVehicleLoadDetailDto> lines, string refNo, long branchId, string user)
    {
        var cylinderIds = lines.Select(x => x.CylinderId).Distinct().ToList();
        var cylinders = await _context.CtmCylinders.Where(x => cylinderIds.Contains(x.CtmCylinderId)).ToListAsync();
        // The ids are already distinct, so a shorter result means at least one id has no cylinder
        // row.
        if (cylinders.Count != cylinderIds.Count) return Fail("One or more selected cylinders are not valid.");

        foreach (var line in lines)
        {
            // First cannot fail here, because the count check above ensures every id was found.
            var cyl = cylinders.First(x => x.CtmCylinderId == line.CylinderId);
            // The first cylinder not AtStore stops the loop; cylinders set to InTransit before it
            // remain changed only in memory.
            if (cyl.Status != CtmCylinderStatus.AtStore)
                return Fail($"Cylinder {cyl.CylinderName} is currently {cyl.Status}; only At-Store cylinders can be loaded.");
            cyl.Status = CtmCylinderStatus.InTransit;
            cyl.StatusOn = DateTime.Now;
            cyl.StatusRef = $"Loaded / {refNo}";
            cyl.UserModified = user;
        }
        return null;
    }

    /// <summary>
    /// Finds the branch's company, then its current, unclosed financial year with the earliest
    /// FromDate; with none found the code is worked out from today's date instead.
    /// </summary>
    private async Task<string> GetCurrentFyAsync(long branchId)
    {
        var companyId = await _context.AdmBranches.AsNoTracking()
            .Where(x => x.BranchId == branchId).Select(x => x.CompanyId).FirstOrDefaultAsync();
        var fy = await _context.AdmFinancialYears.AsNoTracking()
            .Where(x => x.CompanyId == companyId && x.IsCurrent && !x.IsClosed)
            .OrderBy(x => x.FromDate)
            .FirstOrDefaultAsync();
        return fy is null ? FinancialYearHelper.CodeForDate(DateTime.Now) : FinancialYearHelper.Code(fy.FromDate);
    }

    /// <summary>
    /// The series is keyed by the year code, so each financial year numbers its loads in a series
    /// of its own, and the result has the form VEHLOAD-{fy}-{assigned}.
    /// </summary>
    private async Task<string> GenerateRefNoAsync(long branchId, string fy)
    {
        var assigned = await _numberSeriesService.GenerateOrCreateAsync(
            branchId, "CTM", $"VEHLOAD-{fy}", $"VEHLOAD {fy}", 5, "");
        return $"VEHLOAD-{fy}-{assigned}";
    }

    /// <summary>
    /// Every validation failure goes through this helper, so callers receive Success false with the
    /// message and never an exception.
    /// </summary>
    private static CtmSaveResultDto Fail(string message) => new() { Success = false, Message = message };
}
