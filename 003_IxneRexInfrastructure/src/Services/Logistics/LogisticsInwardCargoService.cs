/*
 * Reads and writes inward cargo records for one branch through the EF Core context. SearchAsync
 * and CountAsync apply the same filter (branch, not soft-deleted, optional substring match on
 * number or destination), so a caller can pair a page of rows with a total. GetAsync loads one
 * record with its customer and detail lines. SaveAsync either loads an existing record and syncs
 * its lines, or builds and numbers a new one, then copies the header fields and saves everything
 * at once. UpdateStatusAsync changes only the status and records a tracking event in the same
 * save.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Enums.Logistics;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

public class LogisticsInwardCargoService : ILogisticsInwardCargoService
{
    /// <summary>
    /// One context backs every method; the line changes staged by SyncDetails and the header
    /// changes in SaveAsync reach the database only through SaveAsync's single SaveChangesAsync
    /// call.
    /// </summary>
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeries;

    public LogisticsInwardCargoService(ErpDbContext context, INumberSeriesService numberSeries)
    {
        _context = context;
        _numberSeries = numberSeries;
    }

    /// <summary>
    /// Paging is 1-based: pageNo 3 with pageSize 20 skips 40 rows and takes the next 20. Ordering
    /// by descending id puts the newest records first and keeps pages stable between calls. The
    /// customer name is read through the navigation inside the projection, so only the listed
    /// columns are queried.
    /// </summary>
    public async Task<List<LogisticsInwardCargoDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = _context.LogisticsInwardCargos.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // A whitespace-only search counts as no search, and surrounding spaces are trimmed before
        // the match, so " INC " matches like "INC".
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.InwardCargoNo.Contains(s) || x.Destination.Contains(s));
        }

        return await query.Include(x => x.CustomerLedger)
            .OrderByDescending(x => x.LogisticsInwardCargoId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new LogisticsInwardCargoDto
            {
                Id = x.LogisticsInwardCargoId,
                InwardCargoNo = x.InwardCargoNo,
                InwardDate = x.InwardDate,
                Direction = x.Direction,
                TransportMode = x.TransportMode,
                CustomerLedgerId = x.CustomerLedgerId,
                CargoDescription = x.CargoDescription,
                PackageType = x.PackageType,
                NumberOfPackages = x.NumberOfPackages,
                Quantity = x.Quantity,
                ActualWeight = x.ActualWeight,
                ChargableWeight = x.ChargableWeight,
                Cbm = x.Cbm,
                Destination = x.Destination,
                Status = x.Status,
                CustomerName = x.CustomerLedger != null ? x.CustomerLedger.LedgerName : null
            })
            .ToListAsync();
    }

    /// <summary>
    /// This filter must stay identical to the one in SearchAsync, or the total shown beside a page
    /// will not match the rows that paging returns.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var query = _context.LogisticsInwardCargos.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.InwardCargoNo.Contains(s) || x.Destination.Contains(s));
        }

        return await query.CountAsync();
    }

    /// <summary>
    /// Returns null when the id belongs to another branch or the record is soft-deleted, so the
    /// branch check doubles as access scoping. Detail lines are mapped in the order they load and
    /// are not sorted by LineNo here.
    /// </summary>
    public async Task<LogisticsInwardCargoDto?> GetAsync(long id, long branchId)
    {
        var x = await _context.LogisticsInwardCargos.AsNoTracking()
            .Include(x => x.CustomerLedger)
            .Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.LogisticsInwardCargoId == id && x.BranchId == branchId && !x.IsDeleted);

        if (x == null) return null;

        return new LogisticsInwardCargoDto
        {
            Id = x.LogisticsInwardCargoId,
            InwardCargoNo = x.InwardCargoNo,
            InwardDate = x.InwardDate,
            Direction = x.Direction,
            TransportMode = x.TransportMode,
            CustomerLedgerId = x.CustomerLedgerId,
            ConsignorLedgerId = x.ConsignorLedgerId,
            ConsigneeLedgerId = x.ConsigneeLedgerId,
            CargoDescription = x.CargoDescription,
            PackageType = x.PackageType,
            NumberOfPackages = x.NumberOfPackages,
            Quantity = x.Quantity,
            ActualWeight = x.ActualWeight,
            ChargableWeight = x.ChargableWeight,
            Cbm = x.Cbm,
            Destination = x.Destination,
            Origin = x.Origin,
            LogisticsDestinationId = x.LogisticsDestinationId,
            InvGodownId = x.InvGodownId,
            VehicleNo = x.VehicleNo,
            TransporterName = x.TransporterName,
            ShipmentReference = x.ShipmentReference,
            ContainerNo = x.ContainerNo,
            ContainerType = x.ContainerType,
            SealNo = x.SealNo,
            ShippingLine = x.ShippingLine,
            Vessel = x.Vessel,
            Voyage = x.Voyage,
            FlightNumber = x.FlightNumber,
            Airline = x.Airline,
            BillOfLading = x.BillOfLading,
            AirWaybill = x.AirWaybill,
            LrNumber = x.LrNumber,
            Etd = x.Etd,
            Eta = x.Eta,
            InwardFreightCost = x.InwardFreightCost,
            InwardFreightBasis = x.InwardFreightBasis,
            InwardFreightRate = x.InwardFreightRate,
            Status = x.Status,
            Remarks = x.Remarks,
            CustomerName = x.CustomerLedger?.LedgerName,
            Details = x.Details.Select(d => new LogisticsInwardCargoDetailDto
            {
                Id = d.LogisticsInwardCargoDetailId,
                LineNo = d.LineNo,
                InvItemId = d.InvItemId,
                CargoDescription = d.CargoDescription,
                PackageType = d.PackageType,
                NumberOfPackages = d.NumberOfPackages,
                Quantity = d.Quantity,
                ActualWeight = d.ActualWeight,
                Cbm = d.Cbm,
                Marks = d.Marks,
                Remarks = d.Remarks
            }).ToList()
        };
    }

    /// <summary>
    /// An unknown id on edit throws InvalidOperationException rather than returning Success false,
    /// unlike UpdateStatusAsync. The returned SavedId for a new record is the key assigned during
    /// SaveChangesAsync, so it is read only after the save.
    /// </summary>
    public async Task<(bool Success, string Message, long SavedId)> SaveAsync(LogisticsInwardCargoDto dto, long branchId, string user)
    {
        LogisticsInwardCargo? entity;

        // A positive Id means edit: the stored record and its lines are loaded tracked, so
        // SyncDetails can change them in place.
        if (dto.Id > 0)
        {
            entity = await _context.LogisticsInwardCargos.Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.LogisticsInwardCargoId == dto.Id && x.BranchId == branchId)
                ?? throw new InvalidOperationException("Inward cargo not found.");

            // The lines are synced before the header fields are copied, but nothing is written
            // until the single save at the end, so header and lines persist together.
            SyncDetails(entity.Details, dto.Details, user);
        }
        else
        {
            entity = new LogisticsInwardCargo { BranchId = branchId, UserCreated = user };

            foreach (var d in dto.Details)
            {
                entity.Details.Add(new LogisticsInwardCargoDetail
                {
                    LineNo = d.LineNo,
                    InvItemId = d.InvItemId,
                    CargoDescription = d.CargoDescription.Trim(),
                    PackageType = d.PackageType,
                    NumberOfPackages = d.NumberOfPackages,
                    Quantity = d.Quantity,
                    ActualWeight = d.ActualWeight,
                    Cbm = d.Cbm,
                    Marks = d.Marks?.Trim(),
                    Remarks = d.Remarks?.Trim(),
                    UserCreated = user
                });
            }

            if (dto.Id == 0)
            {
                var config = await _context.LogisticsConfigurations
                    .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);

                // Auto-numbering happens only when an active configuration exists for the branch
                // and has AutoGenerateNumbers set. A missing configuration falls back to the
                // number typed in the DTO, which is trimmed without a null check and so must be
                // supplied.
                if (config?.AutoGenerateNumbers == true)
                {
                    var autoNo = await _numberSeries.GenerateOrCreateAsync(
                        branchId, "LOGISTICS", "INWARD_CARGO", "Logistics Inward Cargo", 6, "INC-");
                    entity.InwardCargoNo = autoNo;
                }
                else
                {
                    entity.InwardCargoNo = dto.InwardCargoNo.Trim();
                }
            }

            // Added only after numbering: GenerateOrCreateAsync saves the shared context.
            _context.LogisticsInwardCargos.Add(entity);
        }

        entity.InwardDate = dto.InwardDate;
        entity.Direction = dto.Direction;
        entity.TransportMode = dto.TransportMode;
        entity.CustomerLedgerId = dto.CustomerLedgerId;
        entity.ConsignorLedgerId = dto.ConsignorLedgerId;
        entity.ConsigneeLedgerId = dto.ConsigneeLedgerId;
        // CargoDescription and most text fields tolerate null, but Destination is trimmed
        // directly, so the DTO must always provide it.
        entity.CargoDescription = dto.CargoDescription?.Trim();
        entity.PackageType = dto.PackageType;
        entity.NumberOfPackages = dto.NumberOfPackages;
        entity.Quantity = dto.Quantity;
        entity.ActualWeight = dto.ActualWeight;
        entity.ChargableWeight = dto.ChargableWeight;
        entity.Cbm = dto.Cbm;
        entity.Destination = dto.Destination.Trim();
        entity.Origin = dto.Origin?.Trim();
        entity.LogisticsDestinationId = dto.LogisticsDestinationId;
        entity.InvGodownId = dto.InvGodownId;
        entity.VehicleNo = dto.VehicleNo?.Trim();
        entity.TransporterName = dto.TransporterName?.Trim();
        entity.ShipmentReference = dto.ShipmentReference?.Trim();
        entity.ContainerNo = dto.ContainerNo?.Trim();
        // ContainerType, PackageType and the freight basis are copied as given without trimming,
        // unlike the free-text fields around them.
        entity.ContainerType = dto.ContainerType;
        entity.SealNo = dto.SealNo?.Trim();
        entity.ShippingLine = dto.ShippingLine?.Trim();
        entity.Vessel = dto.Vessel?.Trim();
        entity.Voyage = dto.Voyage?.Trim();
        entity.FlightNumber = dto.FlightNumber?.Trim();
        entity.Airline = dto.Airline?.Trim();
        entity.BillOfLading = dto.BillOfLading?.Trim();
        entity.AirWaybill = dto.AirWaybill?.Trim();
        entity.LrNumber = dto.LrNumber?.Trim();
        entity.Etd = dto.Etd;
        entity.Eta = dto.Eta;
        entity.InwardFreightCost = dto.InwardFreightCost;
        entity.InwardFreightBasis = dto.InwardFreightBasis;
        entity.InwardFreightRate = dto.InwardFreightRate;
        // Only a new entry gets Draft; an edit keeps the stored status. Status changes go
        // through UpdateStatusAsync, which also writes the tracking history that this save would
        // skip.
        entity.Status = dto.Id == 0 ? CargoStatus.Draft : entity.Status;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        // One save writes the header, the added, changed and removed lines, and, for a new record,
        // its generated key.
        await _context.SaveChangesAsync();
        return (true, "Inward cargo saved.", entity.LogisticsInwardCargoId);
    }

    /// <summary>
    /// Any target status is accepted, including the current one; each call appends a tracking
    /// event, so repeated calls leave repeated history rows.
    /// </summary>
    public async Task<(bool Success, string Message)> UpdateStatusAsync(long id, CargoStatus status, long branchId, string user)
    {
        var entity = await _context.LogisticsInwardCargos
            .FirstOrDefaultAsync(x => x.LogisticsInwardCargoId == id && x.BranchId == branchId && !x.IsDeleted);

        if (entity == null) return (false, "Inward cargo not found.");

        entity.Status = status;
        entity.UserModified = user;

        // The event stores the status as the enum member name and stamps it with UTC time. It is
        // linked by the id argument, which the lookup above has already confirmed exists in this
        // branch.
        _context.LogisticsTrackingEvents.Add(new LogisticsTracking
        {
            BranchId = branchId,
            EventDate = DateTime.UtcNow,
            Status = status.ToString(),
            LogisticsInwardCargoId = id,
            UserCreated = user
        });

        await _context.SaveChangesAsync();
        return (true, $"Status updated to {status}.");
    }

    private static void SyncDetails(ICollection<LogisticsInwardCargoDetail> existing, List<LogisticsInwardCargoDetailDto> dtos, string user)
    {
        var existingById = existing.ToDictionary(x => x.LogisticsInwardCargoDetailId);
        // Only positive ids count as references to existing lines; zero marks a new line and never
        // protects a stored line from removal.
        var dtoIds = dtos.Where(x => x.Id > 0).Select(x => x.Id).ToHashSet();

        foreach (var removedId in existingById.Keys.Where(id => !dtoIds.Contains(id)).ToList())
        {
            existing.Remove(existingById[removedId]);
        }

        // The counter advances for every DTO, whether matched or new, so LineNo always follows the
        // submitted order from 1 and ignores the LineNo sent in the DTO.
        var line = 0;
        foreach (var d in dtos)
        {
            line++;
            if (d.Id > 0 && existingById.TryGetValue(d.Id, out var target))
            {
                target.LineNo = line;
                target.InvItemId = d.InvItemId;
                target.CargoDescription = d.CargoDescription.Trim();
                target.PackageType = d.PackageType;
                target.NumberOfPackages = d.NumberOfPackages;
                target.Quantity = d.Quantity;
                target.ActualWeight = d.ActualWeight;
                target.Cbm = d.Cbm;
                target.Marks = d.Marks?.Trim();
                target.Remarks = d.Remarks?.Trim();
                target.UserModified = user;
            }
            else
            {
                // New lines get UserCreated only, while updated lines above get UserModified,
                // which keeps the creator of existing lines unchanged.
                existing.Add(new LogisticsInwardCargoDetail
                {
                    LineNo = line,
                    InvItemId = d.InvItemId,
                    CargoDescription = d.CargoDescription.Trim(),
                    PackageType = d.PackageType,
                    NumberOfPackages = d.NumberOfPackages,
                    Quantity = d.Quantity,
                    ActualWeight = d.ActualWeight,
                    Cbm = d.Cbm,
                    Marks = d.Marks?.Trim(),
                    Remarks = d.Remarks?.Trim(),
                    UserCreated = user
                });
            }
        }
    }
}
