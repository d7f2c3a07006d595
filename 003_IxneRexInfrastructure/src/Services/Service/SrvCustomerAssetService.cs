/*
 * Keeps each branch's register of customer assets, with paged search, lookups, create or update
 * with a serial-number uniqueness check, and soft delete. Reads go through BaseQuery, which limits
 * rows to one branch, hides deleted rows and loads the related customer, item, category and brand
 * so Map can copy their names into the DTO. SearchAsync and CountAsync apply the same text filter,
 * so a caller can pair one page with the total. SaveAsync and DeleteAsync load a tracked entity
 * and report the outcome through Ok or Fail.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvCustomerAssetService : ISrvCustomerAssetService
{
    private readonly ErpDbContext _context;

    public SrvCustomerAssetService(ErpDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// pageNo is 1-based: with pageNo 3 and pageSize 20 the skip is 40, giving rows 41 to 60 in
    /// newest-first id order.
    /// </summary>
    public async Task<List<SrvCustomerAssetDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = BaseQuery(branchId);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            // A row matches if the trimmed term occurs in any of these five fields. A missing
            // customer or product simply fails that branch of the test.
            query = query.Where(x =>
                (x.SerialNumber != null && x.SerialNumber.Contains(term)) ||
                (x.AssetNumber != null && x.AssetNumber.Contains(term)) ||
                (x.Model != null && x.Model.Contains(term)) ||
                (x.Ledger != null && x.Ledger.LedgerName.Contains(term)) ||
                (x.Item != null && x.Item.ItemName.Contains(term)));
        }
        return await query.OrderByDescending(x => x.SrvCustomerAssetId).Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => Map(x)).ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        // Repeats BaseQuery's branch and deleted filters without the includes, since counting
        // needs no related names. The search filter below must stay identical to SearchAsync's, or
        // the total won't match the pages.
        var query = _context.SrvCustomerAssets.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var term = search.Trim();
            query = query.Where(x =>
                (x.SerialNumber != null && x.SerialNumber.Contains(term)) ||
                (x.AssetNumber != null && x.AssetNumber.Contains(term)) ||
                (x.Model != null && x.Model.Contains(term)) ||
                (x.Ledger != null && x.Ledger.LedgerName.Contains(term)) ||
                (x.Item != null && x.Item.ItemName.Contains(term)));
        }
        return await query.CountAsync();
    }

    /// <summary>
    /// Yields null when the id belongs to another branch or has been soft-deleted.
    /// </summary>
    public async Task<SrvCustomerAssetDto?> GetAsync(long id, long branchId) =>
        await BaseQuery(branchId).Where(x => x.SrvCustomerAssetId == id).Select(x => Map(x)).FirstOrDefaultAsync();

    /// <summary>
    /// Caps a customer's list at the 50 newest assets by id.
    /// </summary>
    public async Task<List<SrvCustomerAssetDto>> ForLedgerAsync(long branchId, long ledgerId) =>
        await BaseQuery(branchId).Where(x => x.LedgerId == ledgerId).OrderByDescending(x => x.SrvCustomerAssetId).Take(50).Select(x => Map(x)).ToListAsync();

    public async Task<SrvSaveResultDto> SaveAsync(SrvCustomerAssetEntryDto dto, long branchId, string user)
    {
        if (dto.LedgerId <= 0)
        {
            return Fail("Customer is required.");
        }
        if (dto.ItemId == null || dto.ItemId == 0)
        {
            return Fail("Product is required.");
        }
        if (!string.IsNullOrWhiteSpace(dto.SerialNumber) &&
            await _context.SrvCustomerAssets.AnyAsync(x => x.BranchId == branchId && x.SrvCustomerAssetId != dto.SrvCustomerAssetId && !x.IsDeleted && x.SerialNumber == dto.SerialNumber!.Trim()))
        {
            return Fail($"Serial number '{dto.SerialNumber}' already registered.");
        }
        // Existing rows are loaded with tracking so the assignments below are saved. UserCreated
        // is set only here, on creation.
        var entity = dto.SrvCustomerAssetId == 0
            ? new SrvCustomerAsset { BranchId = branchId, UserCreated = user }
            : await _context.SrvCustomerAssets.FirstOrDefaultAsync(x => x.SrvCustomerAssetId == dto.SrvCustomerAssetId && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null)
        {
            return Fail("Asset not found.");
        }

        entity.LedgerId = dto.LedgerId;
        entity.ItemId = dto.ItemId;
        entity.CategoryId = dto.CategoryId;
        entity.BrandId = dto.BrandId;
        entity.Model = dto.Model;
        entity.SerialNumber = dto.SerialNumber?.Trim();
        entity.AssetNumber = dto.AssetNumber;
        entity.PurchaseDate = dto.PurchaseDate;
        entity.PurchaseInvoiceNo = dto.PurchaseInvoiceNo;
        entity.WarrantyFrom = dto.WarrantyFrom;
        entity.WarrantyTo = dto.WarrantyTo;
        entity.AMCFrom = dto.AMCFrom;
        entity.AMCTo = dto.AMCTo;
        entity.InstallationDate = dto.InstallationDate;
        entity.Location = dto.Location;
        entity.AssetStatus = dto.AssetStatus;
        entity.Remarks = dto.Remarks;
        entity.UserModified = user;
        if (dto.SrvCustomerAssetId == 0)
        {
            // Only a new entity needs Add; an update is already tracked.
            _context.SrvCustomerAssets.Add(entity);
        }
        await _context.SaveChangesAsync();
        // On insert, EF Core fills the generated key during SaveChangesAsync, so the new id is
        // returned.
        return Ok(entity.SrvCustomerAssetId, "Asset saved.");
    }

    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        // A row that is already deleted is not found, so a second delete returns the failure
        // message.
        var entity = await _context.SrvCustomerAssets.FirstOrDefaultAsync(x => x.SrvCustomerAssetId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null)
        {
            return Fail("Asset not found.");
        }
        // Soft delete: the row stays in the table, and the IsDeleted filters in every query hide
        // it.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Asset deleted.");
    }

    private IQueryable<SrvCustomerAsset> BaseQuery(long branchId) => _context.SrvCustomerAssets.AsNoTracking()
        .Where(x => x.BranchId == branchId && !x.IsDeleted)
        .Include(x => x.Ledger)
        .Include(x => x.Item)
        .Include(x => x.Category)
        .Include(x => x.Brand);

    /// <summary>
    /// Each related name is null when its navigation is absent.
    /// </summary>
    private static SrvCustomerAssetDto Map(SrvCustomerAsset x) => new()
    {
        SrvCustomerAssetId = x.SrvCustomerAssetId,
        BranchId = x.BranchId,
        LedgerId = x.LedgerId,
        CustomerName = x.Ledger?.LedgerName,
        ItemId = x.ItemId,
        ItemName = x.Item?.ItemName,
        CategoryId = x.CategoryId,
        CategoryName = x.Category?.CategoryName,
        BrandId = x.BrandId,
        BrandName = x.Brand?.BrandName,
        Model = x.Model,
        SerialNumber = x.SerialNumber,
        AssetNumber = x.AssetNumber,
        PurchaseDate = x.PurchaseDate,
        PurchaseInvoiceNo = x.PurchaseInvoiceNo,
        WarrantyFrom = x.WarrantyFrom,
        WarrantyTo = x.WarrantyTo,
        AMCFrom = x.AMCFrom,
        AMCTo = x.AMCTo,
        InstallationDate = x.InstallationDate,
        Location = x.Location,
        AssetStatus = x.AssetStatus,
        Remarks = x.Remarks
    };

    private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
