/*
 * Manages logistics shipments for one branch through an EF Core context. SearchAsync and
 * CountAsync apply the same branch, soft-delete and text filter, so a caller can pair a page of
 * results with its total. GetAsync returns one shipment with its customer name and container
 * links. SaveAsync creates or updates a shipment header and reconciles its container links through
 * SyncContainers, then commits everything in one save. UpdateStatusAsync is the path that changes
 * status on an existing shipment, and it writes a tracking row in the same save.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Enums.Logistics;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

public class LogisticsShipmentService : ILogisticsShipmentService
{
    /// <summary>
    /// One context instance serves every query here; SaveAsync and UpdateStatusAsync each commit
    /// their changes with a single SaveChangesAsync call.
    /// </summary>
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeries;

    public LogisticsShipmentService(ErpDbContext context, INumberSeriesService numberSeries)
    {
        _context = context;
        _numberSeries = numberSeries;
    }

    /// <summary>
    /// pageNo is 1-based: with pageNo 3 and pageSize 20, the query skips 40 rows and takes the next
    /// 20.
    /// </summary>
    public async Task<List<LogisticsShipmentDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = _context.LogisticsShipments.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // A null, empty or whitespace-only search adds no text filter. Otherwise the trimmed text
        // is matched as a substring of the shipment number, the destination or a non-null bill of
        // lading.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.ShipmentNo.Contains(s) || x.Destination.Contains(s) || (x.BillOfLading != null && x.BillOfLading.Contains(s)));
        }

        // Sorting by id descending before Skip/Take puts the newest shipments first and keeps
        // pages consistent between calls. The Select projection is part of the query, so only
        // these columns are read.
        return await q.OrderByDescending(x => x.LogisticsShipmentId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new LogisticsShipmentDto
            {
                Id = x.LogisticsShipmentId,
                ShipmentNo = x.ShipmentNo,
                ShipmentDate = x.ShipmentDate,
                Direction = x.Direction,
                TransportMode = x.TransportMode,
                Destination = x.Destination,
                ShippingLine = x.ShippingLine,
                Vessel = x.Vessel,
                FlightNumber = x.FlightNumber,
                BillOfLading = x.BillOfLading,
                AirWaybill = x.AirWaybill,
                Etd = x.Etd,
                Eta = x.Eta,
                TotalWeight = x.TotalWeight,
                TotalCbm = x.TotalCbm,
                TotalPackages = x.TotalPackages,
                Status = x.Status
            }).ToListAsync();
    }

    /// <summary>
    /// The filter must stay identical to SearchAsync, or the total will not match the paged
    /// results.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = _context.LogisticsShipments.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.ShipmentNo.Contains(s) || x.Destination.Contains(s) || (x.BillOfLading != null && x.BillOfLading.Contains(s)));
        }
        return await q.CountAsync();
    }

    public async Task<LogisticsShipmentDto?> GetAsync(long id, long branchId)
    {
        // Not tracked because the result is only mapped to a DTO. The two Includes load the
        // customer ledger and each container link with its container record, so the name and
        // number fields can be filled.
        var s = await _context.LogisticsShipments.AsNoTracking()
            .Include(x => x.CustomerLedger)
            .Include(x => x.ShipmentContainers).ThenInclude(x => x.Container)
            .FirstOrDefaultAsync(x => x.LogisticsShipmentId == id && x.BranchId == branchId && !x.IsDeleted);
        // Returns null if the id is missing, belongs to another branch, or is soft-deleted.
        if (s == null) return null;

        return new LogisticsShipmentDto
        {
            Id = s.LogisticsShipmentId,
            ShipmentNo = s.ShipmentNo,
            ShipmentDate = s.ShipmentDate,
            Direction = s.Direction,
            TransportMode = s.TransportMode,
            Destination = s.Destination,
            LogisticsDestinationId = s.LogisticsDestinationId,
            Origin = s.Origin,
            PlaceOfReceipt = s.PlaceOfReceipt,
            PortOfLoading = s.PortOfLoading,
            PortOfDischarge = s.PortOfDischarge,
            PlaceOfDelivery = s.PlaceOfDelivery,
            CustomerLedgerId = s.CustomerLedgerId,
            CustomerName = s.CustomerLedger?.LedgerName,
            ShippingLine = s.ShippingLine,
            Vessel = s.Vessel,
            Voyage = s.Voyage,
            FlightNumber = s.FlightNumber,
            Airline = s.Airline,
            BillOfLading = s.BillOfLading,
            AirWaybill = s.AirWaybill,
            BookingReference = s.BookingReference,
            Etd = s.Etd,
            Eta = s.Eta,
            ActualDeparture = s.ActualDeparture,
            ActualArrival = s.ActualArrival,
            TotalWeight = s.TotalWeight,
            TotalCbm = s.TotalCbm,
            TotalPackages = s.TotalPackages,
            Status = s.Status,
            Remarks = s.Remarks,
            Containers = s.ShipmentContainers.Select(c => new LogisticsShipmentContainerDto
            {
                Id = c.LogisticsShipmentContainerId,
                LogisticsShipmentId = c.LogisticsShipmentId,
                LogisticsContainerId = c.LogisticsContainerId,
                ContainerNumber = c.Container?.ContainerNumber,
                SealNo = c.SealNo
            }).ToList()
        };
    }

    /// <summary>
    /// Every path that returns gives Success true. If an update's shipment is not found in the
    /// branch, the method throws InvalidOperationException instead of returning false.
    /// </summary>
    public async Task<(bool Success, string Message, long SavedId)> SaveAsync(
        LogisticsShipmentDto dto, long branchId, string user)
    {
        LogisticsShipment? sh;
        if (dto.Id > 0)
        {
            // The update loads a tracked entity together with its container links, so
            // SyncContainers can compare them with the DTO list.
            sh = await _context.LogisticsShipments
                .Include(x => x.ShipmentContainers)
                .FirstOrDefaultAsync(x => x.LogisticsShipmentId == dto.Id && x.BranchId == branchId)
                ?? throw new InvalidOperationException("Shipment not found.");
            SyncContainers(sh.ShipmentContainers, dto.Containers, user);
        }
        else
        {
            // For a new shipment, every DTO container becomes a new link, and any Id values on
            // those DTOs are ignored.
            sh = new LogisticsShipment { BranchId = branchId, UserCreated = user };
            foreach (var c in dto.Containers)
                sh.ShipmentContainers.Add(new LogisticsShipmentContainer
                {
                    LogisticsContainerId = c.LogisticsContainerId,
                    SealNo = c.SealNo?.Trim(),
                    UserCreated = user
                });
        }

        if (dto.Id == 0)
        {
            // New shipment - generate number (configurable: auto or manual)
            var config = await _context.LogisticsConfigurations.FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
            // If the branch has no active configuration, or automatic numbering is off, the number
            // comes from dto.ShipmentNo after trimming.
            if (config?.AutoGenerateNumbers == true)
                sh.ShipmentNo = await _numberSeries.GenerateOrCreateAsync(
                    branchId, "LOGISTICS", "SHIPMENT", "Logistics Shipment", 6, "SHP-");
            else
                sh.ShipmentNo = dto.ShipmentNo.Trim();
        }
        // Added only after numbering: GenerateOrCreateAsync saves the shared context.
        if (dto.Id <= 0) _context.LogisticsShipments.Add(sh);
        sh.ShipmentDate = dto.ShipmentDate;
        sh.Direction = dto.Direction;
        sh.TransportMode = dto.TransportMode;
        // Destination is trimmed without a null check, so it must be present. The optional text
        // fields below pass null through unchanged.
        sh.Destination = dto.Destination.Trim();
        sh.LogisticsDestinationId = dto.LogisticsDestinationId;
        sh.Origin = dto.Origin?.Trim();
        sh.PlaceOfReceipt = dto.PlaceOfReceipt?.Trim();
        sh.PortOfLoading = dto.PortOfLoading?.Trim();
        sh.PortOfDischarge = dto.PortOfDischarge?.Trim();
        sh.PlaceOfDelivery = dto.PlaceOfDelivery?.Trim();
        sh.CustomerLedgerId = dto.CustomerLedgerId;
        sh.ShippingLine = dto.ShippingLine?.Trim();
        sh.Vessel = dto.Vessel?.Trim();
        sh.Voyage = dto.Voyage?.Trim();
        sh.FlightNumber = dto.FlightNumber?.Trim();
        sh.Airline = dto.Airline?.Trim();
        sh.BillOfLading = dto.BillOfLading?.Trim();
        sh.AirWaybill = dto.AirWaybill?.Trim();
        sh.BookingReference = dto.BookingReference?.Trim();
        sh.Etd = dto.Etd;
        sh.Eta = dto.Eta;
        sh.ActualDeparture = dto.ActualDeparture;
        sh.ActualArrival = dto.ActualArrival;
        // Whatever status the DTO carries, a new shipment starts at Planning; an update keeps the
        // stored status.
        sh.Status = dto.Id == 0 ? ShipmentStatus.Planning : sh.Status; // Status changes via UpdateStatusAsync
        sh.Remarks = dto.Remarks?.Trim();
        sh.UserModified = user;

        // The header changes and the added or removed container links are saved together. After
        // the save, LogisticsShipmentId holds the generated key of a new row.
        await _context.SaveChangesAsync();
        return (true, "Shipment saved.", sh.LogisticsShipmentId);
    }

    /// <summary>
    /// Compares links by LogisticsShipmentContainerId. Example: existing ids {5, 7}, DTO ids {7,
    /// 0}. Link 5 is removed from the collection, link 7 is updated, and a new link is added for 0.
    /// A positive DTO id that is not among the existing links is also added as a new link.
    /// </summary>
    private static void SyncContainers(
        ICollection<LogisticsShipmentContainer> existing,
        List<LogisticsShipmentContainerDto> dtos,
        string user)
    {
        // The existing links are loaded entities, so their keys are unique and ToDictionary does
        // not hit a duplicate.
        var dictionary = existing.ToDictionary(x => x.LogisticsShipmentContainerId);
        var dtoIds = dtos.Where(x => x.Id > 0).Select(x => x.Id).ToHashSet();

        // Delete
        foreach (var id in dictionary.Keys.Where(id => !dtoIds.Contains(id)).ToList())
            existing.Remove(dictionary[id]);

        // Add or update
        foreach (var d in dtos)
        {
            // If two DTOs share the same id, the same entity is updated twice and the later values
            // win.
            if (d.Id > 0 && dictionary.TryGetValue(d.Id, out var x))
            {
                x.LogisticsContainerId = d.LogisticsContainerId;
                x.SealNo = d.SealNo?.Trim();
                x.UserModified = user;
            }
            else
            {
                existing.Add(new LogisticsShipmentContainer
                {
                    LogisticsContainerId = d.LogisticsContainerId,
                    SealNo = d.SealNo?.Trim(),
                    UserCreated = user
                });
            }
        }
    }

    /// <summary>
    /// A missing, other-branch or soft-deleted shipment returns false without throwing.
    /// </summary>
    public async Task<(bool Success, string Message)> UpdateStatusAsync(long id, ShipmentStatus status, long branchId, string user)
    {
        var sh = await _context.LogisticsShipments.FirstOrDefaultAsync(x => x.LogisticsShipmentId == id && x.BranchId == branchId && !x.IsDeleted);
        if (sh == null) return (false, "Shipment not found.");
        // Any status is accepted, including the current one, and each call adds another tracking
        // event.
        sh.Status = status;
        sh.UserModified = user;
        // Record tracking event
        _context.LogisticsTrackingEvents.Add(new LogisticsTracking
        {
            BranchId = branchId,
            EventDate = DateTime.UtcNow,
            Status = status.ToString(),
            LogisticsShipmentId = id,
            UserCreated = user
        });
        await _context.SaveChangesAsync();
        return (true, $"Shipment status updated to {status}.");
    }
}
