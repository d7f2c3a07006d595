/*
 * Manages production plans for a branch: it lists and loads them, works out how much of each BOM
 * component a plan needs compared with stock and open purchases, saves a plan with its lines,
 * soft-deletes it, and raises a draft purchase for its shortages. SaveAsync stores the detail
 * lines it is handed, such as those returned by CalculateRequirementAsync.
 * CreateShortagePurchaseAsync later reads the stored shortage quantities. Plan queries are limited
 * to the caller's branch and skip soft-deleted plans. Reads are untracked, while writes load
 * tracked entities and persist the header and its children in one SaveChangesAsync.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.Manufacturing;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Manufacturing;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Manufacturing;

public class MfgProductionPlanService : IMfgProductionPlanService
{
    /// <summary>
    /// Shared by every method. Writes rely on its change tracking, so a purchase-series number
    /// bumped in NextPurchaseNumberAsync is saved by the caller's SaveChangesAsync.
    /// </summary>
    private readonly ErpDbContext _context;
    /// <summary>
    /// Used only when a new plan is first saved, to issue its PlanNo.
    /// </summary>
    private readonly INumberSeriesService _numberSeriesService;

    public MfgProductionPlanService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    /// <summary>
    /// Pages from newest to oldest by id. With pageNo 3 and pageSize 20 it skips 40 rows and takes
    /// 20. The search text is trimmed and matched as a substring of the plan number or the finished
    /// item's name.
    /// </summary>
    public async Task<List<MfgProductionPlanDto>> SearchAsync(long branchId, MfgProductionPlanStatus? status, string? search, int pageNo, int pageSize)
    {
        var query = BaseQuery(branchId);
        if (status.HasValue) query = query.Where(x => x.Status == status.Value);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x =>
                x.PlanNo.Contains(s)
                || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
        return await query.OrderByDescending(x => x.MfgProductionPlanId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => MapHeader(x)).ToListAsync();
    }

    /// <summary>
    /// Applies the same status and search filters as SearchAsync, so the total matches the pages
    /// that method returns. A change to one filter has to be made in both.
    /// </summary>
    public async Task<int> CountAsync(long branchId, MfgProductionPlanStatus? status, string? search)
    {
        var query = BaseQuery(branchId);
        if (status.HasValue) query = query.Where(x => x.Status == status.Value);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x =>
                x.PlanNo.Contains(s)
                || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
        return await query.CountAsync();
    }

    /// <summary>
    /// Returns null when the plan is missing, deleted or in another branch. Details are loaded with
    /// their component and unit, then sorted by Sequence.
    /// </summary>
    public async Task<MfgProductionPlanDto?> GetAsync(long id, long branchId)
    {
        var e = await BaseQuery(branchId)
            .Include(x => x.Details).ThenInclude(d => d.ComponentItem)
            .Include(x => x.Details).ThenInclude(d => d.Unit)
            .FirstOrDefaultAsync(x => x.MfgProductionPlanId == id);
        if (e == null) return null;

        var dto = MapHeader(e);
        dto.Details = e.Details.OrderBy(d => d.Sequence).Select(MapDetail).ToList();
        return dto;
    }

    /// <summary>
    /// Pure calculation - does not write anything to the database.
    /// </summary>
    public async Task<MfgShortageResultDto> CalculateRequirementAsync(long branchId, long finishedItemId, long bomId, decimal planQuantity, long sourceGodownId)
    {
        // Zero or negative quantities are rejected before any database access.
        if (planQuantity <= 0)
            return new MfgShortageResultDto { Success = false, Message = "Production quantity must be greater than zero." };

        // The BOM must belong to this branch and to the given finished item, so a BOM id for a
        // different product is treated as invalid.
        var bom = await _context.MfgBoms.AsNoTracking()
            .Include(x => x.Details).ThenInclude(d => d.ComponentItem)
            .Include(x => x.Details).ThenInclude(d => d.Unit)
            .FirstOrDefaultAsync(x => x.MfgBomId == bomId
                                      && x.BranchId == branchId
                                      && x.FinishedItemId == finishedItemId
                                      && !x.IsDeleted);
        if (bom == null) return new MfgShortageResultDto { Success = false, Message = "Select a valid BOM for the finished item." };
        if (bom.Status != MfgBomStatus.Active)
            return new MfgShortageResultDto { Success = false, Message = "The selected BOM is not Active." };

        var lines = new List<MfgProductionPlanDetailDto>();
        var seq = 1;
        foreach (var d in bom.Details.OrderBy(d => d.Sequence))
        {
            // Scrap is treated as additional consumption.
            var gross = 1m + (d.ScrapPercent / 100m);
            // Worked example: a BOM quantity of 2 per unit, a plan of 50 and 5% scrap give 2 × 50
            // × 1.05 = 105.0000, rounded to four decimals.
            var required = Math.Round(d.Quantity * planQuantity * gross, 4);

            // Each BOM line costs two separate aggregate queries, so a BOM with n lines makes 2n
            // round trips.
            var available = await GetAvailableStockAsync(branchId, d.ComponentItemId, sourceGodownId);
            // Open purchases are counted across the whole branch, not just the source godown.
            var openPurchase = await GetOpenPurchaseQuantityAsync(branchId, d.ComponentItemId);

            // Example: required 105, available 30 and on order 40 leave a shortage of 35. With 120
            // available the result is clamped to 0, not -55.
            var shortage = Math.Max(0, required - available - openPurchase);

            // Sequence is renumbered from 1 in BOM order, so gaps in the BOM's own sequence
            // numbers are not carried over.
            lines.Add(new MfgProductionPlanDetailDto
            {
                ComponentItemId = d.ComponentItemId,
                ComponentItemName = d.ComponentItem?.ItemName,
                RequiredQuantity = required,
                InvUnitId = d.InvUnitId,
                UnitName = d.Unit?.Symbol,
                AvailableQuantity = available,
                OpenPurchaseQuantity = openPurchase,
                ShortageQuantity = shortage,
                Sequence = seq++
            });
        }

        return new MfgShortageResultDto { Success = true, Message = "Requirement calculated.", Lines = lines };
    }

    public async Task<MfgSaveResultDto> SaveAsync(MfgProductionPlanEntryDto dto, List<MfgProductionPlanDetailDto> lines, long branchId, string user)
    {
        // Header fields are checked in order, and the first failure is returned. Line quantities
        // are not recalculated here; they are stored exactly as posted.
        if (dto.FinishedItemId <= 0) return Fail("Finished item is required.");
        if (dto.MfgBomId <= 0) return Fail("Select a BOM.");
        if (dto.PlanQuantity <= 0) return Fail("Production quantity must be greater than zero.");
        if (dto.SourceGodownId <= 0) return Fail("Source godown is required.");
        if (dto.DestinationGodownId <= 0) return Fail("Destination godown is required.");
        if (lines.Count == 0) return Fail("Nothing to plan - calculate the requirement first.");

        // Re-validate the BOM and godowns on the server rather than trusting the posted form.
        var bom = await _context.MfgBoms.AsNoTracking()
            .FirstOrDefaultAsync(x => x.MfgBomId == dto.MfgBomId && x.BranchId == branchId
                                      && x.FinishedItemId == dto.FinishedItemId && !x.IsDeleted);
        if (bom == null) return Fail("Select a valid BOM for the finished item.");

        // When source and destination are the same godown, the Contains filter can match only one
        // row. That is why the expected count below drops from 2 to 1.
        var godownIds = new[] { dto.SourceGodownId, dto.DestinationGodownId };
        var validGodowns = await _context.InvGodowns
            .CountAsync(x => godownIds.Contains(x.InvGodownId) && x.BranchId == branchId && x.IsActive);
        if (validGodowns < (dto.SourceGodownId == dto.DestinationGodownId ? 1 : 2))
            return Fail("Select valid, active godowns.");

        // An id of 0 means insert. Any other id must match an undeleted plan in this branch that
        // is still in Draft.
        var isNew = dto.MfgProductionPlanId == 0;
        var entity = isNew
            ? new MfgProductionPlan { BranchId = branchId, UserCreated = user }
            : await _context.MfgProductionPlans
                .Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.MfgProductionPlanId == dto.MfgProductionPlanId
                                          && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Production plan not found.");
        if (!isNew && entity.Status != MfgProductionPlanStatus.Draft)
            return Fail("Only a Draft plan can be modified.");

        // PlanDate is reset to today on every save, updates included. A missing RequiredDate also
        // falls back to today.
        entity.PlanDate = DateOnly.FromDateTime(DateTime.Today);
        entity.FinishedItemId = dto.FinishedItemId;
        entity.MfgBomId = dto.MfgBomId;
        entity.PlanQuantity = dto.PlanQuantity;
        entity.RequiredDate = dto.RequiredDate == default ? DateOnly.FromDateTime(DateTime.Today) : dto.RequiredDate;
        entity.SourceGodownId = dto.SourceGodownId;
        entity.DestinationGodownId = dto.DestinationGodownId;
        // Status comes from the form. Saving with a non-Draft status locks the plan against
        // further edits by the check above.
        entity.Status = dto.Status;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        if (isNew)
        {
            // Only new plans get a number, so PlanNo stays fixed across later updates.
            entity.PlanNo = await _numberSeriesService.GenerateOrCreateAsync(branchId, "MFG", "PLAN", "Production Plan", 6, "PLAN-");
            _context.MfgProductionPlans.Add(entity);
        }
        else
        {
            // Existing detail rows are marked for deletion and the collection is emptied. The
            // posted lines below then replace them, rather than being merged by component.
            _context.MfgProductionPlanDetails.RemoveRange(entity.Details);
            entity.Details.Clear();
        }

        foreach (var l in lines)
        {
            entity.Details.Add(new MfgProductionPlanDetail
            {
                ComponentItemId = l.ComponentItemId,
                RequiredQuantity = l.RequiredQuantity,
                InvUnitId = l.InvUnitId,
                AvailableQuantity = l.AvailableQuantity,
                OpenPurchaseQuantity = l.OpenPurchaseQuantity,
                ShortageQuantity = l.ShortageQuantity,
                Sequence = l.Sequence,
                UserCreated = user
            });
        }

        // The header, removed details and new details are committed together. A new plan's
        // generated id is read back from the entity afterwards.
        await _context.SaveChangesAsync();
        return Ok(entity.MfgProductionPlanId, isNew ? "Production plan saved." : "Production plan updated.");
    }

    public async Task<MfgSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.MfgProductionPlans
            .FirstOrDefaultAsync(x => x.MfgProductionPlanId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Production plan not found.");

        // Any undeleted production entry that points at the plan blocks deletion. The plan's
        // status is not checked, so a plan in any status can be deleted if no entry uses it.
        var used = await _context.MfgProductionEntries.AnyAsync(x => x.MfgProductionPlanId == id && !x.IsDeleted);
        if (used) return Fail("This plan has been used to create a production entry and cannot be deleted.");

        // Soft delete: the row stays in place, but every query here filters it out through
        // IsDeleted.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Production plan deleted.");
    }

    public async Task<MfgSaveResultDto> CreateShortagePurchaseAsync(long planId, List<long> componentItemIds, long supplierLedgerId, long branchId, string user)
    {
        if (componentItemIds.Count == 0)
            return Fail("Select at least one shortage line to purchase.");
        if (supplierLedgerId <= 0)
            return Fail("Select a supplier.");

        var plan = await _context.MfgProductionPlans
            .Include(x => x.Details).ThenInclude(d => d.ComponentItem)
            .FirstOrDefaultAsync(x => x.MfgProductionPlanId == planId && x.BranchId == branchId && !x.IsDeleted);
        if (plan == null) return Fail("Production plan not found.");

        var supplierExists = await _context.AccLedgers.AsNoTracking()
            .AnyAsync(x => x.AccLedgerId == supplierLedgerId && x.BranchId == branchId && !x.IsDeleted);
        if (!supplierExists) return Fail("Select a valid supplier.");

        // Selected component ids that match no stored line, or whose stored shortage is zero, are
        // dropped. The call fails only if nothing remains.
        var lines = plan.Details
            .Where(x => componentItemIds.Contains(x.ComponentItemId) && x.ShortageQuantity > 0)
            .ToList();
        if (lines.Count == 0)
            return Fail("The selected lines have no shortage quantity to purchase.");

        // Picks a current, unclosed financial year. If several qualify, the one with the latest
        // FromDate wins.
        var fy = await _context.AccFinancialYears.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.IsCurrent && !x.IsClosed)
            .OrderByDescending(x => x.FromDate)
            .FirstOrDefaultAsync();
        if (fy == null) return Fail("No open financial year found for this branch. Configure a financial year first.");

        var purchase = new AccPurchase
        {
            BranchId = branchId,
            AccFinancialYearId = fy.AccFinancialYearId,
            PurchaseDate = DateOnly.FromDateTime(DateTime.Today),
            SupplierLedgerId = supplierLedgerId,
            SupplierInvoiceNo = "MFG-" + plan.PlanNo,
            SupplierInvoiceDate = DateOnly.FromDateTime(DateTime.Today),
            Status = PurchaseStatus.Draft,
            Narration = "Material shortage for Production Plan " + plan.PlanNo,
            UserCreated = user
        };

        // Items are numbered from 1 in the order the filtered details were loaded. Each line
        // orders exactly the shortage saved on the plan.
        purchase.Items = lines.Select((l, i) => new AccPurchaseItem
        {
            LineNo = i + 1,
            LineType = PurchaseLineType.Goods,
            InvItemId = l.ComponentItemId,
            Description = l.ComponentItem?.ItemName ?? "",
            InvUnitId = l.InvUnitId,
            Quantity = l.ShortageQuantity,
            PurchaseLedgerId = l.ComponentItem?.PurchaseLedgerId ?? 0,
            UserCreated = user
        }).ToList();

        // Block lines that have no purchase ledger.
        if (purchase.Items.Any(x => x.PurchaseLedgerId <= 0))
            return Fail("One or more components have no Purchase Ledger configured in the Item Master.");

        // The number is taken only after every check has passed, so a failed request does not
        // consume a series number. The series row update and the new purchase are saved together.
        purchase.PurchaseNo = await NextPurchaseNumberAsync(branchId);
        _context.AccPurchases.Add(purchase);
        await _context.SaveChangesAsync();
        return Ok(purchase.AccPurchaseId, $"Draft Purchase Entry {purchase.PurchaseNo} created for the shortage quantity.");
    }

    private async Task<string> NextPurchaseNumberAsync(long branchId)
    {
        // Reads the branch's active series for the PURCHASE transaction code, as a tracked entity,
        // so its new CurrentNo is written by the caller's save.
        var series = await _context.AdmNumberSeries
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.TransactionCode == "PURCHASE" && x.IsActive);
        if (series == null)
            return $"PUR-{DateTime.Now:yyyyMMddHHmmss}";

        // The counter never drops below StartingNo. Example: with CurrentNo 41, StartingNo 1,
        // Prefix "P", four digits and an empty suffix, this yields 42 and returns "P0042".
        series.CurrentNo = Math.Max(series.CurrentNo + 1, series.StartingNo);
        return series.Prefix + series.CurrentNo.ToString().PadLeft(series.NoOfDigits, '0') + series.Suffix;
    }

    // Available = opening stock + (inward - outward) across stock movements, for the source godown only.
    private async Task<decimal> GetAvailableStockAsync(long branchId, long itemId, long godownId)
    {
        // Summing as decimal? makes an empty set return null, which becomes 0, instead of failing
        // on a non-nullable sum.
        var opening = await _context.InvItemOpeningStocks.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId && !x.IsDeleted)
            .SumAsync(x => (decimal?)x.BaseQuantity) ?? 0m;

        var movement = await _context.InvStockMovements.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId)
            .SumAsync(x => (decimal?)(x.InwardQuantity - x.OutwardQuantity)) ?? 0m;

        // The result can be negative if recorded outward movement exceeds opening plus inward
        // stock.
        return opening + movement;
    }

    /// <summary>
    /// Counts quantity on Draft and Saved purchases in the branch as stock already on its way,
    /// so purchases in other statuses are not counted.
    /// </summary>
    private async Task<decimal> GetOpenPurchaseQuantityAsync(long branchId, long itemId)
    {
        // Purchase items and their parent purchase must both be undeleted, and the parent must be
        // in this branch.
        var qty = await _context.AccPurchaseItems.AsNoTracking()
            .Where(x => x.InvItemId == itemId && !x.IsDeleted
                        && x.Purchase.BranchId == branchId && !x.Purchase.IsDeleted
                        && (x.Purchase.Status == PurchaseStatus.Draft || x.Purchase.Status == PurchaseStatus.Saved))
            .SumAsync(x => (decimal?)x.Quantity);
        return qty ?? 0m;
    }

    /// <summary>
    /// Shared by the list, count and single-plan reads. It includes the navigations MapHeader
    /// reads, so names are filled without lazy loading.
    /// </summary>
    private IQueryable<MfgProductionPlan> BaseQuery(long branchId) => _context.MfgProductionPlans.AsNoTracking()
        .Where(x => x.BranchId == branchId && !x.IsDeleted)
        .Include(x => x.FinishedItem)
        .Include(x => x.Bom)
        .Include(x => x.SourceGodown)
        .Include(x => x.DestinationGodown);

    /// <summary>
    /// Missing navigations leave the name fields null rather than throwing.
    /// </summary>
    private static MfgProductionPlanDto MapHeader(MfgProductionPlan x) => new()
    {
        MfgProductionPlanId = x.MfgProductionPlanId,
        PlanNo = x.PlanNo,
        PlanDate = x.PlanDate,
        FinishedItemId = x.FinishedItemId,
        FinishedItemName = x.FinishedItem?.ItemName,
        MfgBomId = x.MfgBomId,
        BomCode = x.Bom?.BomCode,
        PlanQuantity = x.PlanQuantity,
        RequiredDate = x.RequiredDate,
        SourceGodownId = x.SourceGodownId,
        SourceGodownName = x.SourceGodown?.GodownName,
        DestinationGodownId = x.DestinationGodownId,
        DestinationGodownName = x.DestinationGodown?.GodownName,
        Status = x.Status,
        Remarks = x.Remarks
    };

    private static MfgProductionPlanDetailDto MapDetail(MfgProductionPlanDetail d) => new()
    {
        MfgProductionPlanDetailId = d.MfgProductionPlanDetailId,
        ComponentItemId = d.ComponentItemId,
        ComponentItemName = d.ComponentItem?.ItemName,
        RequiredQuantity = d.RequiredQuantity,
        InvUnitId = d.InvUnitId,
        UnitName = d.Unit?.Symbol,
        AvailableQuantity = d.AvailableQuantity,
        OpenPurchaseQuantity = d.OpenPurchaseQuantity,
        ShortageQuantity = d.ShortageQuantity,
        Sequence = d.Sequence
    };

    /// <summary>
    /// Ok may carry a null id, as DeleteAsync does. Fail never sets an id.
    /// </summary>
    private static MfgSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static MfgSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
