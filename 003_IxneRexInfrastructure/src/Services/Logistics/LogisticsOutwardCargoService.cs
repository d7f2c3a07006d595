/*
 * Reads and writes branch-scoped outward cargo headers and their detail lines, leaving
 * soft-deleted rows out of every read. SearchAsync and CountAsync build the same branch and text
 * filter, so a page and its total describe the same set. GetAsync loads one header with its
 * customer ledger and lines into a full DTO. SaveAsync either loads an existing header with its
 * lines and reconciles them through SyncOutwardDetails, or builds a new header, numbers it from
 * branch configuration or the client, then copies the header fields and saves everything in one
 * call.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

public class LogisticsOutwardCargoService : ILogisticsOutwardCargoService
{
    private readonly ErpDbContext _context;
    /// <summary>
    /// Only called when a new record is saved and the active branch configuration turns on
    /// automatic numbering.
    /// </summary>
    private readonly INumberSeriesService _numberSeries;

    public LogisticsOutwardCargoService(ErpDbContext context, INumberSeriesService numberSeries)
    {
        _context      = context;
        _numberSeries = numberSeries;
    }

    /// <summary>
    /// pageNo counts from 1: with pageSize 20, page 1 skips 0 rows and page 3 skips 40. Rows come
    /// newest first by id. The projection leaves LogisticsDestinationId, VehicleNo,
    /// TransporterName, Remarks and Details at their defaults; only GetAsync fills them.
    /// </summary>
    public async Task<List<LogisticsOutwardCargoDto>> SearchAsync(
        long branchId, string? search, int pageNo, int pageSize)
    {
        var q = _context.LogisticsOutwardCargos.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // Null, empty or whitespace-only search adds no filter; otherwise the trimmed text is
        // matched as a substring of the cargo number or the destination.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.OutwardCargoNo.Contains(s) || x.Destination.Contains(s));
        }

        // CustomerName stays null when the record has no customer ledger.
        return await q.Include(x => x.CustomerLedger).OrderByDescending(x => x.LogisticsOutwardCargoId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new LogisticsOutwardCargoDto
            {
                Id               = x.LogisticsOutwardCargoId,
                OutwardCargoNo   = x.OutwardCargoNo,
                OutwardDate      = x.OutwardDate,
                Direction        = x.Direction,
                TransportMode    = x.TransportMode,
                LogisticsShipmentId = x.LogisticsShipmentId,
                Destination      = x.Destination,
                CustomerLedgerId = x.CustomerLedgerId,
                CargoDescription = x.CargoDescription,
                PackageType      = x.PackageType,
                NumberOfPackages = x.NumberOfPackages,
                Quantity         = x.Quantity,
                ActualWeight     = x.ActualWeight,
                ChargableWeight  = x.ChargableWeight,
                Cbm              = x.Cbm,
                OutwardFreightRevenue = x.OutwardFreightRevenue,
                OutwardFreightBasis   = x.OutwardFreightBasis,
                OutwardFreightRate    = x.OutwardFreightRate,
                Status           = x.Status,
                CustomerName     = x.CustomerLedger != null ? x.CustomerLedger.LedgerName : null,
            }).ToListAsync();
    }

    /// <summary>
    /// Repeats SearchAsync's filter exactly, so any change to one filter must be made in the other
    /// or paging totals will disagree with the rows shown.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = _context.LogisticsOutwardCargos.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.OutwardCargoNo.Contains(s) || x.Destination.Contains(s));
        }

        return await q.CountAsync();
    }

    /// <summary>
    /// Returns null when the id is unknown, belongs to another branch, or is soft-deleted. Detail
    /// lines are copied in the order the collection yields them, not sorted by LineNo here.
    /// </summary>
    public async Task<LogisticsOutwardCargoDto?> GetAsync(long id, long branchId)
    {
        var x = await _context.LogisticsOutwardCargos.AsNoTracking()
            .Include(x => x.CustomerLedger)
            .Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.LogisticsOutwardCargoId == id && x.BranchId == branchId && !x.IsDeleted);
        if (x is null) return null;
        return new LogisticsOutwardCargoDto
        {
            Id               = x.LogisticsOutwardCargoId,
            OutwardCargoNo   = x.OutwardCargoNo,
            OutwardDate      = x.OutwardDate,
            Direction        = x.Direction,
            TransportMode    = x.TransportMode,
            LogisticsShipmentId = x.LogisticsShipmentId,
            Destination      = x.Destination,
            LogisticsDestinationId = x.LogisticsDestinationId,
            CustomerLedgerId = x.CustomerLedgerId,
            CargoDescription = x.CargoDescription,
            PackageType      = x.PackageType,
            NumberOfPackages = x.NumberOfPackages,
            Quantity         = x.Quantity,
            ActualWeight     = x.ActualWeight,
            ChargableWeight  = x.ChargableWeight,
            Cbm              = x.Cbm,
            VehicleNo        = x.VehicleNo,
            TransporterName  = x.TransporterName,
            OutwardFreightRevenue = x.OutwardFreightRevenue,
            OutwardFreightBasis   = x.OutwardFreightBasis,
            OutwardFreightRate    = x.OutwardFreightRate,
            Status           = x.Status,
            Remarks          = x.Remarks,
            CustomerName     = x.CustomerLedger?.LedgerName,
            Details          = x.Details.Select(d => new LogisticsOutwardCargoDetailDto
            {
                Id            = d.LogisticsOutwardCargoDetailId,
                LineNo        = d.LineNo,
                LogisticsInwardCargoId = d.LogisticsInwardCargoId,
                InvItemId     = d.InvItemId,
                CargoDescription = d.CargoDescription,
                PackageType   = d.PackageType,
                NumberOfPackages = d.NumberOfPackages,
                Quantity      = d.Quantity,
                ActualWeight  = d.ActualWeight,
                Cbm           = d.Cbm,
                Remarks       = d.Remarks,
            }).ToList(),
        };
    }

    /// <summary>
    /// Dto.Id above zero means edit and anything else means create. Success is true on every
    /// return; a missing record or a failed save comes out as an exception instead of a false
    /// result.
    /// </summary>
    public async Task<(bool Success, string Message, long SavedId)> SaveAsync(
        LogisticsOutwardCargoDto dto, long branchId, string user)
    {
        LogisticsOutwardCargo entity;
        if (dto.Id > 0)
        {
            // The lookup is restricted to the caller's branch, so an id from another branch is
            // reported as not found.
            entity = await _context.LogisticsOutwardCargos
                .Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.LogisticsOutwardCargoId == dto.Id && x.BranchId == branchId)
                ?? throw new InvalidOperationException("Outward cargo not found.");
            // Lines are reconciled before the header fields change; all of it is written by the
            // single SaveChangesAsync at the end.
            SyncOutwardDetails(entity.Details, dto.Details, user);
        }
        else
        {
            // New lines keep the LineNo sent by the client, whereas edits renumber lines by
            // position in SyncOutwardDetails.
            entity = new LogisticsOutwardCargo { BranchId = branchId, UserCreated = user };
            foreach (var d in dto.Details)
                entity.Details.Add(new LogisticsOutwardCargoDetail
                {
                    LineNo = d.LineNo,
                    LogisticsInwardCargoId = d.LogisticsInwardCargoId, InvItemId = d.InvItemId,
                    CargoDescription = d.CargoDescription.Trim(), PackageType = d.PackageType,
                    NumberOfPackages = d.NumberOfPackages, Quantity = d.Quantity,
                    ActualWeight = d.ActualWeight, Cbm = d.Cbm, Remarks = d.Remarks?.Trim(),
                    UserCreated = user
                });
        }

        // A number is assigned only on create; an edit never changes OutwardCargoNo.
        if (dto.Id == 0)
        {
            var cfg = await _context.LogisticsConfigurations
                .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
            // With no active configuration for the branch, or with automatic numbering off, the
            // client's number is used after trimming.
            if (cfg?.AutoGenerateNumbers == true)
            {
                entity.OutwardCargoNo = await _numberSeries.GenerateOrCreateAsync(branchId,
                    "LOGISTICS", "OUTWARD_CARGO", "Logistics Outward Cargo", 6, "OGC-");
            }
            else
            {
                entity.OutwardCargoNo = dto.OutwardCargoNo.Trim();
            }
        }
        // Added only after numbering: GenerateOrCreateAsync saves the shared context.
        if (dto.Id <= 0) _context.LogisticsOutwardCargos.Add(entity);
        // These copies run for both create and edit. Destination and each line's CargoDescription
        // are trimmed without a null check, so they must be non-null.
        entity.OutwardDate      = dto.OutwardDate;
        entity.Direction        = dto.Direction;
        entity.TransportMode    = dto.TransportMode;
        entity.LogisticsShipmentId = dto.LogisticsShipmentId;
        entity.Destination      = dto.Destination.Trim();
        entity.LogisticsDestinationId = dto.LogisticsDestinationId;
        entity.CustomerLedgerId = dto.CustomerLedgerId;
        entity.CargoDescription = dto.CargoDescription?.Trim();
        entity.PackageType      = dto.PackageType;
        entity.NumberOfPackages = dto.NumberOfPackages;
        entity.Quantity         = dto.Quantity;
        entity.ActualWeight     = dto.ActualWeight;
        entity.ChargableWeight  = dto.ChargableWeight;
        entity.Cbm              = dto.Cbm;
        entity.VehicleNo        = dto.VehicleNo?.Trim();
        entity.TransporterName  = dto.TransporterName?.Trim();
        entity.OutwardFreightRevenue = dto.OutwardFreightRevenue;
        entity.OutwardFreightBasis   = dto.OutwardFreightBasis;
        entity.OutwardFreightRate    = dto.OutwardFreightRate;
        // New records always start Draft. Edits keep the stored status, so a status sent from the
        // client is ignored here.
        entity.Status           = dto.Id == 0 ? Core.Enums.Logistics.CargoStatus.Draft : entity.Status;
        entity.Remarks          = dto.Remarks?.Trim();
        entity.UserModified     = user;
        // One save writes the header plus every line added, changed or removed; for a new record
        // the returned id is read back from the entity after this save.
        await _context.SaveChangesAsync();
        return (true, "Outward cargo saved.", entity.LogisticsOutwardCargoId);
    }

    private static void SyncOutwardDetails(
        ICollection<LogisticsOutwardCargoDetail> existing,
        List<LogisticsOutwardCargoDetailDto> dtos, string user)
    {
        // Existing ids come from the loaded lines and are distinct, so the map can be built
        // without key clashes.
        var existingMap = existing.ToDictionary(x => x.LogisticsOutwardCargoDetailId);
        // Only positive ids count as kept lines; zero marks a line to add.
        var dtoIds = dtos.Where(x => x.Id > 0).Select(x => x.Id).ToHashSet();

        // The loop walks the dictionary's keys, not the collection being changed, so removing
        // lines does not disturb the iteration.
        foreach (var id in existingMap.Keys.Where(id => !dtoIds.Contains(id)))
            existing.Remove(existingMap[id]);

        var lineNo = 0;
        foreach (var d in dtos)
        {
            lineNo++;
            // If two DTOs carry the same id, both update the same line and the later one's values
            // and LineNo are the ones kept.
            if (d.Id > 0 && existingMap.TryGetValue(d.Id, out var line))
            {
                line.LineNo          = lineNo;
                line.LogisticsInwardCargoId = d.LogisticsInwardCargoId;
                line.InvItemId       = d.InvItemId;
                line.CargoDescription = d.CargoDescription.Trim();
                line.PackageType     = d.PackageType;
                line.NumberOfPackages = d.NumberOfPackages;
                line.Quantity        = d.Quantity;
                line.ActualWeight    = d.ActualWeight;
                line.Cbm             = d.Cbm;
                line.Remarks         = d.Remarks?.Trim();
                line.UserModified    = user;
            }
            else
            {
                existing.Add(new LogisticsOutwardCargoDetail
                {
                    LineNo = lineNo,
                    LogisticsInwardCargoId = d.LogisticsInwardCargoId, InvItemId = d.InvItemId,
                    CargoDescription = d.CargoDescription.Trim(), PackageType = d.PackageType,
                    NumberOfPackages = d.NumberOfPackages, Quantity = d.Quantity,
                    ActualWeight = d.ActualWeight, Cbm = d.Cbm, Remarks = d.Remarks?.Trim(),
                    UserCreated = user
                });
            }
        }
    }
}
