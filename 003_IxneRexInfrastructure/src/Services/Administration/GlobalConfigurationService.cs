/*
 * Reads and saves the per-company global configuration row that holds the Tally integration switch
 * and remarks. GetAsync creates and stores a default row, with the switch off, the first time a
 * company with no row is read. IsTallyIntegrationEnabledAsync only reads and never creates a row.
 * SaveAsync inserts or updates that row and returns a message describing the new switch state.
 */
using IxneRex.Core.DTOs.Administration;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Interfaces.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Administration;

public class GlobalConfigurationService : IGlobalConfigurationService
{
    private readonly ErpDbContext _context;

    public GlobalConfigurationService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<GlobalConfigurationDto?> GetAsync(long companyId)
    {
        var entity = await _context.AdmGlobalConfigurations
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.CompanyId == companyId);

        if (entity is null)
            return await CreateDefaultAsync(companyId);

        return Map(entity);
    }

    /// <summary>
    /// Projects just the flag, so a company with no row gets the default false and no row is
    /// created.
    /// </summary>
    public async Task<bool> IsTallyIntegrationEnabledAsync(long companyId)
    {
        return await _context.AdmGlobalConfigurations
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId)
            .Select(x => x.EnableTallyIntegration)
            .FirstOrDefaultAsync();
    }

    public async Task<GlobalConfigurationSaveResultDto> SaveAsync(GlobalConfigurationDto dto, string user)
    {
        // Loaded with tracking, unlike the reads, so the property changes below are picked up by
        // SaveChangesAsync.
        var entity = await _context.AdmGlobalConfigurations
            .FirstOrDefaultAsync(x => x.CompanyId == dto.CompanyId);

        // With no row yet, a new one is added, with UserCreated falling back to SYSTEM when user
        // is null, and then filled in by the same assignments as an existing row.
        if (entity is null)
        {
            entity = new AdmGlobalConfiguration
            {
                CompanyId = dto.CompanyId,
                UserCreated = user ?? "SYSTEM"
            };
            _context.AdmGlobalConfigurations.Add(entity);
        }

        entity.EnableTallyIntegration = dto.EnableTallyIntegration;
        entity.Remarks = dto.Remarks;
        entity.UserModified = user;

        await _context.SaveChangesAsync();

        var message = dto.EnableTallyIntegration
            ? "Global Tally Integration has been enabled. Import/Export actions now appear on the supported master pages."
            : "Global Tally Integration has been disabled. Import/Export actions are hidden.";

        // Id is read after the save, so a key the database generates for a new row is included.
        return new GlobalConfigurationSaveResultDto
        {
            Success = true,
            Message = message,
            Id = entity.GlobalConfigurationId
        };
    }

    private async Task<GlobalConfigurationDto> CreateDefaultAsync(long companyId)
    {
        var entity = new AdmGlobalConfiguration
        {
            CompanyId = companyId,
            EnableTallyIntegration = false,
            Remarks = "Auto-created default global configuration",
            UserCreated = "SYSTEM"
        };

        _context.AdmGlobalConfigurations.Add(entity);
        await _context.SaveChangesAsync();

        return Map(entity);
    }

    private static GlobalConfigurationDto Map(AdmGlobalConfiguration x) => new()
    {
        GlobalConfigurationId = x.GlobalConfigurationId,
        CompanyId = x.CompanyId,
        EnableTallyIntegration = x.EnableTallyIntegration,
        Remarks = x.Remarks
    };
}
