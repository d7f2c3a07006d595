/*
 * Maintains a branch's freight-rate list through the EF Core context: paged search, count, single
 * fetch, create-or-update and soft delete. Every query is scoped to the caller's branch, and the
 * read and delete paths also skip rows flagged IsDeleted, so a deleted rate drops out of listings
 * while its row stays in the table. SearchAsync and CountAsync apply the same filter, so a caller
 * can pair a page with its total.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

/// <summary>
/// Freight-rate master service, implementing <see cref="ILogisticsFreightRateService"/>.
/// </summary>
public class LogisticsFreightRateService : ILogisticsFreightRateService
{
    private readonly ErpDbContext _context;

    public LogisticsFreightRateService(ErpDbContext context)
    {
        _context = context;
    }

    /// <inheritdoc />
    public async Task<List<LogisticsFreightRateDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = _context.LogisticsFreightRates.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        // The term is trimmed and matched as a substring of Destination only; a null, empty or
        // whitespace term leaves the whole branch list.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x => x.Destination.Contains(term));
        }

        // Newest ids come first. pageNo is 1-based: pageNo 3 with pageSize 20 skips 40 rows and
        // takes the next 20. The DTO projection runs inside the query, so only the listed columns
        // are read.
        return await query.OrderByDescending(x => x.LogisticsFreightRateId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new LogisticsFreightRateDto
            {
                Id = x.LogisticsFreightRateId, Direction = x.Direction, TransportMode = x.TransportMode,
                Destination = x.Destination, Basis = x.Basis, Rate = x.Rate, Currency = x.Currency,
                MinimumCharge = x.MinimumCharge, EffectiveFrom = x.EffectiveFrom,
                EffectiveTo = x.EffectiveTo, IsActive = x.IsActive, Remarks = x.Remarks
            })
            .ToListAsync();
    }

    /// <inheritdoc />
    public async Task<int> CountAsync(long branchId, string? search)
    {
        // This filter must stay in step with the one in SearchAsync, or the reported total will
        // not match the pages returned.
        var query = _context.LogisticsFreightRates.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x => x.Destination.Contains(term));
        }

        return await query.CountAsync();
    }

    /// <inheritdoc />
    public async Task<LogisticsFreightRateDto?> GetAsync(long id, long branchId)
    {
        // Matches on both id and branch, so an id that belongs to another branch returns null,
        // just like a missing one.
        var c = await _context.LogisticsFreightRates.AsNoTracking()
            .FirstOrDefaultAsync(x => x.LogisticsFreightRateId == id && x.BranchId == branchId && !x.IsDeleted);
        if (c is null)
        {
            return null;
        }

        return new LogisticsFreightRateDto
        {
            Id = c.LogisticsFreightRateId, Direction = c.Direction, TransportMode = c.TransportMode,
            Destination = c.Destination, Basis = c.Basis, Rate = c.Rate, Currency = c.Currency,
            MinimumCharge = c.MinimumCharge, EffectiveFrom = c.EffectiveFrom,
            EffectiveTo = c.EffectiveTo, IsActive = c.IsActive, Remarks = c.Remarks
        };
    }

    /// <inheritdoc />
    public async Task<(bool Success, string Message)> SaveAsync(LogisticsFreightRateDto dto, long branchId, string user)
    {
        LogisticsFreightRate entity;
        // An Id above zero means update, and the row must exist in the caller's branch or an
        // InvalidOperationException is thrown instead of a failure tuple. Zero or a negative Id
        // means insert.
        if (dto.Id > 0)
        {
            entity = await _context.LogisticsFreightRates
                .FirstOrDefaultAsync(x => x.LogisticsFreightRateId == dto.Id && x.BranchId == branchId)
                ?? throw new InvalidOperationException("Rate not found.");
        }
        else
        {
            entity = new LogisticsFreightRate { BranchId = branchId, UserCreated = user };
            _context.LogisticsFreightRates.Add(entity);
        }

        entity.Direction = dto.Direction;
        entity.TransportMode = dto.TransportMode;
        // Destination is trimmed with no null check, so the DTO must supply it. Currency and
        // Remarks may be null and then stay null.
        entity.Destination = dto.Destination.Trim();
        entity.Basis = dto.Basis;
        entity.Rate = dto.Rate;
        entity.Currency = dto.Currency?.Trim();
        entity.MinimumCharge = dto.MinimumCharge;
        entity.EffectiveFrom = dto.EffectiveFrom;
        entity.EffectiveTo = dto.EffectiveTo;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        await _context.SaveChangesAsync();
        return (true, "Freight rate saved.");
    }

    /// <inheritdoc />
    public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.LogisticsFreightRates
            .FirstOrDefaultAsync(x => x.LogisticsFreightRateId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null)
        {
            return (false, "Rate not found.");
        }

        // Soft delete: the row is flagged and stamped with the current UTC time rather than
        // removed. A rate that is already deleted is reported as not found.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.UtcNow;
        // No user is passed in, so the modifier is recorded as the fixed text SYSTEM.
        entity.UserModified = "SYSTEM";
        await _context.SaveChangesAsync();
        return (true, "Freight rate deleted.");
    }
}
