/*
 * Manages import cargo shipments for one branch: paged search with a matching count, loading one
 * shipment with its detail lines, creating or updating it, and changing its status. SearchAsync
 * and CountAsync apply the same branch, soft-delete and text filter, so a caller can pair a page
 * with its total. SaveAsync copies header fields from the DTO and, on update, reconciles detail
 * lines through SyncImportDetails. Status is left alone on update and changes only in
 * UpdateStatusAsync, which also writes a tracking row. Every write goes through the injected
 * ErpDbContext, which the number series service also saves when it issues a new number.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Core.Enums.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

/// <summary>
/// Import Cargo service.
/// </summary>
public class LogisticsImportCargoService : ILogisticsImportCargoService
{
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeries;

    public LogisticsImportCargoService(ErpDbContext context, INumberSeriesService numberSeries) { _context = context; _numberSeries = numberSeries; }

    /// <summary>
    /// pageNo is 1-based. For example, pageNo 3 with pageSize 20 skips 40 rows and returns rows 41
    /// to 60, newest id first.
    /// </summary>
    public async Task<List<LogisticsImportCargoDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = _context.LogisticsImportCargos.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            // This is a substring match on either the cargo number or the origin. The input is
            // trimmed first, so " IMC " matches the same rows as "IMC".
            q = q.Where(x => x.ImportCargoNo.Contains(s) || x.Origin.Contains(s));
        }
        // Sorting by descending id before Skip/Take gives a stable page order. ImporterName comes
        // out null when the shipment has no importer ledger.
        return await q.Include(x => x.ImporterLedger).OrderByDescending(x => x.LogisticsImportCargoId).Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => new LogisticsImportCargoDto
        {
            Id = x.LogisticsImportCargoId, ImportCargoNo = x.ImportCargoNo, ImportDate = x.ImportDate, TransportMode = x.TransportMode,
            ImporterLedgerId = x.ImporterLedgerId, CargoDescription = x.CargoDescription, Origin = x.Origin, Destination = x.Destination,
            PackageType = x.PackageType, NumberOfPackages = x.NumberOfPackages, ActualWeight = x.ActualWeight, Cbm = x.Cbm,
            ClearanceResponsibility = x.ClearanceResponsibility, ClearanceStatus = x.ClearanceStatus, Status = x.Status,
            ImporterName = x.ImporterLedger != null ? x.ImporterLedger.LedgerName : null,
        }).ToListAsync();
    }

    /// <summary>
    /// Keep this filter identical to the one in SearchAsync, or the totals will not match the
    /// pages.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = _context.LogisticsImportCargos.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search)) { var s = search.Trim(); q = q.Where(x => x.ImportCargoNo.Contains(s) || x.Origin.Contains(s)); }
        return await q.CountAsync();
    }

    /// <summary>
    /// Returns null when the id does not exist, belongs to another branch, or is soft-deleted.
    /// Details are mapped in collection order with no explicit sort, so a caller wanting line order
    /// should sort by LineNo.
    /// </summary>
    public async Task<LogisticsImportCargoDto?> GetAsync(long id, long branchId)
    {
        var e = await _context.LogisticsImportCargos.AsNoTracking().Include(x => x.ImporterLedger).Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.LogisticsImportCargoId == id && x.BranchId == branchId && !x.IsDeleted);
        if (e == null) return null;
        return new LogisticsImportCargoDto
        {
            Id = e.LogisticsImportCargoId, ImportCargoNo = e.ImportCargoNo, ImportDate = e.ImportDate, TransportMode = e.TransportMode,
            ImporterLedgerId = e.ImporterLedgerId, SupplierLedgerId = e.SupplierLedgerId, ConsigneeLedgerId = e.ConsigneeLedgerId, CargoDescription = e.CargoDescription,
            Origin = e.Origin, Destination = e.Destination, LogisticsDestinationId = e.LogisticsDestinationId, PackageType = e.PackageType, NumberOfPackages = e.NumberOfPackages,
            Quantity = e.Quantity, ActualWeight = e.ActualWeight, ChargableWeight = e.ChargableWeight, Cbm = e.Cbm,
            ContainerNo = e.ContainerNo, ContainerType = e.ContainerType, SealNo = e.SealNo, ShippingLine = e.ShippingLine,
            Vessel = e.Vessel, Voyage = e.Voyage, FlightNumber = e.FlightNumber, Airline = e.Airline,
            BillOfLading = e.BillOfLading, AirWaybill = e.AirWaybill, LrNumber = e.LrNumber,
            Eta = e.Eta, ActualArrival = e.ActualArrival,
            ClearanceResponsibility = e.ClearanceResponsibility, ClearanceStatus = e.ClearanceStatus, CustomsReference = e.CustomsReference, ClearanceDate = e.ClearanceDate,
            TransporterLedgerId = e.TransporterLedgerId, VehicleNo = e.VehicleNo,
            ExpectedDeliveryDate = e.ExpectedDeliveryDate, ActualDeliveryDate = e.ActualDeliveryDate, ProofOfDeliveryReceived = e.ProofOfDeliveryReceived,
            Status = e.Status, Remarks = e.Remarks, ImporterName = e.ImporterLedger?.LedgerName,
            Details = e.Details.Select(d => new LogisticsImportCargoDetailDto { Id = d.LogisticsImportCargoDetailId, LineNo = d.LineNo, InvItemId = d.InvItemId,
                CargoDescription = d.CargoDescription, PackageType = d.PackageType, NumberOfPackages = d.NumberOfPackages, Quantity = d.Quantity,
                ActualWeight = d.ActualWeight, Cbm = d.Cbm, Remarks = d.Remarks }).ToList(),
        };
    }

    /// <summary>
    /// A positive dto.Id updates an existing record, and 0 creates one. On update a missing record
    /// throws InvalidOperationException rather than returning a false result, unlike
    /// UpdateStatusAsync.
    /// </summary>
    public async Task<(bool Success, string Message, long SavedId)> SaveAsync(LogisticsImportCargoDto dto, long branchId, string user)
    {
        LogisticsImportCargo e;
        if (dto.Id > 0)
        {
            e = await _context.LogisticsImportCargos.Include(x => x.Details).FirstOrDefaultAsync(x => x.LogisticsImportCargoId == dto.Id && x.BranchId == branchId)
                ?? throw new InvalidOperationException("Import cargo not found.");
            // Changes the tracked Details collection in place, so the change tracker picks up
            // removed, edited and added lines at the SaveChangesAsync call below.
            SyncImportDetails(e.Details, dto.Details, user);
        }
        else
        {
            e = new LogisticsImportCargo { BranchId = branchId, UserCreated = user };
            foreach (var d in dto.Details)
                e.Details.Add(new LogisticsImportCargoDetail { LineNo = d.LineNo, InvItemId = d.InvItemId, CargoDescription = d.CargoDescription.Trim(), PackageType = d.PackageType, NumberOfPackages = d.NumberOfPackages,
                    Quantity = d.Quantity, ActualWeight = d.ActualWeight, Cbm = d.Cbm, Remarks = d.Remarks?.Trim(), UserCreated = user });
        }

        // Numbering runs only for new records. If the branch has an active configuration with
        // AutoGenerateNumbers set, the number comes from the "LOGISTICS"/"IMPORT_CARGO" series
        // with the "IMC-" prefix. If no active configuration exists or the flag is off, the number
        // the user typed is trimmed and used.
        if (dto.Id == 0)
        {
            var config = await _context.LogisticsConfigurations.FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
            if (config?.AutoGenerateNumbers == true)
                e.ImportCargoNo = await _numberSeries.GenerateOrCreateAsync(branchId, "LOGISTICS", "IMPORT_CARGO", "Logistics Import Cargo", 6, "IMC-");
            else
                e.ImportCargoNo = dto.ImportCargoNo.Trim();
        }
        // Added only after numbering: GenerateOrCreateAsync saves the shared context.
        if (dto.Id <= 0) _context.LogisticsImportCargos.Add(e);

        // Header fields are overwritten the same way on insert and update. Optional text fields
        // are trimmed with null passed through. Origin and Destination are trimmed without a null
        // check, so the DTO must supply them.
        e.ImportDate = dto.ImportDate;
        e.TransportMode = dto.TransportMode;
        e.ImporterLedgerId = dto.ImporterLedgerId;
        e.SupplierLedgerId = dto.SupplierLedgerId; e.ConsigneeLedgerId = dto.ConsigneeLedgerId; e.CargoDescription = dto.CargoDescription?.Trim();
        e.Origin = dto.Origin.Trim();
        e.Destination = dto.Destination.Trim();
        e.LogisticsDestinationId = dto.LogisticsDestinationId;
        e.PackageType = dto.PackageType; e.NumberOfPackages = dto.NumberOfPackages; e.Quantity = dto.Quantity;
        e.ActualWeight = dto.ActualWeight; e.ChargableWeight = dto.ChargableWeight; e.Cbm = dto.Cbm;
        e.ContainerNo = dto.ContainerNo?.Trim(); e.ContainerType = dto.ContainerType; e.SealNo = dto.SealNo?.Trim();
        e.ShippingLine = dto.ShippingLine?.Trim(); e.Vessel = dto.Vessel?.Trim(); e.Voyage = dto.Voyage?.Trim();
        e.FlightNumber = dto.FlightNumber?.Trim(); e.Airline = dto.Airline?.Trim();
        e.BillOfLading = dto.BillOfLading?.Trim(); e.AirWaybill = dto.AirWaybill?.Trim(); e.LrNumber = dto.LrNumber?.Trim();
        e.Eta = dto.Eta; e.ActualArrival = dto.ActualArrival;
        e.ClearanceResponsibility = dto.ClearanceResponsibility; e.ClearanceStatus = dto.ClearanceStatus;
        e.CustomsReference = dto.CustomsReference?.Trim(); e.ClearanceDate = dto.ClearanceDate;
        e.TransporterLedgerId = dto.TransporterLedgerId; e.VehicleNo = dto.VehicleNo?.Trim();
        e.ExpectedDeliveryDate = dto.ExpectedDeliveryDate; e.ActualDeliveryDate = dto.ActualDeliveryDate;
        e.ProofOfDeliveryReceived = dto.ProofOfDeliveryReceived;
        // A new shipment always starts as Draft. On update the stored status is kept, so status
        // only changes through UpdateStatusAsync, which also records a tracking event.
        e.Status = dto.Id == 0 ? ImportCargoStatus.Draft : e.Status;
        e.Remarks = dto.Remarks?.Trim();
        e.UserModified = user;
        // One save commits the header, the detail changes and any new record together. The id is
        // read afterwards, so a new record returns its database-assigned key.
        await _context.SaveChangesAsync();
        return (true, "Import cargo saved.", e.LogisticsImportCargoId);
    }

    /// <summary>
    /// Accepts any target status without checking the current one. Returns a false result, not an
    /// exception, when the shipment is missing, soft-deleted or in another branch.
    /// </summary>
    public async Task<(bool Success, string Message)> UpdateStatusAsync(long id, ImportCargoStatus status, long branchId, string user)
    {
        var e = await _context.LogisticsImportCargos.FirstOrDefaultAsync(x => x.LogisticsImportCargoId == id && x.BranchId == branchId && !x.IsDeleted);
        if (e == null) return (false, "Import cargo not found.");
        e.Status = status;
        e.UserModified = user;
        // The tracking row stores the enum name as text with a UTC timestamp. It is saved in the
        // same SaveChangesAsync call as the status change, so neither is written without the
        // other.
        _context.LogisticsTrackingEvents.Add(new LogisticsTracking
        {
            BranchId = branchId,
            EventDate = DateTime.UtcNow,
            Status = status.ToString(),
            LogisticsImportCargoId = id,
            UserCreated = user
        });
        await _context.SaveChangesAsync();
        return (true, $"Status updated to {status}.");
    }

    /// <summary>
    /// Makes the stored lines match the incoming list. Stored lines whose id is absent from the
    /// list are removed, matching ids are updated, and everything else is added. Example: stored
    /// ids 5, 6, 7 and incoming [7, new, 5] removes 6, then gives 7 LineNo 1, the new line LineNo 2
    /// and 5 LineNo 3.
    /// </summary>
    private static void SyncImportDetails(ICollection<LogisticsImportCargoDetail> existing, List<LogisticsImportCargoDetailDto> dtos, string user)
    {
        var existingByPk = existing.ToDictionary(x => x.LogisticsImportCargoDetailId);
        var dtoIds = dtos.Where(x => x.Id > 0).Select(x => x.Id).ToHashSet();
        // Removal iterates the dictionary's keys, not the collection being changed, so removing
        // entries here does not disturb the loop.
        foreach (var id in existingByPk.Keys.Where(id => !dtoIds.Contains(id)))
            existing.Remove(existingByPk[id]);
        var lineNo = 0;
        foreach (var dto in dtos)
        {
            lineNo++;
            // An incoming positive id that matches no stored line, such as a line from another
            // shipment, falls through to the add branch and becomes a new line. The incoming id is
            // not copied to it.
            if (dto.Id > 0 && existingByPk.TryGetValue(dto.Id, out var entity))
            {
                entity.LineNo = lineNo; entity.InvItemId = dto.InvItemId; entity.CargoDescription = dto.CargoDescription.Trim();
                entity.PackageType = dto.PackageType; entity.NumberOfPackages = dto.NumberOfPackages; entity.Quantity = dto.Quantity;
                entity.ActualWeight = dto.ActualWeight; entity.Cbm = dto.Cbm; entity.Remarks = dto.Remarks?.Trim();
                entity.UserModified = user;
            }
            else existing.Add(new LogisticsImportCargoDetail { LineNo = lineNo, InvItemId = dto.InvItemId, CargoDescription = dto.CargoDescription.Trim(),
                PackageType = dto.PackageType, NumberOfPackages = dto.NumberOfPackages, Quantity = dto.Quantity, ActualWeight = dto.ActualWeight,
                Cbm = dto.Cbm, Remarks = dto.Remarks?.Trim(), UserCreated = user });
        }
    }
}
