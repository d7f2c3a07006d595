/*
 * Reads, searches, saves and soft-deletes AMC contract rows for one branch through the ERP
 * database context. SearchAsync and CountAsync apply the same Matching filter, so a page and its
 * total agree. Read queries start from BaseQuery and are turned into DTOs by Map. SaveAsync checks
 * the ledger, the optional service customer and number uniqueness before it inserts or updates,
 * and fills blank contact fields from the customer or the ledger. Every query is limited to the
 * given branch, and deleted rows get an IsDeleted flag instead of being removed.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvAMCContractService : ISrvAMCContractService
{
    private readonly ErpDbContext _context;

    public SrvAMCContractService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<List<SrvAMCContractDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = Matching(BaseQuery(branchId), search);
        // The page number counts from 1, so pageNo 3 with pageSize 20 skips 60 rows and takes the
        // next 20. Sorting by descending id lists the newest contracts first.
        return await q.OrderByDescending(x => x.SrvAMCContractId).Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => Map(x)).ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        // This query has no Include, but the Ledger and Asset navigations used in Matching's
        // filter are still translated into joins, so the count follows the same rules as
        // SearchAsync.
        var q = Matching(_context.SrvAMCContracts.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted), search);
        return await q.CountAsync();
    }

    /// <summary>The search filter that SearchAsync and CountAsync share.</summary>
    private static IQueryable<SrvAMCContract> Matching(IQueryable<SrvAMCContract> q, string? search)
    {
        // A null, empty or whitespace search returns the query unchanged. Otherwise the trimmed
        // text is matched as a substring against the number, name, contact, ledger name or asset
        // serial, and the null checks skip missing fields.
        if (string.IsNullOrWhiteSpace(search)) return q;
        var s = search.Trim();
        return q.Where(x => x.AMCNumber.Contains(s)
            || (x.CustomerName != null && x.CustomerName.Contains(s))
            || (x.Ledger != null && x.Ledger.LedgerName.Contains(s))
            || (x.ContactNo != null && x.ContactNo.Contains(s))
            || (x.Asset != null && x.Asset.SerialNumber != null && x.Asset.SerialNumber.Contains(s)));
    }

    public async Task<SrvAMCContractDto?> GetAsync(long id, long branchId)
    {
        return await BaseQuery(branchId).Where(x => x.SrvAMCContractId == id).Select(x => Map(x)).FirstOrDefaultAsync();
    }

    public async Task<SrvSaveResultDto> SaveAsync(SrvAMCContractEntryDto dto, long branchId, string user)
    {
        // Treats a zero or negative customer id as no customer, so the lookup below runs only for
        // real ids.
        if (dto.SrvServiceCustomerId.HasValue && dto.SrvServiceCustomerId.Value <= 0)
            dto.SrvServiceCustomerId = null;

        if (dto.LedgerId <= 0) return Fail("Ledger account is required.");
        if (dto.EndDate < dto.StartDate) return Fail("End date must be after the start date.");

        var ledger = await _context.AccLedgers.AsNoTracking()
            .FirstOrDefaultAsync(x => x.AccLedgerId == dto.LedgerId && x.BranchId == branchId);
        if (ledger == null) return Fail("Select a valid ledger account.");

        SrvServiceCustomer? cust = null;
        if (dto.SrvServiceCustomerId.HasValue && dto.SrvServiceCustomerId.Value > 0)
        {
            cust = await _context.SrvServiceCustomers.AsNoTracking()
                .FirstOrDefaultAsync(x => x.SrvServiceCustomerId == dto.SrvServiceCustomerId
                    && x.BranchId == branchId && !x.IsDeleted);
            if (cust == null) return Fail("Select a valid customer.");
        }

        var amcNumber = string.IsNullOrWhiteSpace(dto.AMCNumber) ? null : dto.AMCNumber.Trim();
        if (amcNumber != null)
        {
            // Compares upper-cased numbers, so case does not matter. Excluding the contract's own
            // id lets an edit keep its current number.
            var dup = await _context.SrvAMCContracts.AnyAsync(x => x.BranchId == branchId
                && x.SrvAMCContractId != dto.SrvAMCContractId && !x.IsDeleted
                && x.AMCNumber.ToUpper() == amcNumber.ToUpper());
            if (dup) return Fail($"AMC number '{amcNumber}' already exists.");
        }

        var row = dto.SrvAMCContractId == 0
            ? new SrvAMCContract { BranchId = branchId, UserCreated = user }
            : await _context.SrvAMCContracts.FirstOrDefaultAsync(x => x.SrvAMCContractId == dto.SrvAMCContractId
                && x.BranchId == branchId && !x.IsDeleted);
        // Only the update path can give null here, when the id is missing, deleted or belongs to
        // another branch.
        if (row == null) return Fail("AMC contract not found.");

        if (amcNumber == null && dto.SrvAMCContractId == 0)
        {
            // IgnoreQueryFilters means rows hidden by global filters are counted too. For example,
            // 41 rows in the branch give the number AMC000042.
            var count = await _context.SrvAMCContracts.IgnoreQueryFilters().CountAsync(x => x.BranchId == branchId);
            row.AMCNumber = $"AMC{count + 1:000000}";
        }
        else row.AMCNumber = amcNumber ?? row.AMCNumber;

        row.LedgerId = dto.LedgerId;
        row.SrvServiceCustomerId = cust?.SrvServiceCustomerId;
        // Priority order: the linked customer's value, then the value typed in the DTO, then the
        // ledger's value. For the contact number the ledger falls back from MobileNo to
        // ContactPerson.
        row.CustomerName = cust?.CustomerName ?? (string.IsNullOrWhiteSpace(dto.CustomerName) ? ledger.LedgerName : dto.CustomerName);
        row.ContactNo = cust?.ContactNo ?? (string.IsNullOrWhiteSpace(dto.ContactNo) ? (ledger.MobileNo ?? ledger.ContactPerson) : dto.ContactNo);
        row.EmailId = string.IsNullOrWhiteSpace(dto.EmailId) ? ledger.EmailId : dto.EmailId;
        row.City = string.IsNullOrWhiteSpace(dto.City) ? ledger.City : dto.City;
        row.PinCode = string.IsNullOrWhiteSpace(dto.PinCode) ? ledger.PinCode : dto.PinCode;
        row.AssetId = dto.AssetId;
        row.Plan = dto.Plan;
        row.StartDate = dto.StartDate;
        row.EndDate = dto.EndDate;
        row.Coverage = dto.Coverage;
        row.Visits = dto.Visits;
        row.Charges = dto.Charges;
        row.Status = dto.Status;
        row.Remarks = dto.Remarks;
        row.UserModified = user;
        // Only new rows are added. An existing row was loaded with tracking, so SaveChangesAsync
        // saves the changes to it without an Add.
        if (dto.SrvAMCContractId == 0) _context.SrvAMCContracts.Add(row);

        await _context.SaveChangesAsync();
        // Read after saving, so a new row's generated key is already filled in.
        return Ok(row.SrvAMCContractId, "AMC contract saved.");
    }

    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var row = await _context.SrvAMCContracts.FirstOrDefaultAsync(x => x.SrvAMCContractId == id && x.BranchId == branchId && !x.IsDeleted);
        if (row == null) return Fail("AMC contract not found.");
        // Soft delete: the row stays in the table with a flag, local time and fixed user name, and
        // the !IsDeleted filters here skip it from then on.
        row.IsDeleted = true;
        row.DeletedOn = DateTime.Now;
        row.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "AMC contract deleted.");
    }

    /// <summary>
    /// No tracking, since these results are only read. The Ledger and Asset includes supply the
    /// ledger name and serial that Map reads.
    /// </summary>
    private IQueryable<SrvAMCContract> BaseQuery(long branchId) => _context.SrvAMCContracts.AsNoTracking()
        .Where(x => x.BranchId == branchId && !x.IsDeleted)
        .Include(x => x.Ledger)
        .Include(x => x.Asset);

    /// <summary>
    /// Shows the ledger name when the contract has no stored customer name.
    /// </summary>
    private static SrvAMCContractDto Map(SrvAMCContract x) => new()
    {
        SrvAMCContractId = x.SrvAMCContractId,
        BranchId = x.BranchId,
        AMCNumber = x.AMCNumber,
        LedgerId = x.LedgerId,
        CustomerName = x.CustomerName ?? x.Ledger?.LedgerName,
        ContactNo = x.ContactNo,
        EmailId = x.EmailId,
        City = x.City,
        PinCode = x.PinCode,
        SrvServiceCustomerId = x.SrvServiceCustomerId,
        AssetId = x.AssetId,
        AssetSerial = x.Asset?.SerialNumber,
        Plan = x.Plan,
        StartDate = x.StartDate,
        EndDate = x.EndDate,
        Coverage = x.Coverage,
        Visits = x.Visits,
        Charges = x.Charges,
        Status = x.Status,
        Remarks = x.Remarks
    };

    private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
