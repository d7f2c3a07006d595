/*
 * Manages production batches for cylinder refilling in each branch. A batch is created in progress
 * with a target quantity, and cylinders are then scanned onto it one at a time while counters on
 * the batch header are kept up to date. Closing turns the eligible cylinders into one Stock-In
 * voucher, saved and posted through the transaction service. Every query is scoped by branch and
 * ignores soft-deleted rows, and batch items are not deleted here but flagged Removed. Header
 * edits, adds and removals go through LoadEditableAsync, so they only work while the batch is not
 * Closed, and CloseAsync is the only method here that sets Closed.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Extensions;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS
{
    /// <summary>
    /// Production work-center batches for cylinder refilling. Operators scan ECR In cylinders into an
    /// open batch; <see cref="CloseAsync"/> posts every still-ECR-In cylinder to one Stock-In voucher
    /// (<see cref="CtmMoveType.StockIn"/>).
    /// </summary>
    public class CtmProductionBatchService : ICtmProductionBatchService
    {
        /// <summary>
        /// The shared unit of work. Entities loaded with tracking through it, including those
        /// returned by the helpers below, are persisted by each method's SaveChangesAsync.
        /// </summary>
        private readonly ErpDbContext _context;
        /// <summary>
        /// Saves and posts the Stock-In voucher when a batch closes; see CloseAsync.
        /// </summary>
        private readonly ICtmTransactionService _transactions;
        private readonly INumberSeriesService _numberSeriesService;

        public CtmProductionBatchService(ErpDbContext context, ICtmTransactionService transactions,
            INumberSeriesService numberSeriesService)
        {
            _context = context;
            _transactions = transactions;
            _numberSeriesService = numberSeriesService;
        }

        public async Task<(List<CtmProductionBatchRowDto> Rows, int TotalCount)> SearchAsync(long branchId,
            CtmProductionBatchStatus? status, string? q, int pageNo, int pageSize)
        {
            // The base filter is branch plus not soft-deleted. The optional status and text
            // filters are layered on the same query, so the count and the page share one
            // predicate.
            var rows = _context.CtmProductionBatches.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (status.HasValue) rows = rows.Where(x => x.Status == status.Value);
            // The text search matches the reference, the operator name or the Stock-In reference.
            // The null checks keep rows without an operator or Stock-In reference from matching on
            // those two fields.
            if (!string.IsNullOrWhiteSpace(q))
                rows = rows.Where(x => x.RefNo.Contains(q)
                    || (x.OperatorName != null && x.OperatorName.Contains(q))
                    || (x.StockInRefNo != null && x.StockInRefNo.Contains(q)));
            // The total is counted before paging, so TotalCount is the number of all matching
            // batches, not the size of the page.
            var filtered = await rows.CountAsync();
            // The newest batch date comes first, with the id as a tie-breaker so paging is stable
            // for batches on the same date. Page numbers are 1-based: pageNo 3 with pageSize 20
            // skips 40 rows and returns rows 41 to 60.
            var data = await rows.OrderByDescending(x => x.BatchDate).ThenByDescending(x => x.CtmProductionBatchId)
                .Skip((pageNo - 1) * pageSize).Take(pageSize)
                .Select(x => new CtmProductionBatchRowDto
                {
                    Id = x.CtmProductionBatchId, RefNo = x.RefNo, BatchDate = x.BatchDate,
                    StartedOn = x.StartedOn, ClosedOn = x.ClosedOn, OperatorName = x.OperatorName,
                    TargetQty = x.TargetQty, CompletedQty = x.CompletedQty, Status = x.Status,
                    StockInRefNo = x.StockInRefNo, Remarks = x.Remarks
                }).ToListAsync();
            return (data, filtered);
        }

        /// <summary>
        /// Counts every non-deleted batch of the branch whatever its status, without the filters
        /// SearchAsync applies.
        /// </summary>
        public Task<int> CountAsync(long branchId) =>
            _context.CtmProductionBatches.AsNoTracking()
                .CountAsync(x => x.BranchId == branchId && !x.IsDeleted);

        public async Task<CtmProductionBatchDto?> GetAsync(long id, long branchId)
        {
            // The header is read only if it belongs to the given branch, so an id from another
            // branch returns null just as a missing one does.
            var dto = await _context.CtmProductionBatches.AsNoTracking()
                .Where(x => x.CtmProductionBatchId == id && x.BranchId == branchId && !x.IsDeleted)
                .Select(x => new CtmProductionBatchDto
                {
                    Id = x.CtmProductionBatchId, RefNo = x.RefNo, BatchDate = x.BatchDate,
                    StartedOn = x.StartedOn, ClosedOn = x.ClosedOn, ClosedBy = x.ClosedBy,
                    OperatorName = x.OperatorName, OperatorUserId = x.OperatorUserId,
                    TargetQty = x.TargetQty, CompletedQty = x.CompletedQty, Status = x.Status,
                    StockInRefNo = x.StockInRefNo, Remarks = x.Remarks
                }).FirstOrDefaultAsync();
            if (dto == null) return null;
            // Items come from a second query that returns only active rows, ordered by line
            // number. Removed rows keep their line numbers, so the listed numbers can have gaps.
            dto.Items = await _context.CtmProductionBatchItems.AsNoTracking()
                .Where(x => x.CtmProductionBatchId == id && !x.Removed && !x.IsDeleted)
                .OrderBy(x => x.LineNo)
                .Select(x => new CtmProductionBatchItemDto
                {
                    Id = x.CtmProductionBatchItemId, LineNo = x.LineNo, CylinderId = x.CylinderId,
                    CylinderName = x.CylinderName,
                    TrackId = x.Cylinder != null ? x.Cylinder.TrackId : null,
                    CurrentStatusName = x.Cylinder != null ? x.Cylinder.MovementStatus.ToString() : "",
                    AddedOn = x.AddedOn, AddedBy = x.AddedBy
                }).ToListAsync();
            return dto;
        }

        public async Task<CtmSaveResultDto> CreateAsync(CtmProductionCreateDto dto, long branchId, string user)
        {
            // The operator is the caller's own login in this branch; a login without an active,
            // undeleted user record here cannot start a batch.
            var operatorUser = await FindOperatorByLoginAsync(user, branchId);
            if (operatorUser == null) return Fail("Logged-in user account was not found in this branch; cannot record the production operator.");
            // The batch date is compared by calendar day against the server's local clock, so only
            // today and yesterday pass. A date two days back, or any future date, is rejected.
            var today = DateTime.Now.Date;
            var productionDate = dto.BatchDate.Date;
            if (productionDate > today || productionDate < today.AddDays(-1))
                return Fail("Production date can only be today or the previous day.");
            // The target must be at least 1 when the batch is created; AddCylinderAsync uses a
            // positive target to cap how many cylinders can be added.
            if (dto.TargetQty < 1) return Fail("Target Quantity is required.");

            // The financial-year code goes into the number series key, so each financial year
            // draws its reference numbers from its own series.
            var fy = await GetCurrentFyAsync(branchId);
            // CompletedQty starts at zero and from here on is kept by AddCylinderAsync and
            // RemoveItemAsync, then reset by CloseAsync.
            var entity = new CtmProductionBatch
            {
                BranchId = branchId,
                RefNo = await GenerateRefNoAsync(branchId, fy),
                BatchDate = productionDate,
                StartedOn = DateTime.Now,
                OperatorUserId = operatorUser.UserId,
                OperatorName = operatorUser.FullName,
                TargetQty = dto.TargetQty,
                CompletedQty = 0,
                Status = CtmProductionBatchStatus.InProgress,
                Remarks = dto.Remarks?.Trim(), UserCreated = user
            };
            _context.CtmProductionBatches.Add(entity);
            await _context.SaveChangesAsync();
            // The generated id is available after SaveChangesAsync and is returned so the caller
            // can open the new batch.
            return Ok($"Batch {entity.RefNo} created.", entity.CtmProductionBatchId);
        }

        public async Task<CtmSaveResultDto> UpdateHeaderAsync(long id, CtmProductionHeaderUpdateDto dto,
            long branchId, string user)
        {
            // LoadEditableAsync also returns null for closed batches, so a closed batch gets the
            // same failure as a missing one.
            var entity = await LoadEditableAsync(id, branchId);
            if (entity == null) return Fail("Batch not found or already closed.");
            // The target may be lowered but not below the number of cylinders already scanned:
            // with 8 cylinders in the batch, a target of 8 is accepted and 7 is rejected.
            if (dto.TargetQty < entity.CompletedQty)
                return Fail($"Target quantity cannot be less than the cylinders already in the batch ({entity.CompletedQty}).");
            entity.TargetQty = dto.TargetQty;
            entity.Remarks = dto.Remarks?.Trim();
            entity.UserModified = user;
            await _context.SaveChangesAsync();
            return Ok($"Batch {entity.RefNo} updated.", entity.CtmProductionBatchId);
        }

        public async Task<CtmProductionCountersDto> AddCylinderAsync(long batchId, string key, long branchId, string user)
        {
            // The key is trimmed so padding from a scanner does not affect the lookups. The
            // empty-key check runs after the batch check, so a closed batch is reported before an
            // empty key.
            key = key.Trim();
            var result = new CtmProductionCountersDto();
            var batch = await LoadEditableAsync(batchId, branchId);
            if (batch == null) return Reject(result, "Batch not found or already closed.");
            if (key.Length == 0) return Reject(result, "Enter a cylinder name / QR code / track id.");
            // Lookup goes by id, then name, QR code, original number and tracking id, and returns
            // only active cylinders of this branch.
            var cyl = await ResolveCylinderAsync(key, branchId);
            if (cyl == null) return Reject(result, $"Cylinder '{key}' was not found.");
            // Only cylinders currently in EmptyReceipt status (labelled ECR In) qualify. The
            // cylinder is passed to Reject so the caller can show its name and current status.
            if (cyl.MovementStatus != CtmCylinderMovementStatus.EmptyReceipt)
                return Reject(result,
                    $"Cylinder '{cyl.CylinderName}' cannot be added to this Production Batch because its " +
                    $"current status is '{MovementLabel(cyl.MovementStatus)}'. Only ECR In cylinders can be added to Production.",
                    cyl);

            // The duplicate check within this batch counts only active rows, so a cylinder removed
            // earlier can be scanned in again as a new line.
            var alreadyHere = await _context.CtmProductionBatchItems.AnyAsync(x =>
                x.CtmProductionBatchId == batchId && x.CylinderId == cyl.CtmCylinderId && !x.Removed && !x.IsDeleted);
            if (alreadyHere) return Reject(result, $"Cylinder '{cyl.CylinderName}' is already added to this Production Batch.", cyl);

            // The same-batch case was already rejected just above, so any match here is a
            // different non-closed batch in the branch. A cylinder can therefore sit in only one
            // open batch at a time.
            var otherOpenBatch = await _context.CtmProductionBatchItems.AsNoTracking()
                .Where(x => x.CylinderId == cyl.CtmCylinderId && !x.Removed && !x.IsDeleted
                    && x.Batch!.BranchId == branchId && x.Batch.Status != CtmProductionBatchStatus.Closed)
                .Select(x => new { x.CtmProductionBatchId, BatchRef = x.Batch!.RefNo })
                .FirstOrDefaultAsync();
            if (otherOpenBatch != null)
                return Reject(result, $"Cylinder '{cyl.CylinderName}' is already associated with another active Production Batch ({otherOpenBatch.BatchRef}).", cyl);

            var maxLine = await _context.CtmProductionBatchItems
                .Where(x => x.CtmProductionBatchId == batchId)
                .MaxAsync(x => (int?)x.LineNo) ?? 0;
            // The cap applies only to a positive target. With target 10 and 10 cylinders already
            // added, the eleventh is refused; a target of 0 leaves the batch uncapped.
            if (batch.TargetQty > 0 && batch.CompletedQty >= batch.TargetQty)
                return Reject(result, $"Batch target of {batch.TargetQty} already reached; remove a cylinder or raise the target to add more.", cyl);

            // Item, unit and capacity are copied from the cylinder at scan time. CloseAsync builds
            // the voucher from the cylinder's values at closing, not from these copies.
            var item = new CtmProductionBatchItem
            {
                CtmProductionBatchId = batch.CtmProductionBatchId, BranchId = branchId, LineNo = maxLine + 1,
                CylinderId = cyl.CtmCylinderId, CylinderName = cyl.CylinderName,
                ItemId = cyl.CurrentItemId, UnitId = cyl.UnitId, Capacity = cyl.Capacity,
                AddedOn = DateTime.Now, AddedBy = user
            };
            _context.CtmProductionBatchItems.Add(item);
            // The header counter is changed together with the new row, and both are written by one
            // SaveChangesAsync.
            batch.CompletedQty += 1;
            batch.UserModified = user;
            await _context.SaveChangesAsync();
            // The new item id exists only after the save, which is why the counters result is
            // built after it.
            return Counters(result, batch, item.CtmProductionBatchItemId, cyl);
        }

        public async Task<CtmProductionCountersDto?> RemoveItemAsync(long batchId, long itemId, long branchId, string user)
        {
            var result = new CtmProductionCountersDto();
            // Removal is only allowed while the batch is open; after closing, the rows are linked
            // to the Stock-In voucher.
            var batch = await LoadEditableAsync(batchId, branchId);
            if (batch == null) return Reject(result, "Batch not found or already closed.");
            // The row must belong to this batch and still be active, so removing the same row
            // twice fails on the second call.
            var item = await _context.CtmProductionBatchItems.FirstOrDefaultAsync(x =>
                x.CtmProductionBatchItemId == itemId && x.CtmProductionBatchId == batchId && !x.Removed && !x.IsDeleted);
            if (item == null) return Reject(result, "Cylinder row not found in this batch.");
            // This is a soft removal: the row stays with who removed it and when, and its line
            // number stays reserved.
            item.Removed = true;
            item.RemovedOn = DateTime.Now;
            item.RemovedBy = user;
            // The decrement is clamped at zero so the counter cannot go negative.
            batch.CompletedQty = Math.Max(0, batch.CompletedQty - 1);
            batch.UserModified = user;
            await _context.SaveChangesAsync();
            // No item or cylinder is passed, so the result carries only the updated counters.
            return Counters(result, batch, null, null);
        }

        /// <summary>
        /// Posts one Stock-In (<see cref="CtmMoveType.StockIn"/>) voucher for every still-<see cref="CtmCylinderMovementStatus.EmptyReceipt"/>
        /// cylinder in the batch, then marks the batch <see cref="CtmProductionBatchStatus.Closed"/>. The
        /// voucher is saved as a draft, posted through <see cref="ICtmTransactionService.PostAsync"/>,
        /// and each batch row is linked back to the posted detail line of its cylinder. If posting fails
        /// after the draft was saved, the batch stays open.
        /// </summary>
        public async Task<CtmSaveResultDto> CloseAsync(long batchId, long branchId, string user)
        {
            // The batch is loaded with tracking and with its items, so the item links and header
            // changes below are saved together by the final SaveChangesAsync. It is not loaded
            // through LoadEditableAsync, so a closed batch gets its own message.
            var batch = await _context.CtmProductionBatches
                .Include(x => x.Items)
                .FirstOrDefaultAsync(x => x.CtmProductionBatchId == batchId && x.BranchId == branchId && !x.IsDeleted);
            if (batch == null) return Fail("Batch not found.");
            if (batch.Status == CtmProductionBatchStatus.Closed) return Fail("Batch is already closed.");

            // Removed or deleted rows are ignored, so a batch whose rows were all removed cannot
            // be closed.
            var activeItems = batch.Items.Where(x => !x.Removed && !x.IsDeleted).ToList();
            if (activeItems.Count == 0) return Fail("Batch has no active cylinders; nothing to post.");

            var cylinderIds = activeItems.Select(x => x.CylinderId).Distinct().ToList();
            // Cylinders are read again at closing because their status may have changed since they
            // were scanned. Inactive or deleted cylinders are left out of the dictionary and end
            // up skipped.
            var cylinders = await _context.CtmCylinders
                .Where(x => cylinderIds.Contains(x.CtmCylinderId) && !x.IsDeleted && x.IsActive)
                .ToDictionaryAsync(x => x.CtmCylinderId, x => x);

            var eligible = new List<(CtmProductionBatchItem item, CtmCylinder cylinder)>();
            var skipped = new List<string>();
            // Each active row is sorted into eligible or skipped with a reason. Skipped rows stay
            // in the batch unposted and are listed in the final message.
            foreach (var item in activeItems)
            {
                if (!cylinders.TryGetValue(item.CylinderId, out var cyl)) { skipped.Add($"{item.CylinderName} (inactive/removed)"); continue; }
                if (cyl.MovementStatus != CtmCylinderMovementStatus.EmptyReceipt)
                {
                    skipped.Add($"{item.CylinderName} (now at {MovementLabel(cyl.MovementStatus)})");
                    continue;
                }
                // A cylinder with CurrentItemId 0 has no item or gas assigned, so it cannot form a
                // voucher line.
                if (cyl.CurrentItemId == 0) { skipped.Add($"{item.CylinderName} (no item/gas assigned)"); continue; }
                eligible.Add((item, cyl));
            }
            // When nothing qualifies, the batch stays open and the reasons are returned, so the
            // operator can fix the cylinders or remove rows and retry.
            if (eligible.Count == 0) return Fail("None of the batch cylinders are eligible for stock-in: " + string.Join("; ", skipped));

            // A voucher has one party, so all eligible cylinders must share a single owner ledger.
            // Mixed owners make the close fail instead of splitting the voucher.
            var ownerLedgerIds = eligible.Select(p => p.cylinder.OwnerLedgerId).Distinct().ToList();
            if (ownerLedgerIds.Count != 1)
                return Fail(ownerLedgerIds.Count == 0
                    ? "Batch cylinders have no owner party; fix the cylinder masters before closing."
                    : $"Batch contains cylinders with {ownerLedgerIds.Count} different owner parties; a single Stock-In voucher cannot be posted. Split the batch by owner.");
            var voucherPartyId = ownerLedgerIds[0];
            // The owner must be an active ledger of this branch in one of the customer groups
            // returned by PartyGroupHelper.
            if (!await IsValidVoucherLedgerAsync(voucherPartyId, branchId))
                return Fail("Cylinder owner party is not a Sundry Debtors/Creditors ledger; fix the cylinder master before closing.");

            // Voucher lines are numbered from 1 in the order of the eligible list, with one
            // cylinder per line at quantity 1. Every line carries the batch reference as its batch
            // number, and the voucher date is the batch date, not the closing date.
            var entry = new CtmTransactionEntryDto
            {
                RefDate = batch.BatchDate, MoveType = CtmMoveType.StockIn, LedgerId = voucherPartyId,
                Remarks = $"Production batch {batch.RefNo}",
                Details = eligible.Select((pair, i) => new CtmTransactionDetailDto
                {
                    LineNo = i + 1, CylinderId = pair.cylinder.CtmCylinderId, CylinderName = pair.cylinder.CylinderName,
                    ItemId = pair.cylinder.CurrentItemId, CylinderQty = 1, BillingQty = 1,
                    Capacity = pair.cylinder.Capacity, UnitId = pair.cylinder.UnitId, BatchNo = batch.RefNo
                }).ToList()
            };
            // Save and post are separate calls. A failed save leaves nothing behind, while a
            // failed post leaves a draft voucher and the batch still open, as the message tells
            // the operator.
            var saveResult = await _transactions.SaveAsync(entry, branchId, user);
            if (!saveResult.Success) return Fail($"Stock-in draft failed: {saveResult.Message}");
            var postResult = await _transactions.PostAsync(saveResult.CtmTransactionId!.Value, branchId, user);
            if (!postResult.Success) return Fail($"Stock-in draft {saveResult.RefNo} was created but posting failed: {postResult.Message}. Cancel it from the Stock-In screen and retry.");

            // The posted detail lines are read back to get their ids, because the entry sent to
            // the transaction service does not carry them.
            var stockInDetails = await _context.CtmTransactionDetails.AsNoTracking()
                .Where(x => x.CtmTransactionId == postResult.CtmTransactionId!.Value && x.CylinderId != null)
                .Select(x => new { x.CtmTransactionDetailId, x.CylinderId })
                .ToListAsync();
            // Grouping by cylinder and taking First keeps the map valid if a cylinder appears on
            // more than one line. Rows without a matching line get no link.
            var detailIdByCylinder = stockInDetails.GroupBy(x => x.CylinderId!.Value)
                .ToDictionary(g => g.Key, g => g.First().CtmTransactionDetailId);
            foreach (var pair in eligible)
                if (detailIdByCylinder.TryGetValue(pair.item.CylinderId, out var detailId))
                    pair.item.CtmTransactionDetailId = detailId;

            // CompletedQty is reset to the posted count, so skipped rows are not counted: 6 active
            // rows with 1 scrapped cylinder close with CompletedQty 5.
            batch.Status = CtmProductionBatchStatus.Closed;
            batch.ClosedOn = DateTime.Now;
            batch.ClosedBy = user;
            batch.CompletedQty = eligible.Count;
            batch.StockInRefNo = postResult.RefNo;
            batch.CtmTransactionId = postResult.CtmTransactionId;
            batch.UserModified = user;
            // This save commits the header and the item links after the transaction service has
            // already posted the voucher.
            await _context.SaveChangesAsync();

            var msg = $"Batch {batch.RefNo} closed. Stock-In {postResult.RefNo} posted for {eligible.Count} cylinder(s).";
            // Skipped cylinders are appended with their reasons so the operator sees which rows
            // were left out of the voucher.
            if (skipped.Count > 0) msg += " Skipped: " + string.Join("; ", skipped) + ".";
            return Ok(msg, batch.CtmProductionBatchId);
        }

        /// <summary>Operator = the logged-in user account, resolved against the administration user
        /// master of the branch.</summary>
        private async Task<AdmUser?> FindOperatorByLoginAsync(string loginName, long branchId) =>
            await _context.AdmUsers.AsNoTracking().FirstOrDefaultAsync(x =>
                x.LoginName == loginName && x.BranchId == branchId && x.IsActive && !x.IsDeleted);

        private async Task<bool> IsValidVoucherLedgerAsync(long ledgerId, long branchId)
        {
            // A ledger id of zero or less is rejected without a query.
            if (ledgerId <= 0) return false;
            // Customer group ids come from PartyGroupHelper; the ledger must also be active,
            // undeleted and in this branch.
            var groupIds = await PartyGroupHelper.GetCustomerGroupIdsAsync(_context, branchId);
            return await _context.AccLedgers.AnyAsync(x => x.AccLedgerId == ledgerId && x.BranchId == branchId
                && x.IsActive && !x.IsDeleted && groupIds.Contains(x.AccGroupId));
        }

        /// <summary>
        /// Loads the batch with tracking so callers can change it and persist it with
        /// SaveChangesAsync; closed batches count as not found.
        /// </summary>
        private async Task<CtmProductionBatch?> LoadEditableAsync(long id, long branchId) =>
            await _context.CtmProductionBatches.FirstOrDefaultAsync(x => x.CtmProductionBatchId == id
                && x.BranchId == branchId && !x.IsDeleted && x.Status != CtmProductionBatchStatus.Closed);

        /// <summary>
        /// Scan/QR lookup: tries the numeric cylinder id first, then falls back to the case-insensitive
        /// Cylinder Name / QR Code / Original No / Tracking ID, in that order.
        /// </summary>
        private async Task<CtmCylinder?> ResolveCylinderAsync(string key, long branchId)
        {
            // A numeric key that matches no cylinder id falls through to the text lookups, so a
            // cylinder whose name is all digits can still be found.
            if (long.TryParse(key, out var id) && id > 0)
            {
                var byId = await _context.CtmCylinders.AsNoTracking().FirstOrDefaultAsync(x =>
                    x.CtmCylinderId == id && x.BranchId == branchId && !x.IsDeleted && x.IsActive);
                if (byId != null) return byId;
            }
            // Each field is tried in its own query and the first hit wins, so a key that matches
            // one cylinder's name and another's QR code returns the name match.
            var upper = key.ToUpper();
            return await _context.CtmCylinders.AsNoTracking().FirstOrDefaultAsync(x =>
                x.CylinderName.ToUpper() == upper && x.BranchId == branchId && !x.IsDeleted && x.IsActive)
                ?? await _context.CtmCylinders.AsNoTracking().FirstOrDefaultAsync(x =>
                    x.QrCode != null && x.QrCode.ToUpper() == upper && x.BranchId == branchId && !x.IsDeleted && x.IsActive)
                ?? await _context.CtmCylinders.AsNoTracking().FirstOrDefaultAsync(x =>
                    x.OriginalNo != null && x.OriginalNo.ToUpper() == upper && x.BranchId == branchId && !x.IsDeleted && x.IsActive)
                ?? await _context.CtmCylinders.AsNoTracking().FirstOrDefaultAsync(x =>
                    x.TrackId != null && x.TrackId.ToUpper() == upper && x.BranchId == branchId && !x.IsDeleted && x.IsActive);
        }

        private async Task<string> GetCurrentFyAsync(long branchId)
        {
            // If the branch is not found, the default company id is used in the next query.
            var companyId = await _context.AdmBranches.AsNoTracking().Where(x => x.BranchId == branchId)
                .Select(x => x.CompanyId).FirstOrDefaultAsync();
            // The earliest current, unclosed year of the company is used; when there is none, the
            // code is derived from today's date instead.
            var fy = await _context.AdmFinancialYears.AsNoTracking()
                .Where(x => x.CompanyId == companyId && x.IsCurrent && !x.IsClosed)
                .OrderBy(x => x.FromDate).FirstOrDefaultAsync();
            return fy == null ? FinancialYearHelper.CodeForDate(DateTime.Now) : FinancialYearHelper.Code(fy.FromDate);
        }

        /// <summary>Batch ref uses a number series keyed by the financial year.</summary>
        private async Task<string> GenerateRefNoAsync(long branchId, string fy)
        {
            // Both the series key and its caption include the financial-year code, so each year
            // gets its own series. The drawn number is placed after the PROD prefix and the year
            // code.
            var number = await _numberSeriesService.GenerateOrCreateAsync(branchId, "CTM", $"PRDB-{fy}", $"PRDB {fy}", 5);
            return $"PROD-{fy}-{number}";
        }

        /// <summary>
        /// Each label pairs a readable name with a short code for messages shown to operators;
        /// statuses not listed fall back to the enum name.
        /// </summary>
        private static string MovementLabel(CtmCylinderMovementStatus movement) => movement switch
        {
            CtmCylinderMovementStatus.StockIn => "Stock In (STKIN)",
            CtmCylinderMovementStatus.Sales => "Sales (SALES)",
            CtmCylinderMovementStatus.EmptyReceipt => "ECR In (ECRIN)",
            CtmCylinderMovementStatus.SalesReturn => "Sales Return (SLRTN)",
            CtmCylinderMovementStatus.DamageReturn => "Damage Return (DMGTN)",
            CtmCylinderMovementStatus.EmptyOutForRefilling => "Sent for refilling (EMOUT)",
            CtmCylinderMovementStatus.Scrap => "Scrapped (SCRAP)",
            _ => movement.ToString(),
        };

        private static CtmSaveResultDto Ok(string message, long id) =>
            new() { Success = true, Message = message, Id = id };

        /// <summary>
        /// A failure carries no id; only Ok sets one.
        /// </summary>
        private static CtmSaveResultDto Fail(string message) => new() { Success = false, Message = message };

        /// <summary>A production-batch rejection, shaped as <see cref="CtmProductionCountersDto"/> so the
        /// caller can read Message / CylinderName / CurrentStatusName uniformly whether or not the action
        /// succeeded.</summary>
        private static CtmProductionCountersDto Reject(CtmProductionCountersDto r, string message, CtmCylinder? cyl = null)
        {
            r.Success = false;
            r.Message = message;
            // Name and status are filled only when a cylinder was resolved, so early rejections
            // leave them unset.
            if (cyl != null) { r.CylinderName = cyl.CylinderName; r.CurrentStatusName = MovementLabel(cyl.MovementStatus); }
            return r;
        }

        private static CtmProductionCountersDto Counters(CtmProductionCountersDto r, CtmProductionBatch b,
            long? itemId, CtmCylinder? cyl)
        {
            r.Success = true;
            r.Message = "OK";
            r.Id = b.CtmProductionBatchId;
            r.TargetQty = b.TargetQty;
            r.CompletedQty = b.CompletedQty;
            // Remaining is clamped at zero: target 10 with 7 completed gives 3, and completed at
            // or above the target gives 0.
            r.RemainingQty = Math.Max(0, b.TargetQty - b.CompletedQty);
            r.Status = b.Status;
            // ItemId is the new batch row id after an add and null after a removal.
            r.ItemId = itemId;
            if (cyl != null) { r.CylinderName = cyl.CylinderName; r.CurrentStatusName = MovementLabel(cyl.MovementStatus); }
            return r;
        }
    }
}
