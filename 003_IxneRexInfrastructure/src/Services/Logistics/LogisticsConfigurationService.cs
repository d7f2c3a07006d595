/*
 * Reads and upserts one Logistics settings row per branch through the EF Core context. GetAsync
 * sees the branch's row only when it is active and maps it to a DTO without tracking. SaveAsync
 * finds the branch's row whether it is active or not, creates it when absent, copies the DTO flags
 * onto it and marks it active, so a save also re-enables a deactivated row.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Logistics;

/// <summary>
/// Per-branch Logistics settings (one row per branch), implementing
/// <see cref="ILogisticsConfigurationService"/>.
/// </summary>
public class LogisticsConfigurationService : ILogisticsConfigurationService
{
    private readonly ErpDbContext _context;

    public LogisticsConfigurationService(ErpDbContext context)
    {
        _context = context;
    }

    /// <inheritdoc />
    public async Task<LogisticsConfigurationDto?> GetAsync(long branchId)
    {
        // Not tracked because the entity is only copied into a DTO; a branch with no row, or with
        // only an inactive one, yields null.
        var c = await _context.LogisticsConfigurations.AsNoTracking()
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
        if (c is null)
        {
            return null;
        }

        return new LogisticsConfigurationDto
        {
            Id = c.LogisticsConfigurationId,
            AutoGenerateNumbers = c.AutoGenerateNumbers,
            RequireContainerForSea = c.RequireContainerForSea,
            RequireContainerForAir = c.RequireContainerForAir,
            RequireContainerForRoad = c.RequireContainerForRoad,
            EnableConsolidation = c.EnableConsolidation,
            EnableTracking = c.EnableTracking,
            Remarks = c.Remarks
        };
    }

    /// <inheritdoc />
    public async Task<(bool Success, string Message)> SaveAsync(LogisticsConfigurationDto dto, long branchId, string user)
    {
        // Tracked and not filtered on IsActive, so an existing inactive row is updated and
        // reactivated rather than a second row being added.
        var config = await _context.LogisticsConfigurations
            .FirstOrDefaultAsync(x => x.BranchId == branchId);
        if (config is null)
        {
            // UserCreated is set only here; later saves change only UserModified.
            config = new LogisticsConfiguration { BranchId = branchId, UserCreated = user };
            _context.LogisticsConfigurations.Add(config);
        }

        config.AutoGenerateNumbers = dto.AutoGenerateNumbers;
        config.RequireContainerForSea = dto.RequireContainerForSea;
        config.RequireContainerForAir = dto.RequireContainerForAir;
        config.RequireContainerForRoad = dto.RequireContainerForRoad;
        config.EnableConsolidation = dto.EnableConsolidation;
        config.EnableTracking = dto.EnableTracking;
        // Null remarks stay null; other remarks lose leading and trailing whitespace.
        config.Remarks = dto.Remarks?.Trim();
        config.IsActive = true;
        config.UserModified = user;

        await _context.SaveChangesAsync();
        return (true, "Logistics configuration saved.");
    }
}
