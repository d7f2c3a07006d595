/*
 * Three services provide branch-scoped list, count, get, save and soft-delete operations over
 * vessel, shipping line and destination records through an EF Core context. All three have the
 * same shape. Reads filter by branch, skip soft-deleted rows and project entities into DTOs
 * without change tracking. Save either loads a tracked row or adds a new one, copies the trimmed
 * DTO fields and commits. Delete flags the row as deleted instead of removing it. SearchAsync and
 * CountAsync apply the same filter, so a caller can page with one and work out the total pages
 * with the other.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

/// <summary>
/// Vessel service. Every query is scoped by branchId, so rows belonging to another branch are never
/// read or changed.
/// </summary>
public class LogisticsVesselService : ILogisticsVesselService
{
    /// <summary>
    /// One context serves both the no-tracking read queries and the tracked entities that
    /// SaveChangesAsync commits.
    /// </summary>
    private readonly ErpDbContext _context;

    public LogisticsVesselService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<List<LogisticsVesselDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        // The base filter is a branch match and not soft-deleted. CountAsync repeats this exact
        // filter, and if the two drift apart, page totals stop agreeing with page contents.
        IQueryable<LogisticsVessel> query = _context.LogisticsVessels
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // A null, empty or whitespace-only search applies no text filter. Otherwise the trimmed
        // term matches anywhere in the name or code. EF Core turns Contains into a SQL substring
        // test, so case sensitivity follows the database collation.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            // VesselCode may be null, so it is tested only when present. A row with no code can
            // still match on its name.
            query = query.Where(x =>
                x.VesselName.Contains(term) ||
                (x.VesselCode != null && x.VesselCode.Contains(term)));
        }

        // Pages start at 1 and list the highest id first. For example, pageNo 3 with pageSize 20
        // skips 40 rows and returns rows 41 to 60. The Select projection means only the DTO
        // columns are fetched.
        return await query
            .OrderByDescending(x => x.LogisticsVesselId)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => new LogisticsVesselDto
            {
                Id = x.LogisticsVesselId,
                VesselName = x.VesselName,
                VesselCode = x.VesselCode,
                ImoNumber = x.ImoNumber,
                ShippingLine = x.ShippingLine,
                IsActive = x.IsActive,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        IQueryable<LogisticsVessel> query = _context.LogisticsVessels
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x =>
                x.VesselName.Contains(term) ||
                (x.VesselCode != null && x.VesselCode.Contains(term)));
        }

        // Counts every matching row before paging, for use with pageSize. For example, 45 rows at
        // 20 per page gives 3 pages.
        return await query.CountAsync();
    }

    public async Task<LogisticsVesselDto?> GetAsync(long id, long branchId)
    {
        // A soft-deleted row, a row in another branch and an unknown id all come back as null, so
        // callers cannot tell these cases apart.
        var entity = await _context.LogisticsVessels
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.LogisticsVesselId == id && x.BranchId == branchId && !x.IsDeleted);

        return entity == null
            ? null
            : new LogisticsVesselDto
            {
                Id = entity.LogisticsVesselId,
                VesselName = entity.VesselName,
                VesselCode = entity.VesselCode,
                ImoNumber = entity.ImoNumber,
                ShippingLine = entity.ShippingLine,
                IsActive = entity.IsActive,
                Remarks = entity.Remarks
            };
    }

    /// <summary>
    /// An Id greater than zero updates an existing row. Zero or a negative Id creates a new one.
    /// </summary>
    public async Task<(bool Success, string Message)> SaveAsync(LogisticsVesselDto dto, long branchId, string user)
    {
        LogisticsVessel entity;

        if (dto.Id > 0)
        {
            // The row is loaded with tracking, so the property changes below are picked up by
            // SaveChangesAsync. This lookup does not filter on IsDeleted. A missing row throws
            // InvalidOperationException instead of returning a false result.
            entity = await _context.LogisticsVessels
                         .FirstOrDefaultAsync(x => x.LogisticsVesselId == dto.Id && x.BranchId == branchId)
                     ?? throw new InvalidOperationException("Vessel not found.");
        }
        else
        {
            // BranchId and UserCreated are set only here, so an update never changes the owning
            // branch or the creator.
            entity = new LogisticsVessel
            {
                BranchId = branchId,
                UserCreated = user
            };

            // Add marks the entity for insert. The fields assigned after this still reach the
            // database because the entity is already tracked.
            _context.LogisticsVessels.Add(entity);
        }

        // VesselName is trimmed without a null check, so the DTO must supply it. The optional
        // fields below stay null when the DTO leaves them null.
        entity.VesselName = dto.VesselName.Trim();
        entity.VesselCode = dto.VesselCode?.Trim();
        entity.ImoNumber = dto.ImoNumber?.Trim();
        entity.ShippingLine = dto.ShippingLine?.Trim();
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        // A database failure surfaces as an exception, so the success tuple is returned only after
        // the commit completes.
        await _context.SaveChangesAsync();

        return (true, "Vessel saved.");
    }

    public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
    {
        // Loads only a live row with tracking. Deleting an id a second time returns not found
        // because of the IsDeleted filter.
        var entity = await _context.LogisticsVessels
            .FirstOrDefaultAsync(x => x.LogisticsVesselId == id && x.BranchId == branchId && !x.IsDeleted);

        if (entity == null)
            return (false, "Vessel not found.");

        // The row stays in the table and drops out of Search, Count and Get through their
        // IsDeleted filter.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.UtcNow;
        // No user is passed to this method, so the modifier is recorded as the fixed value
        // "SYSTEM".
        entity.UserModified = "SYSTEM";

        await _context.SaveChangesAsync();
        return (true, "Vessel deleted.");
    }
}


/// <summary>
/// Shipping line counterpart of the vessel service, with the same branch scoping, paging, save and
/// soft-delete rules. Only the entity, its fields and the messages differ.
/// </summary>
public class LogisticsShippingLineService : ILogisticsShippingLineService
{
    private readonly ErpDbContext _context;

    public LogisticsShippingLineService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<List<LogisticsShippingLineDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        IQueryable<LogisticsShippingLine> query = _context.LogisticsShippingLines
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // The name is always searched. The code is searched only when it is not null, as in the
        // vessel filter.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x =>
                x.ShippingLineName.Contains(term) ||
                (x.ShippingLineCode != null && x.ShippingLineCode.Contains(term)));
        }

        // Same 1-based paging. For example, pageNo 1 skips 0 rows and returns the first pageSize
        // rows.
        return await query
            .OrderByDescending(x => x.LogisticsShippingLineId)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => new LogisticsShippingLineDto
            {
                Id = x.LogisticsShippingLineId,
                ShippingLineName = x.ShippingLineName,
                ShippingLineCode = x.ShippingLineCode,
                ContactPerson = x.ContactPerson,
                Phone = x.Phone,
                Email = x.Email,
                IsActive = x.IsActive,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        IQueryable<LogisticsShippingLine> query = _context.LogisticsShippingLines
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x =>
                x.ShippingLineName.Contains(term) ||
                (x.ShippingLineCode != null && x.ShippingLineCode.Contains(term)));
        }

        return await query.CountAsync();
    }

    public async Task<LogisticsShippingLineDto?> GetAsync(long id, long branchId)
    {
        var entity = await _context.LogisticsShippingLines
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.LogisticsShippingLineId == id && x.BranchId == branchId && !x.IsDeleted);

        return entity == null
            ? null
            : new LogisticsShippingLineDto
            {
                Id = entity.LogisticsShippingLineId,
                ShippingLineName = entity.ShippingLineName,
                ShippingLineCode = entity.ShippingLineCode,
                ContactPerson = entity.ContactPerson,
                Phone = entity.Phone,
                Email = entity.Email,
                IsActive = entity.IsActive,
                Remarks = entity.Remarks
            };
    }

    public async Task<(bool Success, string Message)> SaveAsync(LogisticsShippingLineDto dto, long branchId, string user)
    {
        LogisticsShippingLine entity;

        if (dto.Id > 0)
        {
            // As with vessels, this lookup ignores IsDeleted and throws when the id does not exist
            // in this branch.
            entity = await _context.LogisticsShippingLines
                         .FirstOrDefaultAsync(x => x.LogisticsShippingLineId == dto.Id && x.BranchId == branchId)
                     ?? throw new InvalidOperationException("Shipping line not found.");
        }
        else
        {
            entity = new LogisticsShippingLine
            {
                BranchId = branchId,
                UserCreated = user
            };

            _context.LogisticsShippingLines.Add(entity);
        }

        // ShippingLineName is trimmed without a null check, so it is required. Contact person,
        // phone and email are optional and are trimmed only when present.
        entity.ShippingLineName = dto.ShippingLineName.Trim();
        entity.ShippingLineCode = dto.ShippingLineCode?.Trim();
        entity.ContactPerson = dto.ContactPerson?.Trim();
        entity.Phone = dto.Phone?.Trim();
        entity.Email = dto.Email?.Trim();
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        await _context.SaveChangesAsync();

        return (true, "Shipping line saved.");
    }

    public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.LogisticsShippingLines
            .FirstOrDefaultAsync(x => x.LogisticsShippingLineId == id && x.BranchId == branchId && !x.IsDeleted);

        if (entity == null)
            return (false, "Shipping line not found.");

        // Soft delete as in the vessel service. DeletedOn is recorded in UTC.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.UtcNow;
        entity.UserModified = "SYSTEM";

        await _context.SaveChangesAsync();
        return (true, "Shipping line deleted.");
    }
}


/// <summary>
/// Destination counterpart of the other two services. Here both the code and the name are treated
/// as required fields.
/// </summary>
public class LogisticsDestinationService : ILogisticsDestinationService
{
    private readonly ErpDbContext _context;

    public LogisticsDestinationService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<List<LogisticsDestinationDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        IQueryable<LogisticsDestination> query = _context.LogisticsDestinations
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            // Neither DestinationCode nor DestinationName is null-checked, because both are
            // required. A match on either one keeps the row.
            query = query.Where(x =>
                x.DestinationCode.Contains(term) ||
                x.DestinationName.Contains(term));
        }

        return await query
            .OrderByDescending(x => x.LogisticsDestinationId)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => new LogisticsDestinationDto
            {
                Id = x.LogisticsDestinationId,
                DestinationCode = x.DestinationCode,
                DestinationName = x.DestinationName,
                Country = x.Country,
                PortCode = x.PortCode,
                AirportCode = x.AirportCode,
                IsActive = x.IsActive,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        IQueryable<LogisticsDestination> query = _context.LogisticsDestinations
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // This filter must stay identical to the one in SearchAsync so that counts match the paged
        // results.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x =>
                x.DestinationCode.Contains(term) ||
                x.DestinationName.Contains(term));
        }

        return await query.CountAsync();
    }

    public async Task<LogisticsDestinationDto?> GetAsync(long id, long branchId)
    {
        var entity = await _context.LogisticsDestinations
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.LogisticsDestinationId == id && x.BranchId == branchId && !x.IsDeleted);

        return entity == null
            ? null
            : new LogisticsDestinationDto
            {
                Id = entity.LogisticsDestinationId,
                DestinationCode = entity.DestinationCode,
                DestinationName = entity.DestinationName,
                Country = entity.Country,
                PortCode = entity.PortCode,
                AirportCode = entity.AirportCode,
                IsActive = entity.IsActive,
                Remarks = entity.Remarks
            };
    }

    public async Task<(bool Success, string Message)> SaveAsync(LogisticsDestinationDto dto, long branchId, string user)
    {
        LogisticsDestination entity;

        if (dto.Id > 0)
        {
            // As in the other services, this update lookup ignores IsDeleted and throws when the
            // id is not in this branch.
            entity = await _context.LogisticsDestinations
                         .FirstOrDefaultAsync(x => x.LogisticsDestinationId == dto.Id && x.BranchId == branchId)
                     ?? throw new InvalidOperationException("Destination not found.");
        }
        else
        {
            entity = new LogisticsDestination
            {
                BranchId = branchId,
                UserCreated = user
            };

            _context.LogisticsDestinations.Add(entity);
        }

        // Code and name are both trimmed without null checks, so the DTO must supply both.
        // Country, port code and airport code are optional.
        entity.DestinationCode = dto.DestinationCode.Trim();
        entity.DestinationName = dto.DestinationName.Trim();
        entity.Country = dto.Country?.Trim();
        entity.PortCode = dto.PortCode?.Trim();
        entity.AirportCode = dto.AirportCode?.Trim();
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        await _context.SaveChangesAsync();

        return (true, "Destination saved.");
    }

    public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.LogisticsDestinations
            .FirstOrDefaultAsync(x => x.LogisticsDestinationId == id && x.BranchId == branchId && !x.IsDeleted);

        if (entity == null)
            return (false, "Destination not found.");

        // Soft delete matching the other services. Later Search, Count, Get and Delete calls no
        // longer see this row.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.UtcNow;
        entity.UserModified = "SYSTEM";

        await _context.SaveChangesAsync();
        return (true, "Destination deleted.");
    }
}
