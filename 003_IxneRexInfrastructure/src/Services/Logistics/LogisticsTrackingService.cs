/*
 * Reads tracking events for logistics records, always limited to one branch and excluding
 * soft-deleted rows, and returns them as DTOs, newest first. SearchAsync and CountAsync apply the
 * same branch, deletion and text filters, so a caller can pair one page of results with the total
 * matching count. Each GetBy method returns every event linked to one inward cargo, outward cargo,
 * shipment or import cargo, without paging. The service keeps no state beyond the injected context
 * and writes nothing.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

public class LogisticsTrackingService : ILogisticsTrackingService
{
    private readonly ErpDbContext _context;
    public LogisticsTrackingService(ErpDbContext context) { _context = context; }

    /// <summary>
    /// pageNo is 1-based: with pageNo 3 and pageSize 20, the query skips 40 rows and takes rows 41
    /// to 60 of the newest-first ordering.
    /// </summary>
    public async Task<List<LogisticsTrackingDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // A null, empty or whitespace-only search applies no text filter. Otherwise the trimmed
        // text is matched as a substring of Status, Location or Description.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            // Location and Description are nullable, so each is checked before Contains. A match
            // in any one field keeps the event.
            q = q.Where(x => x.Status.Contains(s) || (x.Location != null && x.Location.Contains(s)) || (x.Description != null && x.Description.Contains(s)));
        }

        // Ordering comes before Skip and Take so that pages follow event date. Events that share a
        // date have no further tie-break.
        return await q.OrderByDescending(x => x.EventDate)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new LogisticsTrackingDto
            {
                Id = x.LogisticsTrackingId, EventDate = x.EventDate,
                Status = x.Status, Location = x.Location, Description = x.Description,
                LogisticsInwardCargoId = x.LogisticsInwardCargoId,
                LogisticsOutwardCargoId = x.LogisticsOutwardCargoId,
                LogisticsShipmentId = x.LogisticsShipmentId,
                LogisticsImportCargoId = x.LogisticsImportCargoId,
            }).ToListAsync();
    }

    /// <summary>
    /// This must keep the same filter as SearchAsync, or the total it returns will not match the
    /// pages SearchAsync yields.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.Status.Contains(s) || (x.Location != null && x.Location.Contains(s)) || (x.Description != null && x.Description.Contains(s)));
        }

        return await q.CountAsync();
    }

    /// <summary>
    /// Unlike SearchAsync, this projection leaves the four link id fields unset, since the caller
    /// already supplied the inward cargo id. The same holds for the three methods below.
    /// </summary>
    public async Task<List<LogisticsTrackingDto>> GetByInwardCargoAsync(long inwardCargoId, long branchId) =>
        await _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsInwardCargoId == inwardCargoId)
            .OrderByDescending(x => x.EventDate)
            .Select(x => new LogisticsTrackingDto { Id = x.LogisticsTrackingId, EventDate = x.EventDate,
                Status = x.Status, Location = x.Location, Description = x.Description })
            .ToListAsync();

    public async Task<List<LogisticsTrackingDto>> GetByOutwardCargoAsync(long outwardCargoId, long branchId) =>
        await _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsOutwardCargoId == outwardCargoId)
            .OrderByDescending(x => x.EventDate)
            .Select(x => new LogisticsTrackingDto { Id = x.LogisticsTrackingId, EventDate = x.EventDate,
                Status = x.Status, Location = x.Location, Description = x.Description })
            .ToListAsync();

    public async Task<List<LogisticsTrackingDto>> GetByShipmentAsync(long shipmentId, long branchId) =>
        await _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsShipmentId == shipmentId)
            .OrderByDescending(x => x.EventDate)
            .Select(x => new LogisticsTrackingDto { Id = x.LogisticsTrackingId, EventDate = x.EventDate,
                Status = x.Status, Location = x.Location, Description = x.Description })
            .ToListAsync();

    public async Task<List<LogisticsTrackingDto>> GetByImportCargoAsync(long importCargoId, long branchId) =>
        await _context.LogisticsTrackingEvents.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LogisticsImportCargoId == importCargoId)
            .OrderByDescending(x => x.EventDate)
            .Select(x => new LogisticsTrackingDto { Id = x.LogisticsTrackingId, EventDate = x.EventDate,
                Status = x.Status, Location = x.Location, Description = x.Description })
            .ToListAsync();
}
