/*
 * Builds two read-only manufacturing registers for one branch, each as a single untracked EF Core
 * query projected straight into DTOs. BomListAsync lists non-deleted bills of materials with their
 * finished item, unit symbol and component count. ProductionRegisterAsync lists non-deleted
 * production entries within a date range, with item, BOM code, godown names and cost figures. The
 * service holds no state beyond the shared context.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Interfaces.Manufacturing;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Manufacturing;

/// <summary>
/// Linq-projected manufacturing register reports.
/// </summary>
public class MfgReportService : IMfgReportService
{
    private readonly ErpDbContext _context;

    public MfgReportService(ErpDbContext context)
    {
        _context = context;
    }

    /// <inheritdoc />
    public async Task<List<MfgBomDto>> BomListAsync(long branchId)
    {
        // The query ends in a Select into a DTO, so EF Core turns the navigation reads in the
        // projection into joins and ignores the Include calls. Rows are sorted by finished item
        // name and then by highest Version first, so each item's latest BOM version leads its
        // group. ComponentCount becomes a count over Details inside the query, and the detail rows
        // are not loaded.
        return await _context.MfgBoms.AsNoTracking()
            .Include(x => x.FinishedItem).Include(x => x.FinishedItemUnit).Include(x => x.Details)
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .OrderBy(x => x.FinishedItem.ItemName).ThenByDescending(x => x.Version)
            .Select(x => new MfgBomDto
            {
                MfgBomId = x.MfgBomId,
                BomCode = x.BomCode,
                FinishedItemId = x.FinishedItemId,
                FinishedItemName = x.FinishedItem.ItemName,
                FinishedItemUnitId = x.FinishedItemUnitId,
                FinishedItemUnitName = x.FinishedItemUnit.Symbol,
                Version = x.Version,
                EffectiveFrom = x.EffectiveFrom,
                EffectiveTo = x.EffectiveTo,
                Status = x.Status,
                ComponentCount = x.Details.Count,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }

    /// <inheritdoc />
    public async Task<List<MfgProductionEntryDto>> ProductionRegisterAsync(long branchId, DateOnly fromDate, DateOnly toDate)
    {
        // The date filter is inclusive at both ends. When fromDate equals toDate, only that day's
        // entries come back, and a fromDate later than toDate gives an empty list. Entries on the
        // same date are ordered by id, newest first, which keeps the order stable.
        return await _context.MfgProductionEntries.AsNoTracking()
            .Include(x => x.FinishedItem).Include(x => x.Bom).Include(x => x.FinishedItemUnit)
            .Include(x => x.SourceGodown).Include(x => x.DestinationGodown)
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.ProductionDate >= fromDate && x.ProductionDate <= toDate)
            .OrderByDescending(x => x.ProductionDate).ThenByDescending(x => x.MfgProductionEntryId)
            .Select(x => new MfgProductionEntryDto
            {
                MfgProductionEntryId = x.MfgProductionEntryId,
                ProductionNo = x.ProductionNo,
                ProductionDate = x.ProductionDate,
                MfgProductionPlanId = x.MfgProductionPlanId,
                FinishedItemId = x.FinishedItemId,
                FinishedItemName = x.FinishedItem.ItemName,
                MfgBomId = x.MfgBomId,
                BomCode = x.Bom.BomCode,
                ProductionQuantity = x.ProductionQuantity,
                FinishedItemUnitId = x.FinishedItemUnitId,
                FinishedItemUnitName = x.FinishedItemUnit.Symbol,
                SourceGodownId = x.SourceGodownId,
                SourceGodownName = x.SourceGodown.GodownName,
                DestinationGodownId = x.DestinationGodownId,
                DestinationGodownName = x.DestinationGodown.GodownName,
                Status = x.Status,
                MaterialCost = x.MaterialCost,
                LabourCost = x.LabourCost,
                OverheadCost = x.OverheadCost,
                TotalCost = x.TotalCost,
                FinishedGoodsBatchNo = x.FinishedGoodsBatchNo,
                FinishedGoodsSerialNumbers = x.FinishedGoodsSerialNumbers,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }
}
