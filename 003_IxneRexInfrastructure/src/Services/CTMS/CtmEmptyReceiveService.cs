/*
 * Handles drivers collecting empty cylinders from customer parties. It lists what a party holds,
 * turns a scanned set into one empty-return transaction plus Not-In-List exception rows, and keeps
 * per-driver drafts of unfinished scans as JSON. SubmitAsync is the main path. It validates the
 * party and lines, matches each key against GetPartyHoldingAsync through ResolveKey, saves and
 * posts the transaction through the injected transaction service, records leftover numbers as
 * pending exceptions, closes the linked draft, and then writes its own changes with one
 * SaveChangesAsync. Office users page through exceptions and settle them with
 * SetExceptionStatusAsync. GetDriverSummaryAsync merges a day's posted returns, pending exceptions
 * and open drafts into one list per party.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS
{
    /// <summary>
    /// Keeps no per-call state. Each method reads and writes through the one context passed in, and
    /// tracked changes made in a call are written by that call's own SaveChangesAsync.
    /// </summary>
    public class CtmEmptyReceiveService : IxneRex.Core.Interfaces.CTMS.ICtmEmptyReceiveService
    {
        private readonly IxneRex.Data.Context.ErpDbContext _context;

        /// <summary>
        /// Creates and posts the empty-return transaction for SubmitAsync. A successful SaveAsync
        /// is expected to carry RefNo and CtmTransactionId, which are then used for posting.
        /// </summary>
        private readonly IxneRex.Core.Interfaces.CTMS.ICtmTransactionService _transactions;

        /// <summary>
        /// Load statuses FindActiveLoadAsync treats as current. A driver with no load in one of
        /// these statuses gets no truck number, vehicle or load reference on the transaction or the
        /// exceptions.
        /// </summary>
        private static readonly IxneRex.Core.Enums.CTMS.CtmVehicleLoadStatus[] ActiveLoadStatuses = new IxneRex.Core.Enums.CTMS.CtmVehicleLoadStatus[]{CtmVehicleLoadStatus.Loaded, CtmVehicleLoadStatus.InTransit};

        /// <summary>
        /// Shared by SaveDraftAsync to write LinesJson and by GetDraftAsync to read it back, so
        /// both sides use the same property naming. Indentation is off to keep the stored text
        /// compact.
        /// </summary>
        private static readonly System.Text.Json.JsonSerializerOptions DraftJsonOptions = new System.Text.Json.JsonSerializerOptions{WriteIndented = false};

        public CtmEmptyReceiveService(ErpDbContext context, IxneRex.Core.Interfaces.CTMS.ICtmTransactionService transactions)
        {
            _context = context;
            _transactions = transactions;
        }

        /// <summary>
        /// Returnable set for a party: cylinders of this branch that are active, not deleted, in
        /// WithParty status and whose CurrentLedgerId is the party, sorted by name. It runs as one
        /// untracked query projected straight to DTOs, so ItemName and UnitSymbol are read through
        /// the navigations in the same SQL. For a party holding nothing the list is empty, and
        /// SubmitAsync then treats every scanned key as Not-In-List.
        /// </summary>
        public async Task<System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto>> GetPartyHoldingAsync(long branchId, long ledgerId)
        {
            return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ToListAsync(System.Linq.Queryable.Select(
                System.Linq.Queryable.OrderBy<IxneRex.Core.Entities.CTMS.CtmCylinder, string>(
                    System.Linq.Queryable.Where(
                        Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmCylinders),
                        x => x.BranchId == branchId && !x.IsDeleted && x.IsActive && x.Status == CtmCylinderStatus.WithParty && x.CurrentLedgerId == ledgerId),
                    x => x.CylinderName),
                x => new IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto
                {
                    CylinderId = x.CtmCylinderId,
                    CylinderName = x.CylinderName,
                    QrCode = x.QrCode,
                    OriginalNo = x.OriginalNo,
                    ItemId = x.CurrentItemId,
                    ItemName = x.CurrentItem.ItemName,
                    Capacity = x.Capacity,
                    UnitId = x.UnitId,
                    UnitSymbol = x.Unit.Symbol
                }));
        }


        /// <summary>
        /// Returns Success false with a Message when validation or the transaction save fails.
        /// Otherwise it returns Success true with Accepted and NotInList counts, the ECRIN ref when
        /// one was saved, and any warnings. The steps run in this order: validate, classify keys,
        /// drop already-pending numbers, save and post the transaction, add exceptions, close the
        /// draft, then save. This lets the exception rows carry the ECRIN number produced earlier.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveResultDto> SubmitAsync(IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveRequestDto request, long branchId, long driverUserId, string driverName)
        {
            IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveResultDto result = new IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveResultDto();
            // A ledger id of zero or below means no party was picked. The check runs before any
            // database access.
            if (request.LedgerId <= 0L)
            {
                result.Message = "Select a party before submitting.";
                return result;
            }

            // The driver is looked up by id alone, without a branch filter. The result feeds the
            // display label and FindActiveLoadAsync, and both cope with a null user.
            IxneRex.Core.Entities.Administration.AdmUser driverUser = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.AdmUsers),
                x => x.UserId == driverUserId,
                default);

            // The label falls back in order: the user's full name, then the driverName argument,
            // then "Driver". Example: a full name of only spaces trims to empty, so a driverName
            // of " D1 " gives "D1".
            string fullName = ((driverUser != null) ? driverUser.FullName : null) ?? "";
            string driverLabel = fullName.Trim();

            if (driverLabel.Length == 0) driverLabel = (driverName ?? "").Trim();

            if (driverLabel.Length == 0) driverLabel = "Driver";

            // Trims each key, drops blank ones and keeps the first line for each key, ignoring
            // case. Example: " Q12", "q12" and "" become one line "Q12". A null key counts as
            // blank.
            System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveLineDto> lines = request.Cylinders
                .Select(x => new IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveLineDto
                {
                    Key = (x.Key ?? "").Trim(),
                    NotInList = x.NotInList
                })
                .Where(x => x.Key.Length > 0)
                .GroupBy(x => x.Key, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .ToList();

            // Also reached when every submitted key was blank.
            if (lines.Count == 0)
            {
                result.Message = "Scan or enter at least one cylinder.";
                return result;
            }

            // The party must exist in this branch and must not be deleted. It is read untracked
            // because only its group and name are used.
            IxneRex.Core.Entities.Accounts.AccLedger accLedger = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.AccLedgers),
                x => x.AccLedgerId == request.LedgerId && x.BranchId == branchId && !x.IsDeleted,
                default);

            if (accLedger == null)
            {
                result.Message = "Selected party is invalid.";
                return result;
            }

            // The ledger's group must be one of the ids PartyGroupHelper returns for the branch.
            // Any other ledger is refused before any data is written.
            System.Collections.Generic.HashSet<long> customerGroupIds = await PartyGroupHelper.GetCustomerGroupIdsAsync(_context, branchId);

            if (!customerGroupIds.Contains(accLedger.AccGroupId))
            {
                result.Message = "Selected ledger is not a customer (Sundry Debtor).";
                return result;
            }

            // Only cylinders currently marked WithParty and held by this party count as returnable.
            // Anything else becomes a not-in-list number.
            System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto> holding = await this.GetPartyHoldingAsync(branchId, request.LedgerId);
            // valid collects the holding entries that matched. notInListNos collects the keys that
            // did not, compared without regard to case.
            System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto> valid = new System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto>();
            System.Collections.Generic.List<string> notInListNos = new System.Collections.Generic.List<string>();

            foreach (IxneRex.Core.DTOs.CTMS.CtmEmptyReceiveLineDto line in lines)
            {
                // Tries the key against the party's holdings only. A cylinder held by another
                // party, or not in WithParty status, is not found here and falls through to
                // Not-In-List.
                IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto hit = ResolveKey(holding, line.Key);

                if (hit != null)
                    valid.Add(hit);
                else if (!System.Linq.Enumerable.Any(notInListNos, x => x.Equals(line.Key, System.StringComparison.OrdinalIgnoreCase)))
                    notInListNos.Add(line.Key);
            }

            // Finds numbers already waiting as pending exceptions for this same party so they are
            // not stored twice. Contains on the list becomes a SQL IN, so matching here follows
            // the database collation.
            System.Collections.Generic.List<string> pendingDuplicates = await _context.CtmEmptyReceiveExceptions
                .AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.LedgerId == request.LedgerId && x.Status == CtmEmptyReceiveExceptionStatus.PendingVerification && notInListNos.Contains(x.CylinderNo))
                .Select(x => x.CylinderNo)
                .ToListAsync();

            // Each already-pending number is taken out of notInListNos and reported as a warning,
            // so it is neither counted nor inserted again. Example: if unmatched keys "A1" and
            // "B2" exist and "A1" is already pending, only "B2" gets a new row and "A1" becomes a
            // warning.
            foreach (string dup in pendingDuplicates)
            {
                notInListNos.RemoveAll(x => x.Equals(dup, System.StringComparison.OrdinalIgnoreCase));
                result.Warnings.Add("'" + dup + "' is already collected and pending office verification.");
            }

            // one ECRIN for the valid set
            IxneRex.Core.Entities.CTMS.CtmVehicleLoad load = await this.FindActiveLoadAsync(branchId, driverUser);
            // Stays null when no transaction is saved. Exceptions, the draft and the message then
            // carry no ECRIN reference.
            string ecrinNo = null;

            // A transaction is built only when at least one key matched a holding. A submit made
            // only of unknown numbers creates exceptions alone.
            if (valid.Count > 0)
            {
                // RefDate is the server's local time. TruckNo and the load reference in the
                // remarks are null or omitted when no active load was found.
                IxneRex.Core.DTOs.CTMS.CtmTransactionEntryDto dto = new IxneRex.Core.DTOs.CTMS.CtmTransactionEntryDto
                {
                    RefDate = System.DateTime.Now,
                    MoveType = CtmMoveType.EmptyCylinderReturn,
                    LedgerId = request.LedgerId,
                    TruckNo = load?.TruckNo,
                    Remarks = BuildRemarks(driverLabel, load?.RefNo, request.Remarks),
                    Details = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(valid, (IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto c, int i) =>
                    {
                        // Lines are numbered from 1 in the order of valid, which follows the
                        // scanned order. Example: three matches give LineNo 1, 2 and 3. Each line
                        // stands for one cylinder, with both quantities set to one.
                        IxneRex.Core.DTOs.CTMS.CtmTransactionDetailDto detail = new IxneRex.Core.DTOs.CTMS.CtmTransactionDetailDto
                        {
                            LineNo = i + 1,
                            ItemId = c.ItemId,
                            CylinderId = c.CylinderId,
                            CylinderQty = decimal.One,
                            BillingQty = decimal.One
                        };

                        // A capacity of zero or less is sent as null rather than as a number.
                        detail.Capacity = (c.Capacity > 0m) ? c.Capacity : (decimal?)null;
                        detail.UnitId = c.UnitId;
                        // Status sent per line is WithParty, the status the holding query required.
                        detail.CylinderStatus = CtmCylinderStatus.WithParty;
                        return detail;
                    }))
                };

                // The driverName argument, not the resolved label, is passed as the user for the
                // save.
                IxneRex.Core.DTOs.CTMS.CtmTransactionResultDto saved = await _transactions.SaveAsync(dto, branchId, driverName);

                // Returns before any exception rows are added or the draft is closed, so the
                // caller sees only the save message.
                if (!saved.Success)
                {
                    result.Message = saved.Message;
                    return result;
                }

                // Kept in ecrinNo so the exceptions and the draft added below can point at this
                // transaction.
                ecrinNo = saved.RefNo;
                result.RefNo = saved.RefNo;
                // A failed post does not fail the submit. The saved transaction and its RefNo stay
                // in the result, and the post message goes into the warnings.
                IxneRex.Core.DTOs.CTMS.CtmTransactionResultDto post = await _transactions.PostAsync(saved.CtmTransactionId.Value, branchId, driverName);
                if (!post.Success)
                    result.Warnings.Add(post.Message + " The ECRIN was saved as draft for office action.");
            }

            if (notInListNos.Count > 0)
            {
                // Reads, in one query, the branch cylinders whose name, QR code or original number
                // equals any leftover number, whatever their status or holder. MatchCylinder below
                // searches this list in memory without regard to case.
                var masters = await _context.CtmCylinders
                    .AsNoTracking()
                    .Where(x => x.BranchId == branchId && !x.IsDeleted && (notInListNos.Contains(x.CylinderName) || (x.QrCode != null && notInListNos.Contains(x.QrCode)) || (x.OriginalNo != null && notInListNos.Contains(x.OriginalNo))))
                    .Select(x => new
                    {
                        x.CtmCylinderId,
                        x.CylinderName,
                        x.QrCode,
                        x.OriginalNo
                    })
                    .ToListAsync();

                // Case-insensitive lookup over the cylinder masters fetched above. It links a
                // not-in-list number to a known cylinder of this branch, even one held by another
                // party or in another status. If nothing matches, it gives null and the exception is
                // stored without a match.
                long? MatchCylinder(string no) => masters.FirstOrDefault(m =>
                    m.CylinderName.Equals(no, System.StringComparison.OrdinalIgnoreCase)
                    || (m.QrCode != null && m.QrCode.Equals(no, System.StringComparison.OrdinalIgnoreCase))
                    || (m.OriginalNo != null && m.OriginalNo.Equals(no, System.StringComparison.OrdinalIgnoreCase)))?.CtmCylinderId;

                // One pending exception per leftover number, stamped with driver, load and
                // ecrinNo. The rows are only added to the context here; the SaveChangesAsync below
                // writes them.
                foreach (string cylinderNo in notInListNos)
                {
                    _context.CtmEmptyReceiveExceptions.Add(new CtmEmptyReceiveException
                    {
                        BranchId = branchId,
                        LedgerId = request.LedgerId,
                        CylinderNo = cylinderNo,
                        MatchedCylinderId = MatchCylinder(cylinderNo),
                        DriverUserId = driverUserId,
                        DriverName = driverLabel,
                        VehicleId = load?.VehicleId,
                        LoadRefNo = load?.RefNo,
                        CollectedOn = System.DateTime.Now,
                        EcrinRefNo = ecrinNo,
                        Status = CtmEmptyReceiveExceptionStatus.PendingVerification,
                        Remarks = request.Remarks,
                        UserCreated = driverLabel
                    });
                }
            }

            // Closes the draft the scan came from, but only an open draft of this driver in this
            // branch. A missing, foreign or already submitted draft is skipped without any
            // message.
            if (request.DraftId.HasValue && request.DraftId.GetValueOrDefault() > 0L)
            {
                IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft draft = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                    _context.CtmEmptyReceiveDrafts,
                    x => x.CtmEmptyReceiveDraftId == request.DraftId.Value && x.BranchId == branchId && x.DriverUserId == driverUserId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open,
                    default);

                if (draft != null)
                {
                    // The draft entity is tracked, since it is read without AsNoTracking, so these
                    // changes go out with the same save as the exceptions.
                    draft.Status = CtmEmptyReceiveDraftStatus.Submitted;
                    draft.SubmittedRefNo = ecrinNo;
                    draft.UserModified = driverLabel;
                }
            }

            // One save writes the new exception rows and the draft change together.
            await _context.SaveChangesAsync();
            result.Accepted = valid.Count;
            result.NotInList = notInListNos.Count;
            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();

            // Example: with 3 accepted, ref R1 and 2 Not-In-List numbers, the message is "3 empty
            // cylinder(s) received from <party> (R1); 2 number(s) recorded as Not-In-List for
            // office verification."
            if (valid.Count > 0)
            {
                string partyName = accLedger.LedgerName;
                string refSuffix = (ecrinNo == null) ? "" : (" (" + ecrinNo + ")");

                messages.Add($"{valid.Count} empty cylinder(s) received from {partyName}{refSuffix}");
            }

            if (notInListNos.Count > 0)
            {
                messages.Add($"{notInListNos.Count} number(s) recorded as Not-In-List for office verification");
            }

            result.Success = true;
            // When every key was an already-pending number, both counts are zero. The call still
            // succeeds with "Nothing to submit." and the warnings explain why.
            result.Message = (messages.Count > 0) ? string.Join("; ", messages) + "." : "Nothing to submit.";
            return result;
        }


        /// <summary>
        /// Builds one filtered query, counts it, then pages it newest first by CollectedOn. pageNo
        /// is counted from 1: pageNo 3 with pageSize 20 skips 40 rows and takes 20.
        /// </summary>
        public async Task<(System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyExceptionRowDto> Rows, int TotalCount)> SearchExceptionsAsync(long branchId, IxneRex.Core.Enums.CTMS.CtmEmptyReceiveExceptionStatus? status, string q, int pageNo, int pageSize)
        {
            var query = System.Linq.Queryable.Where(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmEmptyReceiveExceptions), x => x.Ledger), x => x.BranchId == branchId && !x.IsDeleted);
            if (status.HasValue)
            {
                // With a null status, rows in every status are returned.
                query = System.Linq.Queryable.Where(query, x => x.Status == status.Value);
            }
            // A null or blank search term adds no filter.
            string term = (q ?? "").Trim();

            if (term.Length > 0)
            {
                // A row matches when the term appears in the cylinder number, driver, ECRIN ref,
                // load ref or party name. Each Contains becomes a SQL LIKE, so case handling
                // follows the database collation.
                query = System.Linq.Queryable.Where(query, x => x.CylinderNo.Contains(term) || (x.DriverName != null && x.DriverName.Contains(term)) || (x.EcrinRefNo != null && x.EcrinRefNo.Contains(term)) || (x.LoadRefNo != null && x.LoadRefNo.Contains(term)) || x.Ledger.LedgerName.Contains(term));
            }
            // Counted on the filtered query before Skip and Take, so the total covers every page.
            int total = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.CountAsync(query, default);
            var rows = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ToListAsync(System.Linq.Queryable.Select(System.Linq.Queryable.Take(System.Linq.Queryable.Skip(System.Linq.Queryable.OrderByDescending(query, x => x.CollectedOn), (pageNo - 1) * pageSize), pageSize), x => new IxneRex.Core.DTOs.CTMS.CtmEmptyExceptionRowDto
            {
                Id = x.CtmEmptyReceiveExceptionId,
                CollectedOn = x.CollectedOn,
                LedgerId = x.LedgerId,
                PartyName = x.Ledger.LedgerName,
                CylinderNo = x.CylinderNo,
                MatchedCylinderId = x.MatchedCylinderId,
                DriverName = x.DriverName,
                LoadRefNo = x.LoadRefNo,
                EcrinRefNo = x.EcrinRefNo,
                Status = (int)x.Status,
                StatusName = x.Status.ToString(),
                VerifiedBy = x.VerifiedBy,
                VerifiedOn = x.VerifiedOn,
                VerificationRemarks = x.VerificationRemarks,
                Remarks = x.Remarks
            }));
            return (Rows: rows, TotalCount: total);
        }

        /// <summary>
        /// Moves a pending exception to the given status and stamps who verified it, when and why.
        /// Rows that are missing, deleted or in another branch return "Record not found."
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmSaveResultDto> SetExceptionStatusAsync(long id, long branchId, IxneRex.Core.Enums.CTMS.CtmEmptyReceiveExceptionStatus status, string user, string remarks)
        {
            IxneRex.Core.Entities.CTMS.CtmEmptyReceiveException row = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                _context.CtmEmptyReceiveExceptions,
                x => x.CtmEmptyReceiveExceptionId == id && x.BranchId == branchId && !x.IsDeleted,
                default);

            if (row == null)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Record not found."
                };
            }
            // Only pending rows can change, so once a row leaves PendingVerification it cannot be
            // changed again through this method.
            if (row.Status != IxneRex.Core.Enums.CTMS.CtmEmptyReceiveExceptionStatus.PendingVerification)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Only pending records can be verified."
                };
            }
            if (status == IxneRex.Core.Enums.CTMS.CtmEmptyReceiveExceptionStatus.Registered)
            {
                // When the row is registered and had no match at collection time, the lookup is
                // tried again against the cylinder masters.
                bool notMatched = !row.MatchedCylinderId.HasValue;

                if (notMatched)
                {
                    string no = row.CylinderNo.Trim();

                    IxneRex.Core.Entities.CTMS.CtmCylinder cyl = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                        Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmCylinders),
                        x => x.BranchId == branchId && !x.IsDeleted && (x.CylinderName == no || (x.QrCode != null && x.QrCode == no) || (x.OriginalNo != null && x.OriginalNo == no)),
                        default);
                    // If no master matches, MatchedCylinderId stays null and the status change
                    // still goes ahead.
                    if (cyl != null)
                        row.MatchedCylinderId = cyl.CtmCylinderId;
                }
            }

            // These stamps are set for every allowed status, not only for Registered.
            row.Status = status;
            row.VerifiedBy = user;
            row.VerifiedOn = System.DateTime.Now;
            row.VerificationRemarks = remarks;
            row.UserModified = user;
            await _context.SaveChangesAsync();
            return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
            {
                Success = true,
                Message = "Cylinder '" + row.CylinderNo + "' marked " + status.ToString() + ".",
                Id = row.CtmEmptyReceiveExceptionId
            };
        }


        /// <summary>
        /// Creates a new open draft, or rewrites an open draft of this driver, from the scanned
        /// lines. The party is checked only for existence in the branch, not for customer group
        /// membership.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmSaveResultDto> SaveDraftAsync(IxneRex.Core.DTOs.CTMS.CtmEmptyDraftSaveDto dto, long branchId, long driverUserId, string driverName)
        {
            if (dto.LedgerId <= 0L)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Select a party before saving."
                };
            }

            // Null Lines count as an empty list. Keys are trimmed, blanks dropped and
            // case-insensitive duplicates reduced to the first, as in SubmitAsync.
            System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto> lines = (dto.Lines ?? new System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto>())
                .Select(x => new IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto
                {
                    Key = (x.Key ?? "").Trim(),
                    NotInList = x.NotInList
                })
                .Where(x => x.Key.Length > 0)
                .GroupBy(x => x.Key, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .ToList();

            if (lines.Count == 0)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Scan or enter at least one cylinder before saving."
                };
            }

            IxneRex.Core.Entities.Accounts.AccLedger party = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.AccLedgers),
                x => x.AccLedgerId == dto.LedgerId && x.BranchId == branchId && !x.IsDeleted,
                default);

            if (party == null)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Selected party is invalid."
                };
            }

            IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft draft;

            // A DraftId above zero means update. Any other value creates a new draft.
            if (dto.DraftId > 0L)
            {
                draft = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                    _context.CtmEmptyReceiveDrafts,
                    x => x.CtmEmptyReceiveDraftId == dto.DraftId && x.BranchId == branchId && x.DriverUserId == driverUserId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open,
                    default);

                // Updating needs the draft to be open, in this branch and owned by this driver.
                // Otherwise nothing changes.
                if (draft == null)
                {
                    return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                    {
                        Success = false,
                        Message = "Draft not found or already submitted."
                    };
                }

                // The party of an existing draft can be switched on save.
                draft.LedgerId = dto.LedgerId;
                draft.UserModified = driverName;
            }
            else
            {
                draft = new IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft
                {
                    BranchId = branchId,
                    LedgerId = dto.LedgerId,
                    DriverUserId = driverUserId,
                    UserCreated = driverName
                };

                _context.CtmEmptyReceiveDrafts.Add(draft);
            }

            // Set on both paths. The stored line list is replaced as a whole, not merged, and
            // DraftDate moves to now on every save.
            draft.DriverName = driverName;
            draft.DraftDate = System.DateTime.Now;
            draft.LinesJson = System.Text.Json.JsonSerializer.Serialize(lines, IxneRex.Infrastructure.Services.CTMS.CtmEmptyReceiveService.DraftJsonOptions);
            // Stored next to the JSON so lists and the summary can show counts without parsing
            // LinesJson.
            draft.LineCount = lines.Count;
            draft.Remarks = dto.Remarks;
            await _context.SaveChangesAsync();

            // The new draft's id is available here because SaveChangesAsync fills in the generated
            // key.
            return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
            {
                Success = true,
                Id = draft.CtmEmptyReceiveDraftId,
                Message = "Draft saved: " + lines.Count + " cylinder(s) pending for " + party.LedgerName + "."
            };
        }


        /// <summary>
        /// Lists this driver's open drafts in the branch, newest first. Passing a date limits them
        /// to that calendar day.
        /// </summary>
        public async Task<System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftRowDto>> GetMyDraftsAsync(long branchId, long driverUserId, System.DateTime? date)
        {
            System.Linq.IQueryable<IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft> query = System.Linq.Queryable.Where(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmEmptyReceiveDrafts), x => x.Ledger), x => x.BranchId == branchId && x.DriverUserId == driverUserId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open);

            if (date.HasValue)
            {
                // The time part is dropped. Example: a date at 10:30 gives the range from midnight
                // up to, but not including, the next midnight.
                System.DateTime start = date.Value.Date;
                query = System.Linq.Queryable.Where(query, x => x.DraftDate >= start && x.DraftDate < start.AddDays(1.0));
            }
            return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ToListAsync(System.Linq.Queryable.Select(System.Linq.Queryable.OrderByDescending(query, x => x.DraftDate), x => new IxneRex.Core.DTOs.CTMS.CtmEmptyDraftRowDto
            {
                DraftId = x.CtmEmptyReceiveDraftId,
                LedgerId = x.LedgerId,
                PartyName = x.Ledger.LedgerName,
                LineCount = x.LineCount,
                DraftDate = x.DraftDate,
                StatusName = x.Status.ToString(),
                Remarks = x.Remarks
            }));
        }

        /// <summary>
        /// Returns null unless the draft is open, in this branch, owned by this driver and not
        /// deleted.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftDetailDto> GetDraftAsync(long draftId, long branchId, long driverUserId)
        {
            var row = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(
                Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmEmptyReceiveDrafts),
                x => x.Ledger),
            x => x.CtmEmptyReceiveDraftId == draftId && x.BranchId == branchId && x.DriverUserId == driverUserId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open,
            default);

            if (row == null)
                return null;
            System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto> lines;
            try
            {
                // A stored JSON "null" gives an empty list through ??. A null or malformed
                // LinesJson throws, and the catch below turns that into an empty list as well.
                lines = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto>>(row.LinesJson, DraftJsonOptions) ?? new System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto>();
            }
            catch
            {
                lines = new System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyDraftLineDto>();
            }

            // LineCount is counted from the parsed lines, so it can differ from the stored
            // LineCount when the JSON could not be read.
            return new IxneRex.Core.DTOs.CTMS.CtmEmptyDraftDetailDto
            {
                DraftId = row.CtmEmptyReceiveDraftId,
                LedgerId = row.LedgerId,
                PartyName = row.Ledger?.LedgerName ?? "",
                LineCount = lines.Count,
                DraftDate = row.DraftDate,
                StatusName = row.Status.ToString(),
                Remarks = row.Remarks,
                Lines = lines
            };
        }

        /// <summary>
        /// Discards only an open, undeleted draft owned by this driver in this branch. It sets the
        /// status to Discarded and soft-deletes the row.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmSaveResultDto> DeleteDraftAsync(long draftId, long branchId, long driverUserId)
        {
            IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft d = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(
                _context.CtmEmptyReceiveDrafts,
                x => x.CtmEmptyReceiveDraftId == draftId && x.BranchId == branchId && x.DriverUserId == driverUserId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open,
                default);

            if (d == null)
            {
                return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
                {
                    Success = false,
                    Message = "Open draft not found."
                };
            }

            d.Status = CtmEmptyReceiveDraftStatus.Discarded;
            d.IsDeleted = true;
            // The driver's numeric id, as text, is stored as the modifying user.
            d.UserModified = driverUserId.ToString();
            await _context.SaveChangesAsync();

            return new IxneRex.Core.DTOs.CTMS.CtmSaveResultDto
            {
                Success = true,
                Message = "Draft discarded."
            };
        }


        /// <summary>
        /// Builds one row per party per kind for the day [start, end). With allDrivers false,
        /// transactions are narrowed by UserCreated equal to driverName, and exceptions and drafts
        /// by DriverUserId.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmEmptySummaryDto> GetDriverSummaryAsync(long branchId, long driverUserId, string driverName, System.DateTime date, bool allDrivers)
        {
            System.DateTime start = date.Date;
            System.DateTime end = start.AddDays(1.0);
            IxneRex.Core.DTOs.CTMS.CtmEmptySummaryDto result = new IxneRex.Core.DTOs.CTMS.CtmEmptySummaryDto
            {
                Date = date.Date
            };

            // Loads the day's empty-return transactions in every status except Cancelled, with
            // their details and ledger, so grouping can be done in memory.
            IQueryable<CtmTransaction> transactionQuery = _context.CtmTransactions
                .AsNoTracking()
                .Include(x => x.Details)
                .Include(x => x.Ledger)
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.MoveType == CtmMoveType.EmptyCylinderReturn && x.RefDate >= start && x.RefDate < end && x.Status != CtmTransactionStatus.Cancelled);
            if (!allDrivers)
            {
                transactionQuery = transactionQuery.Where(x => x.UserCreated == driverName);
            }
            List<CtmTransaction> posted = await transactionQuery.ToListAsync();

            // Example: party 5 with two transactions holding 3 and 2 undeleted lines gives Count 5
            // and RefNo "R1, R2". Id is the first transaction of the group.
            foreach (IGrouping<long, IxneRex.Core.Entities.CTMS.CtmTransaction> receiptGroup in System.Linq.Enumerable.GroupBy(posted, x => x.LedgerId))
            {
                decimal qty = System.Linq.Enumerable.Sum(receiptGroup, t => System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where(t.Details, d => !d.IsDeleted), d => d.CylinderQty));

                // A party whose undeleted detail quantities add up to zero or less gets no row.
                if (qty <= 0m) continue;

                result.Rows.Add(new IxneRex.Core.DTOs.CTMS.CtmEmptySummaryRowDto
                {
                    Kind = "posted",
                    Id = System.Linq.Enumerable.First(receiptGroup).CtmTransactionId,
                    LedgerId = receiptGroup.Key,
                    PartyName = (System.Linq.Enumerable.First(receiptGroup).Ledger?.LedgerName ?? receiptGroup.Key.ToString()),
                    Count = (int)qty,
                    LastTime = System.Linq.Enumerable.Max(receiptGroup, t => t.RefDate),
                    RefNo = string.Join(", ", System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(receiptGroup, t => t.RefNo))),
                    StatusName = "Posted"
                });
            }

            IQueryable<CtmEmptyReceiveException> exceptionQuery = _context.CtmEmptyReceiveExceptions
                .AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.CollectedOn >= start && x.CollectedOn < end && x.Status == CtmEmptyReceiveExceptionStatus.PendingVerification);
            if (!allDrivers)
            {
                exceptionQuery = exceptionQuery.Where(x => x.DriverUserId == driverUserId);
            }
            System.Collections.Generic.List<IxneRex.Core.Entities.CTMS.CtmEmptyReceiveException> pendingExceptions = await exceptionQuery.ToListAsync();

            // One row per party counting its pending exceptions for the day. PartyName is left
            // empty to be filled by the ledger lookup.
            foreach (IGrouping<long, IxneRex.Core.Entities.CTMS.CtmEmptyReceiveException> exceptionGroup in System.Linq.Enumerable.GroupBy(pendingExceptions, x => x.LedgerId))
            {
                result.Rows.Add(new IxneRex.Core.DTOs.CTMS.CtmEmptySummaryRowDto
                {
                    Kind = "nin",
                    Id = System.Linq.Enumerable.First(exceptionGroup).CtmEmptyReceiveExceptionId,
                    LedgerId = exceptionGroup.Key,
                    PartyName = "",
                    Count = System.Linq.Enumerable.Count(exceptionGroup),
                    LastTime = System.Linq.Enumerable.Max(exceptionGroup, x => x.CollectedOn),
                    StatusName = "Pending"
                });
            }

            IQueryable<CtmEmptyReceiveDraft> draftQuery = _context.CtmEmptyReceiveDrafts
                .AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted && x.Status == CtmEmptyReceiveDraftStatus.Open && x.DraftDate >= start && x.DraftDate < end);
            if (!allDrivers)
            {
                draftQuery = draftQuery.Where(x => x.DriverUserId == driverUserId);
            }
            System.Collections.Generic.List<IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft> openDrafts = await draftQuery.ToListAsync();

            // One row per party. Id is that party's most recent draft, and Count adds up the
            // stored LineCount of every open draft of the day.
            foreach (IGrouping<long, IxneRex.Core.Entities.CTMS.CtmEmptyReceiveDraft> draftGroup in System.Linq.Enumerable.GroupBy(openDrafts, x => x.LedgerId))
            {
                result.Rows.Add(new IxneRex.Core.DTOs.CTMS.CtmEmptySummaryRowDto
                {
                    Kind = "draft",
                    Id = System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(draftGroup, x => x.DraftDate)).CtmEmptyReceiveDraftId,
                    LedgerId = draftGroup.Key,
                    PartyName = "",
                    Count = System.Linq.Enumerable.Sum(draftGroup, x => x.LineCount),
                    LastTime = System.Linq.Enumerable.Max(draftGroup, x => x.DraftDate),
                    RefNo = (draftGroup.Key.ToString()),
                    StatusName = "Draft"
                });
            }

            // All party ids across the three kinds are gathered for a single name lookup.
            var ledgerIds = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(
                System.Linq.Enumerable.Select(result.Rows, x => x.LedgerId)));
            if (ledgerIds.Count > 0)
            {
                Dictionary<long, string> ledgerNames = await _context.AccLedgers
                    .AsNoTracking()
                    .Where(x => x.BranchId == branchId && ledgerIds.Contains(x.AccLedgerId))
                    .Select(x => new
                    {
                        x.AccLedgerId,
                        x.LedgerName
                    })
                    .ToDictionaryAsync(x => x.AccLedgerId, x => x.LedgerName);

                foreach (IxneRex.Core.DTOs.CTMS.CtmEmptySummaryRowDto r in result.Rows)
                {
                    // A name equal to the ledger id text, the fallback used for posted rows, is
                    // replaced by the looked-up name when one exists. An empty name takes the
                    // looked-up name or stays empty. Any other name is kept as it is.
                    if (!string.IsNullOrEmpty(r.PartyName) && (r.PartyName == r.LedgerId.ToString() || r.PartyName.Length == 0))
                    {
                        r.PartyName = ledgerNames.GetValueOrDefault(r.LedgerId, r.PartyName);
                    }
                    else if (string.IsNullOrEmpty(r.PartyName))
                    {
                        r.PartyName = ledgerNames.GetValueOrDefault(r.LedgerId, "");
                    }
                }
            }

            // Rows are sorted posted first, then Not-In-List, then drafts, with unknown kinds at
            // rank 9. Within each kind the newest LastTime comes first.
            Dictionary<string, int> kindOrder = new Dictionary<string, int>
            {
                ["posted"] = 0,
                ["nin"] = 1,
                ["draft"] = 2
            };
            result.Rows = result.Rows
                .OrderBy(x => kindOrder.GetValueOrDefault(x.Kind, 9))
                .ThenByDescending(x => x.LastTime)
                .ToList();
            return result;
        }


        /// <summary>
        /// Returns null when the transaction is missing, in another branch or deleted. Otherwise it
        /// returns the header with its undeleted lines in LineNo order.
        /// </summary>
        public async Task<IxneRex.Core.DTOs.CTMS.CtmEmptyReceiptDetailDto> GetReceiptDetailAsync(long transactionId, long branchId)
        {
            IxneRex.Core.Entities.CTMS.CtmTransaction t = await _context.CtmTransactions
                .AsNoTracking()
                .Include(x => x.Ledger)
                .Include(x => x.Details).ThenInclude(d => d.Item)
                .Include(x => x.Details).ThenInclude(d => d.Unit)
                .FirstOrDefaultAsync(x => x.CtmTransactionId == transactionId && x.BranchId == branchId && !x.IsDeleted, default);

            if (t == null)
                return null;

            return new IxneRex.Core.DTOs.CTMS.CtmEmptyReceiptDetailDto
            {
                TransactionId = t.CtmTransactionId,
                RefNo = t.RefNo,
                RefDate = t.RefDate,
                PartyName = t.Ledger?.LedgerName ?? "",
                StatusName = t.Status.ToString(),
                TruckNo = t.TruckNo,
                Remarks = t.Remarks,
                Lines = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(t.Details, d => !d.IsDeleted), d => d.LineNo), d => new IxneRex.Core.DTOs.CTMS.CtmEmptyReceiptLineDto
                {
                    CylinderId = d.CylinderId,
                    CylinderName = d.CylinderName ?? d.Cylinder?.CylinderName ?? "",
                    ItemName = d.Item?.ItemName,
                    Qty = d.CylinderQty,
                    Capacity = d.Capacity,
                    UnitSymbol = d.Unit?.Symbol
                }))
            };
        }


        /// <summary>
        /// Returns the first holding, in name order, whose id text, QR code, original number or
        /// name equals the key, ignoring case. The name is also compared with the key stripped of
        /// leading zeros. Example: key "00123" matches a cylinder named "123", and key "42" matches
        /// cylinder id 42.
        /// </summary>
        private static IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto ResolveKey(System.Collections.Generic.List<IxneRex.Core.DTOs.CTMS.CtmEmptyHoldingDto> holding, string key)
        {
            return System.Linq.Enumerable.FirstOrDefault(holding, c =>
                c.CylinderId.ToString().Equals(key, System.StringComparison.OrdinalIgnoreCase)
                || (c.QrCode != null && c.QrCode.Equals(key, System.StringComparison.OrdinalIgnoreCase))
                || (c.OriginalNo != null && c.OriginalNo.Equals(key, System.StringComparison.OrdinalIgnoreCase))
                || c.CylinderName.Equals(key, System.StringComparison.OrdinalIgnoreCase)
                || c.CylinderName.Equals(key.TrimStart('0'), System.StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Prefers the newest loaded or in-transit load assigned to this user. It then falls
        /// back to loads with no assigned user, matched by mobile number. If the user has no
        /// mobile, it matches by full name, ignoring case and surrounding spaces. When the user is
        /// null, both strings are empty and the name fallback runs with an empty name.
        /// </summary>
        private async Task<IxneRex.Core.Entities.CTMS.CtmVehicleLoad> FindActiveLoadAsync(long branchId, IxneRex.Core.Entities.Administration.AdmUser user)
        {
            // Shared base query: loads in this branch that are not deleted and are Loaded or
            // InTransit. Each fallback below narrows it and takes the newest by LoadDate.
            System.Linq.IQueryable<IxneRex.Core.Entities.CTMS.CtmVehicleLoad> query = System.Linq.Queryable.Where(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(_context.CtmVehicleLoads), x => x.BranchId == branchId && !x.IsDeleted && System.Linq.Enumerable.Contains(ActiveLoadStatuses, x.Status));
            if (user != null)
            {
                // When the user has an assigned load, it wins even if an unassigned load matches
                // the mobile number or name.
                IxneRex.Core.Entities.CTMS.CtmVehicleLoad l = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(System.Linq.Queryable.OrderByDescending(System.Linq.Queryable.Where(query, x => x.DriverUserId == user.UserId), x => x.LoadDate), default);
                if (l != null) return l;
            }
            // Both sides are trimmed and lower-cased, so " 98X " in the load matches "98x" for the
            // user.
            string mobile = (user?.MobileNo ?? "").Trim().ToLower();
            string fullName = (user?.FullName ?? "").Trim().ToLower();
            // When the user has a mobile number, the name is never tried. A mobile that matches no
            // load gives null.
            if (mobile.Length > 0)
                return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(System.Linq.Queryable.OrderByDescending(System.Linq.Queryable.Where(query, x => x.DriverUserId == null && x.DriverMobileNo != null && x.DriverMobileNo.Trim().ToLower() == mobile), x => x.LoadDate), default);
            return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(System.Linq.Queryable.OrderByDescending(System.Linq.Queryable.Where(query, x => x.DriverUserId == null && x.DriverName != null && x.DriverName.Trim().ToLower() == fullName), x => x.LoadDate), default);
        }


        /// <summary>
        /// Example: driver "D1", load "L7" and remarks "  late " give "Driver Empty Receive by D1 /
        /// Load L7 - late". A blank load ref or blank remarks leaves that part out.
        /// </summary>
        private static string BuildRemarks(string driverName, string loadRefNo, string remarks)
        {
            string text = "Driver Empty Receive by " + driverName;
            if (!string.IsNullOrWhiteSpace(loadRefNo))
            {
                text = text + " / Load " + loadRefNo;
            }
            if (!string.IsNullOrWhiteSpace(remarks))
            {
                text = text + " - " + remarks.Trim();
            }
            return text;
        }
    }
}
