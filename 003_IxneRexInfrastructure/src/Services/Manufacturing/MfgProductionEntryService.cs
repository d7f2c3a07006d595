/*
 * Keeps manufacturing production entries for one branch: it lists, counts and loads them, saves
 * Draft entries by expanding the chosen BOM into component lines, posts them into the stock
 * ledger, reverses a posted entry by cancelling it, and soft-deletes Drafts. Posting is reached
 * only through SaveAsync with post set, which saves the header and lines first and then calls
 * PostAsync inside one database transaction. PostAsync checks every line before it adds anything,
 * then writes one InvDocument with the component consumption and finished-good receipt movements,
 * plus serial status changes. CancelAsync finds that document by type and production number and
 * adds opposite rows, so the production number must not change after posting. Every query is
 * limited to the caller's branchId, and expected failures come back as a failed MfgSaveResultDto
 * rather than an exception.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Core.Enums.Manufacturing;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Manufacturing;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
 
namespace IxneRex.Infrastructure.Services.Manufacturing;
 
/// <summary>
/// Uses the EF Core context for all reads and writes. The number series service is used only to
/// give new entries their production number.
/// </summary>
public class MfgProductionEntryService : IMfgProductionEntryService
{
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeriesService;
 
    public MfgProductionEntryService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }
 
    // --------------------------------------------------------------------
    // Queries
    // --------------------------------------------------------------------
 
    public async Task<List<MfgProductionEntryDto>> SearchAsync(long branchId, MfgProductionStatus? status, string? search, int pageNo, int pageSize)
    {
        // The filters here must stay identical to those in CountAsync, or the page count shown
        // next to a page of results will not match it.
        var query = BaseQuery(branchId);
 
        if (status.HasValue)
            query = query.Where(x => x.Status == status.Value);
 
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            // A search matches part of the production number or part of the finished item's name.
            // The null check skips entries whose finished item was not loaded.
            query = query.Where(x => x.ProductionNo.Contains(s) || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
 
        // Newest ids come first, and pageNo counts from 1. For example, pageNo 3 with pageSize 20
        // skips 40 rows and takes the next 20.
        return await query.OrderByDescending(x => x.MfgProductionEntryId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => MapHeader(x)).ToListAsync();
    }
 
    /// <summary>
    /// Returns the total for the same branch, status and search filters as SearchAsync, so a caller
    /// can work out the number of pages.
    /// </summary>
    public async Task<int> CountAsync(long branchId, MfgProductionStatus? status, string? search)
    {
        var query = BaseQuery(branchId);
 
        if (status.HasValue)
            query = query.Where(x => x.Status == status.Value);
 
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.ProductionNo.Contains(s) || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
 
        return await query.CountAsync();
    }
 
    /// <summary>
    /// Returns null when the id does not exist, is soft-deleted or belongs to another branch. Lines
    /// come back ordered by Sequence, in the shape SaveAsync accepts, so the result can be edited
    /// and sent back.
    /// </summary>
    public async Task<MfgProductionEntryEntryDto?> GetAsync(long id, long branchId)
    {
        var e = await BaseQuery(branchId).Include(x => x.Details).ThenInclude(d => d.ComponentItem)
            .FirstOrDefaultAsync(x => x.MfgProductionEntryId == id);
        if (e == null) return null;
 
        return new MfgProductionEntryEntryDto
        {
            MfgProductionEntryId = e.MfgProductionEntryId,
            ProductionDate = e.ProductionDate,
            MfgProductionPlanId = e.MfgProductionPlanId,
            FinishedItemId = e.FinishedItemId,
            MfgBomId = e.MfgBomId,
            ProductionQuantity = e.ProductionQuantity,
            FinishedItemUnitId = e.FinishedItemUnitId,
            SourceGodownId = e.SourceGodownId,
            DestinationGodownId = e.DestinationGodownId,
            LabourCost = e.LabourCost,
            OverheadCost = e.OverheadCost,
            FinishedGoodsBatchNo = e.FinishedGoodsBatchNo,
            FinishedGoodsSerialNumbers = e.FinishedGoodsSerialNumbers,
            Remarks = e.Remarks,
            Details = e.Details.OrderBy(d => d.Sequence).Select(d => new MfgProductionEntryDetailEntryDto
            {
                ComponentItemId = d.ComponentItemId,
                RequiredQuantity = d.RequiredQuantity,
                ConsumedQuantity = d.ConsumedQuantity,
                InvUnitId = d.InvUnitId,
                BatchNo = d.BatchNo,
                SerialNumbers = d.SerialNumbers,
            }).ToList()
        };
    }
 
    // --------------------------------------------------------------------
    // Draft save
    // --------------------------------------------------------------------
 
    public async Task<MfgSaveResultDto> SaveAsync(MfgProductionEntryEntryDto dto, long branchId, string user, bool post)
    {
        // The checks run in order and the first failure is returned as a message. Nothing has been
        // read from or written to the database at this point.
        if (dto.FinishedItemId <= 0) return Fail("Finished item is required.");
        if (dto.MfgBomId <= 0) return Fail("Select a BOM.");
        if (dto.ProductionQuantity <= 0) return Fail("Production quantity must be greater than zero.");
        if (dto.SourceGodownId <= 0) return Fail("Source godown is required.");
        if (dto.DestinationGodownId <= 0) return Fail("Destination godown is required.");
 
        // The finished item must be in the same branch and not deleted. Its BaseUnitId becomes the
        // unit when the caller sends none.
        var finishedItem = await _context.InvItems.AsNoTracking().FirstOrDefaultAsync(x => x.InvItemId == dto.FinishedItemId && x.BranchId == branchId && !x.IsDeleted);
        if (finishedItem == null) return Fail("Select a valid finished item.");
 
        // The BOM must belong to this branch and to this finished item, and its status must be
        // Active. Its lines are loaded without tracking because they serve only as a template for
        // the entry's lines.
        var bom = await _context.MfgBoms.AsNoTracking().Include(x => x.Details).ThenInclude(d => d.ComponentItem)
            .FirstOrDefaultAsync(x => x.MfgBomId == dto.MfgBomId && x.BranchId == branchId && x.FinishedItemId == dto.FinishedItemId && !x.IsDeleted);
        if (bom == null) return Fail("Select a valid BOM for the finished item.");
        if (bom.Status != MfgBomStatus.Active) return Fail("The selected BOM is not Active.");
 
        // When source and destination are the same godown, the Contains filter matches one row, so
        // one is enough. Two different ids need both rows to exist in the branch and be active.
        var godownIds = new[] { dto.SourceGodownId, dto.DestinationGodownId };
        var godownCount = await _context.InvGodowns.CountAsync(x => godownIds.Contains(x.InvGodownId) && x.BranchId == branchId && x.IsActive);
        if (godownCount < (dto.SourceGodownId == dto.DestinationGodownId ? 1 : 2))
            return Fail("Select valid, active godowns.");
 
        // An id of 0 means a new entry. Any other id must be an existing Draft in this branch.
        bool isNew = dto.MfgProductionEntryId == 0;
        MfgProductionEntry? entity;
        if (isNew)
        {
            entity = new MfgProductionEntry { BranchId = branchId, UserCreated = user };
        }
        else
        {
            // Loaded with tracking and its details, because the old lines are replaced further
            // down.
            entity = await _context.MfgProductionEntries.Include(x => x.Details).FirstOrDefaultAsync(x => x.MfgProductionEntryId == dto.MfgProductionEntryId && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return Fail("Production entry not found.");
            if (entity.Status != MfgProductionStatus.Draft) return Fail("Only a Draft production entry can be modified. Cancel a Posted entry to reverse it.");
        }
 
        // The linked plan is only checked to exist, not deleted, in the branch. A null plan id
        // leaves the entry unlinked.
        if (dto.MfgProductionPlanId.HasValue)
        {
            var planExists = await _context.MfgProductionPlans.AnyAsync(x => x.MfgProductionPlanId == dto.MfgProductionPlanId.Value && x.BranchId == branchId && !x.IsDeleted);
            if (!planExists) return Fail("The linked production plan could not be found.");
        }
 
        // An unset date (the DateOnly default) becomes today's date.
        entity.ProductionDate = dto.ProductionDate == default ? DateOnly.FromDateTime(DateTime.Today) : dto.ProductionDate;
        entity.MfgProductionPlanId = dto.MfgProductionPlanId;
        entity.FinishedItemId = dto.FinishedItemId;
        entity.MfgBomId = dto.MfgBomId;
        entity.ProductionQuantity = dto.ProductionQuantity;
        entity.FinishedItemUnitId = dto.FinishedItemUnitId > 0 ? dto.FinishedItemUnitId : finishedItem.BaseUnitId;
        entity.SourceGodownId = dto.SourceGodownId;
        entity.DestinationGodownId = dto.DestinationGodownId;
        entity.LabourCost = dto.LabourCost;
        entity.OverheadCost = dto.OverheadCost;
        entity.FinishedGoodsBatchNo = dto.FinishedGoodsBatchNo?.Trim();
        entity.FinishedGoodsSerialNumbers = dto.FinishedGoodsSerialNumbers?.Trim();
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;
 
        if (isNew)
        {
            // Only new entries get a number, from the branch's "MFG"/"PRODENTRY" series. An update
            // keeps its number, which CancelAsync later relies on to find the stock document.
            entity.ProductionNo = await _numberSeriesService.GenerateOrCreateAsync(branchId, "MFG", "PRODENTRY", "Production Entry", 6, "PRD-");
            _context.MfgProductionEntries.Add(entity);
        }
        else
        {
            // On update the old lines are removed and the (new) BOM is exploded again for the
            // (new) quantity, as for a new entry.
            _context.MfgProductionEntryDetails.RemoveRange(entity.Details);
            // Clearing the collection after marking the old rows for deletion means only the
            // freshly built lines below stay attached to the entity.
            entity.Details.Clear();
        }
        int seq = 1;
        // Incoming lines serve only to carry forward the user's consumed quantity, batch and
        // serials for each component. Lines for components that are not in the BOM are dropped. A
        // component id that appears twice makes ToDictionary throw.
        var existingByComponent = dto.Details.Where(x => x.ComponentItemId > 0).ToDictionary(x => x.ComponentItemId, x => x);
        foreach (var d in bom.Details.OrderBy(d => d.Sequence))
        {
            // The required quantity is the BOM quantity times the production quantity, plus the
            // scrap allowance, rounded to 4 places. For example, 2 per unit × 50 units × 1.05 for
            // 5% scrap gives 105.
            decimal required = Math.Round(d.Quantity * dto.ProductionQuantity * (1 + (d.ScrapPercent / 100m)), 4);
            existingByComponent.TryGetValue(d.ComponentItemId, out var existing);
            entity.Details.Add(new MfgProductionEntryDetail
            {
                ComponentItemId = d.ComponentItemId,
                RequiredQuantity = required,
                ConsumedQuantity = (existing != null && existing.ConsumedQuantity > 0) ? existing.ConsumedQuantity : required,
                InvUnitId = d.InvUnitId,
                BatchNo = existing?.BatchNo?.Trim(),
                SerialNumbers = existing?.SerialNumbers?.Trim(),
                Sequence = seq++,
                UserCreated = user,
            });
        }
 
        // With post false the entry simply stays Draft. With post true the first SaveChangesAsync
        // runs inside the transaction and gives header and lines their ids before PostAsync adds
        // the ledger rows.
        if (post)
        {
            // Header and lines are saved first, so the stock movements can take the line ids. A
            // failed post returns without committing, so nothing of this call is written.
            await using var transaction = await _context.Database.BeginTransactionAsync();
            await _context.SaveChangesAsync();
            var postResult = await PostAsync(entity, branchId, user);
            if (!postResult.Success) return postResult;
            await _context.SaveChangesAsync();
            await transaction.CommitAsync();
        }
        else
        {
            await _context.SaveChangesAsync();
        }
 
        // The message depends on the path taken: posted, new Draft, or updated Draft.
        var msg = post ? $"Production entry {entity.ProductionNo} posted." : (isNew ? "Production entry saved as Draft." : "Production entry updated.");
        return Ok(entity.MfgProductionEntryId, msg);
    }
 
    // --------------------------------------------------------------------
    // Post -- consume components out of the source godown, receive the finished good into the destination godown
    // --------------------------------------------------------------------
 
    private async Task<MfgSaveResultDto> PostAsync(MfgProductionEntry entity, long branchId, string user)
    {
        // Posting needs at least one line, and every line must consume a positive quantity.
        if (entity.Status == MfgProductionStatus.Posted) return Fail("This production entry is already Posted.");
        if (entity.Details.Count == 0) return Fail("There are no component lines to consume.");
        if (entity.Details.Any(x => x.ConsumedQuantity <= 0)) return Fail("Consumed quantity must be greater than zero for every component.");
 
        // Uses the branch's active feature settings. Without such a row, both batch and serial
        // tracking are treated as switched off, so those checks are skipped.
        var settings = await _context.InvFeatureSettings.AsNoTracking().FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
        bool useSerial = settings?.EnableSerialNumberTracking ?? false;
        bool useBatch = settings?.EnableBatchTracking ?? false;
 
        // Load every component item once.
        var componentIds = entity.Details.Select(x => x.ComponentItemId).Distinct().ToList();
        // Each component item is loaded once into a dictionary keyed by id. A line whose item
        // cannot be found throws instead of returning a failure.
        var componentItems = await _context.InvItems.AsNoTracking().Where(x => componentIds.Contains(x.InvItemId)).ToDictionaryAsync(x => x.InvItemId, x => x);
        var finishedItem = await _context.InvItems.AsNoTracking().FirstOrDefaultAsync(x => x.InvItemId == entity.FinishedItemId)
            ?? throw new InvalidOperationException("Finished item is missing.");
 
        // This set is shared by all component lines and the finished-good serials, without regard
        // to case, so a serial number can appear only once in a single posting.
        var usedSerials = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Keeps the tracked serial rows for each line, so the write pass below can mark them
        // Consumed without loading them again.
        var consumedSerialEntities = new Dictionary<MfgProductionEntryDetail, List<InvItemSerial>>();
 
        // This pass only validates. Any failure returns before the InvDocument or any movement is
        // added, and SaveAsync then leaves its transaction uncommitted.
        foreach (var line in entity.Details)
        {
            var item = componentItems.GetValueOrDefault(line.ComponentItemId)
                ?? throw new InvalidOperationException($"Component item {line.ComponentItemId} is missing.");
 
            if (useBatch && item.BatchTrackingMode == TrackingMode.Required && string.IsNullOrWhiteSpace(line.BatchNo))
                return Fail($"Batch number is required for component '{item.ItemName}'.");
 
            // --- Stock availability at the source godown ---
            if (!item.AllowNegativeStock)
            {
                // Items that allow negative stock skip this check. Otherwise the consumed quantity
                // may not be more than the opening stock plus the net movements at the source
                // godown.
                var available = await GetAvailableStockAsync(branchId, line.ComponentItemId, entity.SourceGodownId);
                if (available < line.ConsumedQuantity)
                    return Fail($"Insufficient stock for component '{item.ItemName}'. Available: {available}, Required: {line.ConsumedQuantity}.");
            }
 
            // --- Serial handling ---
            if (useSerial && item.SerialNumberTrackingMode != TrackingMode.Disabled)
            {
                // ParseSerials already removes duplicates within one line, so "A1, a1" counts as
                // one serial here. The duplicate check below therefore catches repeats across
                // lines.
                var serialNos = ParseSerials(line.SerialNumbers);
                // In Required mode the count must equal the consumed quantity exactly; for
                // example, consuming 3 units needs 3 serials. In the other non-Disabled mode,
                // serials may be given but are not demanded.
                if (item.SerialNumberTrackingMode == TrackingMode.Required && serialNos.Count != line.ConsumedQuantity)
                    return Fail($"Component '{item.ItemName}' requires exactly one serial number per unit consumed.");
 
                foreach (var s in serialNos)
                    if (!usedSerials.Add(s)) return Fail($"Duplicate serial number: {s}.");
 
                if (serialNos.Count > 0)
                {
                    var existingSerials = await _context.InvItemSerials
                        .Where(x => x.BranchId == branchId && x.InvItemId == line.ComponentItemId && serialNos.Contains(x.SerialNo) && !x.IsDeleted)
                        .ToListAsync();
 
                    // A count mismatch means some entered serials have no row for this component
                    // in the branch. The missing ones are listed, compared without regard to case.
                    if (existingSerials.Count != serialNos.Count)
                    {
                        var missing = serialNos.Except(existingSerials.Select(x => x.SerialNo), StringComparer.OrdinalIgnoreCase);
                        return Fail($"Serial number(s) not found for component '{item.ItemName}': {string.Join(", ", missing)}.");
                    }
 
                    // Each serial must currently be InStock and sitting in the source godown; one
                    // held in any other godown or status blocks the post.
                    var notInStock = existingSerials.Where(x => x.Status != SerialStockStatus.InStock || x.InvGodownId != entity.SourceGodownId).ToList();
                    if (notInStock.Count > 0)
                        return Fail($"Serial number(s) not in stock at the source godown for component '{item.ItemName}': {string.Join(", ", notInStock.Select(x => x.SerialNo))}.");
 
                    // These rows are tracked, so the status changes made in the write pass are
                    // saved with the rest.
                    consumedSerialEntities[line] = existingSerials;
                }
            }
        }
 
        // --- Finished-good batch/serial ---
        if (useBatch && finishedItem.BatchTrackingMode == TrackingMode.Required && string.IsNullOrWhiteSpace(entity.FinishedGoodsBatchNo))
            return Fail($"Batch number is required for finished item '{finishedItem.ItemName}'.");
 
        // Stays empty when serial tracking is off for the branch or the item, so no finished
        // serials are created.
        var finishedSerials = new List<string>();
        if (useSerial && finishedItem.SerialNumberTrackingMode != TrackingMode.Disabled)
        {
            finishedSerials = ParseSerials(entity.FinishedGoodsSerialNumbers);
            if (finishedItem.SerialNumberTrackingMode == TrackingMode.Required)
            {
                // Serials are counted in whole units, so a quantity such as 2.5 is rejected before
                // the count check.
                if (entity.ProductionQuantity != Math.Floor(entity.ProductionQuantity))
                    return Fail("Production quantity must be a whole number when the finished item requires serial numbers.");
                // For example, a production quantity of 3 needs exactly 3 distinct finished-good
                // serials.
                if (finishedSerials.Count != entity.ProductionQuantity)
                    return Fail($"Finished item '{finishedItem.ItemName}' requires exactly {entity.ProductionQuantity} serial number(s).");
            }
            foreach (var s in finishedSerials)
            {
                if (!usedSerials.Add(s)) return Fail($"Duplicate serial number: {s}.");
                // A new finished serial may not already exist in the branch for any item, not only
                // for the finished item.
                if (await _context.InvItemSerials.AnyAsync(x => x.BranchId == branchId && x.SerialNo == s && !x.IsDeleted))
                    return Fail($"Serial number already exists in this branch: {s}.");
            }
        }
 
        // --- Material cost: roll up the weighted-average inward rate of each consumed component ---
        decimal materialCost = 0m;
        // The material cost is the sum of each line's consumed quantity times the component's
        // weighted-average inward rate at the source godown. For example, 105 units at 12.5 add
        // 1312.50.
        foreach (var line in entity.Details)
        {
            var rate = await GetAverageInwardRateAsync(branchId, line.ComponentItemId, entity.SourceGodownId);
            materialCost += rate * line.ConsumedQuantity;
        }
        entity.MaterialCost = Math.Round(materialCost, 2);
        entity.TotalCost = Math.Round(entity.MaterialCost + entity.LabourCost + entity.OverheadCost, 2);
        // The unit cost is the total cost spread over the output, rounded to 4 places. For
        // example, a total of 1500 over 50 units gives 30.0000. The zero guard only matters if the
        // quantity were 0, which SaveAsync rejects.
        decimal finishedUnitCost = entity.ProductionQuantity > 0 ? Math.Round(entity.TotalCost / entity.ProductionQuantity, 4) : 0;
 
        // --- One shared stock-ledger document for both sides of the transaction ---
        var document = new InvDocument { BranchId = branchId, DocumentType = "ProductionEntry", DocumentNo = entity.ProductionNo, DocumentDate = entity.ProductionDate, UserCreated = user };
        // The document and every movement below are only added to the context. They are linked
        // through the navigation property and get their ids when SaveAsync saves again.
        // CancelAsync finds this document by the "ProductionEntry" type and the production number.
        _context.InvDocuments.Add(document);
 
        foreach (var line in entity.Details)
        {
            // The rate is looked up again for each line. The movements added above are not saved
            // yet, so it matches the rate used in the cost roll-up.
            var rate = await GetAverageInwardRateAsync(branchId, line.ComponentItemId, entity.SourceGodownId);
            // Each component line becomes one outward movement from the source godown, linked to
            // its saved line id.
            _context.InvStockMovements.Add(new InvStockMovement
            {
                BranchId = branchId,
                TransactionDate = entity.ProductionDate,
                TransactionType = "MFG_CONSUME",
                TransactionNo = entity.ProductionNo,
                Document = document,
                SourceDocumentLineId = line.MfgProductionEntryDetailId,
                IsReversal = false,
                InvItemId = line.ComponentItemId,
                InvGodownId = entity.SourceGodownId,
                InvUnitId = line.InvUnitId,
                OutwardQuantity = line.ConsumedQuantity,
                Rate = rate,
                StockValue = Math.Round(rate * line.ConsumedQuantity, 2),
                UserCreated = user
            });
 
            // Mark the consumed serials as 'Consumed'.
            if (consumedSerialEntities.TryGetValue(line, out var serials))
            {
                foreach (var serial in serials)
                {
                    // Consumed serials stay on record but are made inactive. CancelAsync finds
                    // them again through the ProductionConsume transactions written here.
                    serial.Status = SerialStockStatus.Consumed;
                    serial.IsActive = false;
                    serial.UserModified = user;
                    _context.InvItemSerialTransactions.Add(new InvItemSerialTransaction
                    {
                        BranchId = branchId,
                        InvItemSerialId = serial.InvItemSerialId,
                        InvItemId = serial.InvItemId,
                        TransactionType = SerialTransactionType.ProductionConsume,
                        TransactionDate = entity.ProductionDate.ToDateTime(TimeOnly.MinValue),
                        FromGodownId = entity.SourceGodownId,
                        ReferenceNo = entity.ProductionNo,
                        Remarks = $"Consumed in Production Entry {entity.ProductionNo}",
                        UserCreated = user
                    });
                }
            }
        }
 
        // One inward row receives all the output into the destination godown. Its value is
        // TotalCost rather than rate × quantity, so rounding of the unit cost does not change the
        // ledger value. For example, 100.00 over 3 units books a rate of 33.3333 and a value of
        // 100.00.
        _context.InvStockMovements.Add(new InvStockMovement
        {
            BranchId = branchId,
            TransactionDate = entity.ProductionDate,
            TransactionType = "MFG_RECEIPT",
            TransactionNo = entity.ProductionNo,
            Document = document,
            SourceDocumentLineId = null,
            IsReversal = false,
            InvItemId = entity.FinishedItemId,
            InvGodownId = entity.DestinationGodownId,
            InvUnitId = entity.FinishedItemUnitId,
            InwardQuantity = entity.ProductionQuantity,
            Rate = finishedUnitCost,
            StockValue = entity.TotalCost,
            UserCreated = user
        });
 
        // Receive the finished serials.
        foreach (var s in finishedSerials)
        {
            // Each finished serial starts InStock in the destination godown. Its warranty starts
            // on the production date only when the item tracks warranty by serial.
            var serial = new InvItemSerial
            {
                BranchId = branchId,
                InvItemId = entity.FinishedItemId,
                SerialNo = s,
                InvGodownId = entity.DestinationGodownId,
                Status = SerialStockStatus.InStock,
                IsActive = true,
                WarrantyStartDate = finishedItem.TrackWarrantyBySerial ? entity.ProductionDate.ToDateTime(TimeOnly.MinValue) : null,
                UserCreated = user
            };
            _context.InvItemSerials.Add(serial);
 
            // Linked through the ItemSerial navigation because the new serial has no id until it
            // is saved.
            _context.InvItemSerialTransactions.Add(new InvItemSerialTransaction
            {
                BranchId = branchId,
                ItemSerial = serial,
                InvItemId = entity.FinishedItemId,
                TransactionType = SerialTransactionType.ProductionReceipt,
                TransactionDate = entity.ProductionDate.ToDateTime(TimeOnly.MinValue),
                ToGodownId = entity.DestinationGodownId,
                ReferenceNo = entity.ProductionNo,
                Remarks = $"Received from Production Entry {entity.ProductionNo}",
                UserCreated = user
            });
        }
 
        // The status is set only in memory. SaveAsync's second SaveChangesAsync writes it together
        // with the ledger rows, before the commit.
        entity.Status = MfgProductionStatus.Posted;
        return Ok(entity.MfgProductionEntryId, "Posted.");
    }
 
    // --------------------------------------------------------------------
    // Cancel / Delete
    // --------------------------------------------------------------------
 
    public async Task<MfgSaveResultDto> CancelAsync(long id, long branchId, string user)
    {
        // Only Posted entries can be cancelled. The lines are loaded, but the reversal works from
        // the stored stock movements and serial transactions.
        var entity = await _context.MfgProductionEntries.Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.MfgProductionEntryId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Production entry not found.");
        if (entity.Status != MfgProductionStatus.Posted) return Fail("Only a Posted production entry can be cancelled.");
 
        // Throws instead of returning a failure, because a posted entry without its document
        // breaks the posting rules.
        var document = await _context.InvDocuments.FirstOrDefaultAsync(d => d.BranchId == branchId && d.DocumentType == "ProductionEntry" && d.DocumentNo == entity.ProductionNo)
            ?? throw new InvalidOperationException("The production stock document anchor is missing for reversal.");
 
        // Reverse every posted stock-ledger row at its original cost -- consumed components go back in, the finished good comes out.
        var originals = await _context.InvStockMovements.Where(x => x.DocumentId == document.InvDocumentId && !x.IsReversal).ToListAsync();
        // The IsReversal filter keeps earlier reversal rows from being reversed again.
        if (originals.Count == 0) return Fail("No posted stock movements were found to reverse.");
 
        foreach (var original in originals)
        {
            // Each original row is mirrored: inward and outward swap, the rate is kept and the
            // value is negated. It is dated today, not on the production date. For example,
            // MFG_CONSUME with 105 out becomes MFG_CONSUME_REVERSAL with 105 in.
            _context.InvStockMovements.Add(new InvStockMovement
            {
                BranchId = branchId,
                TransactionDate = DateOnly.FromDateTime(DateTime.Today),
                TransactionType = original.TransactionType + "_REVERSAL",
                TransactionNo = entity.ProductionNo,
                DocumentId = document.InvDocumentId,
                SourceDocumentLineId = original.SourceDocumentLineId,
                OriginalMovementId = original.InvStockMovementId,
                IsReversal = true,
                InvItemId = original.InvItemId,
                InvGodownId = original.InvGodownId,
                InvUnitId = original.InvUnitId,
                InwardQuantity = original.OutwardQuantity,
                OutwardQuantity = original.InwardQuantity,
                Rate = original.Rate,
                StockValue = -original.StockValue,
                UserCreated = user
            });
        }
 
        // Reverse serial transactions: consumed serials go back InStock, the received finished-goods serials go to Scrapped.
        var consumedSerials = await _context.InvItemSerialTransactions.Include(x => x.ItemSerial)
            .Where(x => x.BranchId == branchId && x.TransactionType == SerialTransactionType.ProductionConsume && x.ReferenceNo == entity.ProductionNo).ToListAsync();
 
        // Consumed component serials go back to InStock, active again, in the godown they were
        // consumed from.
        foreach (var tx in consumedSerials)
        {
            var serial = tx.ItemSerial ?? throw new InvalidOperationException("A consumed serial record is missing.");
            serial.Status = SerialStockStatus.InStock;
            serial.IsActive = true;
            serial.UserModified = user;
            _context.InvItemSerialTransactions.Add(new InvItemSerialTransaction
            {
                BranchId = branchId,
                InvItemSerialId = serial.InvItemSerialId,
                InvItemId = serial.InvItemId,
                TransactionType = SerialTransactionType.ProductionReversal,
                TransactionDate = DateTime.Now,
                ToGodownId = tx.FromGodownId,
                ReferenceNo = entity.ProductionNo,
                Remarks = $"Production Entry {entity.ProductionNo} cancelled",
                UserCreated = user
            });
        }
 
        var receivedSerials = await _context.InvItemSerialTransactions.Include(x => x.ItemSerial)
            .Where(x => x.BranchId == branchId && x.TransactionType == SerialTransactionType.ProductionReceipt && x.ReferenceNo == entity.ProductionNo).ToListAsync();
 
        // Every received serial is checked before any is changed, so a failure here leaves no
        // serial half-reversed. Like any failure in this method, it returns before the final save.
        foreach (var tx in receivedSerials)
        {
            var serial = tx.ItemSerial ?? throw new InvalidOperationException("A received serial record is missing.");
            if (serial.Status != SerialStockStatus.InStock)
                return Fail($"Production entry cannot be cancelled because finished-goods serial {serial.SerialNo} has already moved.");
        }
 
        foreach (var tx in receivedSerials)
        {
            var serial = tx.ItemSerial!;
            // Received serials are set to Scrapped rather than deleted, so their transaction
            // history stays attached.
            serial.Status = SerialStockStatus.Scrapped;
            serial.IsActive = false;
            serial.UserModified = user;
            serial.Remarks = $"Reversed - Production Entry {entity.ProductionNo} cancelled";
            _context.InvItemSerialTransactions.Add(new InvItemSerialTransaction
            {
                BranchId = branchId,
                InvItemSerialId = serial.InvItemSerialId,
                InvItemId = serial.InvItemId,
                TransactionType = SerialTransactionType.ProductionReversal,
                TransactionDate = DateTime.Now,
                FromGodownId = tx.ToGodownId,
                ReferenceNo = entity.ProductionNo,
                Remarks = $"Production Entry {entity.ProductionNo} cancelled",
                UserCreated = user
            });
        }
 
        // One SaveChangesAsync writes the reversal rows, the serial changes and the new status
        // together.
        entity.Status = MfgProductionStatus.Cancelled;
        entity.CancelledBy = user;
        entity.CancelledOn = DateTime.Now;
        entity.UserModified = user;
 
        await _context.SaveChangesAsync();
        return Ok(entity.MfgProductionEntryId, $"Production entry {entity.ProductionNo} cancelled.");
    }
 
    /// <summary>
    /// Only Drafts can be deleted, and only softly: the row is flagged and its lines are left
    /// alone. DeletedBy is always "SYSTEM", since no user is passed in.
    /// </summary>
    public async Task<MfgSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.MfgProductionEntries.FirstOrDefaultAsync(x => x.MfgProductionEntryId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Production entry not found.");
 
        if (entity.Status != MfgProductionStatus.Draft) return Fail("Only a Draft production entry can be deleted. Cancel a Posted entry instead.");
 
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Production entry deleted.");
    }
 
    // --------------------------------------------------------------------
    // Helpers
    // --------------------------------------------------------------------
 
    private async Task<decimal> GetAvailableStockAsync(long branchId, long itemId, long godownId)
    {
        // The nullable sums make an empty set give 0 instead of failing. Reversal rows are
        // included, so a cancelled entry's stock counts again.
        decimal opening = await _context.InvItemOpeningStocks.AsNoTracking().Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId && !x.IsDeleted)
            .SumAsync(x => (decimal?)x.BaseQuantity) ?? 0;
 
        decimal stock = await _context.InvStockMovements.AsNoTracking().Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId)
            .SumAsync(x => (decimal?)(x.InwardQuantity - x.OutwardQuantity)) ?? 0;
 
        // For example, an opening quantity of 100, 50 units in and 30 units out give 120
        // available.
        return opening + stock;
    }
 
    private async Task<decimal> GetAverageInwardRateAsync(long branchId, long itemId, long godownId)
    {
        // Grouping on a constant gets both sums in one query. Only non-reversal inward rows count.
        // For example, 10 at 5 and 30 at 7 give (50 + 210) / 40 = 6.5.
        var inbound = await _context.InvStockMovements.AsNoTracking().Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId && x.InwardQuantity > 0 && !x.IsReversal)
            .GroupBy(x => 1).Select(g => new { Qty = g.Sum(x => x.InwardQuantity), Value = g.Sum(x => x.InwardQuantity * x.Rate) }).FirstOrDefaultAsync();
 
        if (inbound != null && inbound.Qty > 0) return Math.Round(inbound.Value / inbound.Qty, 4);
 
        // With no inward movements, the rate falls back to the weighted average of positive
        // opening stock. With neither, it is 0, so that component adds no material cost.
        var opening = await _context.InvItemOpeningStocks.AsNoTracking().Where(x => x.BranchId == branchId && x.InvItemId == itemId && x.InvGodownId == godownId && !x.IsDeleted && x.BaseQuantity > 0)
            .GroupBy(x => 1).Select(g => new { Qty = g.Sum(x => x.BaseQuantity), Value = g.Sum(x => x.BaseQuantity * x.Rate) }).FirstOrDefaultAsync();
 
        return opening != null && opening.Qty > 0 ? Math.Round(opening.Value / opening.Qty, 4) : 0;
    }
 
    /// <summary>
    /// Splits on commas and line breaks, trims each part, drops empty ones, and removes duplicates
    /// without regard to case, keeping the first spelling. For example, "A1, a1\nB2" gives A1 and
    /// B2.
    /// </summary>
    private static List<string> ParseSerials(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw)) return new List<string>();
        return raw.Split(new[] { '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(x => x.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }
 
    /// <summary>
    /// Reads without tracking, only live entries of the branch, and includes the navigations
    /// MapHeader reads names from.
    /// </summary>
    private IQueryable<MfgProductionEntry> BaseQuery(long branchId) => _context.MfgProductionEntries.AsNoTracking()
        .Where(x => x.BranchId == branchId && !x.IsDeleted)
        .Include(x => x.FinishedItem).Include(x => x.Bom).Include(x => x.FinishedItemUnit).Include(x => x.SourceGodown).Include(x => x.DestinationGodown);
 
    /// <summary>
    /// Navigation names are null-safe, so a missing related row yields a null name instead of an
    /// exception.
    /// </summary>
    private static MfgProductionEntryDto MapHeader(MfgProductionEntry x) => new()
    {
        MfgProductionEntryId = x.MfgProductionEntryId,
        ProductionNo = x.ProductionNo,
        ProductionDate = x.ProductionDate,
        MfgProductionPlanId = x.MfgProductionPlanId,
        FinishedItemId = x.FinishedItemId,
        FinishedItemName = x.FinishedItem?.ItemName,
        MfgBomId = x.MfgBomId,
        BomCode = x.Bom?.BomCode,
        ProductionQuantity = x.ProductionQuantity,
        FinishedItemUnitId = x.FinishedItemUnitId,
        FinishedItemUnitName = x.FinishedItemUnit?.Symbol,
        SourceGodownId = x.SourceGodownId,
        SourceGodownName = x.SourceGodown?.GodownName,
        DestinationGodownId = x.DestinationGodownId,
        DestinationGodownName = x.DestinationGodown?.GodownName,
        Status = x.Status,
        MaterialCost = x.MaterialCost,
        LabourCost = x.LabourCost,
        OverheadCost = x.OverheadCost,
        TotalCost = x.TotalCost,
        FinishedGoodsBatchNo = x.FinishedGoodsBatchNo,
        FinishedGoodsSerialNumbers = x.FinishedGoodsSerialNumbers,
        Remarks = x.Remarks
    };
 
    /// <summary>
    /// Fail results carry no id. Ok carries the entry's id, except after a delete.
    /// </summary>
    private static MfgSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static MfgSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
