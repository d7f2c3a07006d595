/*
 * Keeps a log of Tally import/export runs per company and branch: AddAsync writes one history row
 * per call and GetRecentAsync returns the latest rows for a branch. Both turn entities into DTOs
 * through the same Map method.
 */
using IxneRex.Core.DTOs.Administration;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Interfaces.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Administration;

public class TallyIntegrationHistoryService : ITallyIntegrationHistoryService
{
    private readonly ErpDbContext _context;

    public TallyIntegrationHistoryService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<IReadOnlyList<TallyIntegrationHistoryDto>> GetRecentAsync(long companyId, long branchId, int take = 25)
    {
        // Newest first by ExecutedOn, limited to take rows (25 by default); mapping to DTOs
        // happens in memory after the rows are loaded.
        var items = await _context.AdmTallyIntegrationHistories
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && x.BranchId == branchId)
            .OrderByDescending(x => x.ExecutedOn)
            .Take(take)
            .ToListAsync();

        return items.Select(Map).ToList();
    }

    public async Task<TallyIntegrationHistoryDto> AddAsync(TallyIntegrationHistoryDto dto, string user)
    {
        // ExecutedOn is stamped with the server's local time at insert, and the history id is not
        // copied from dto, so any values dto carries for them are ignored.
        var entity = new AdmTallyIntegrationHistory
        {
            CompanyId = dto.CompanyId,
            BranchId = dto.BranchId,
            MasterType = dto.MasterType,
            Direction = dto.Direction,
            RecordCount = dto.RecordCount,
            Success = dto.Success,
            Message = dto.Message,
            ExecutedOn = DateTime.Now,
            UserCreated = user ?? "SYSTEM"
        };

        _context.AdmTallyIntegrationHistories.Add(entity);
        await _context.SaveChangesAsync();

        return Map(entity);
    }

    private static TallyIntegrationHistoryDto Map(AdmTallyIntegrationHistory x) => new()
    {
        TallyIntegrationHistoryId = x.TallyIntegrationHistoryId,
        CompanyId = x.CompanyId,
        BranchId = x.BranchId,
        MasterType = x.MasterType,
        Direction = x.Direction,
        RecordCount = x.RecordCount,
        Success = x.Success,
        Message = x.Message,
        ExecutedOn = x.ExecutedOn
    };
}
