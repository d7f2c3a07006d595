/*
 * Serves service-inward records for one branch: paged search and count, a single fetch with its
 * accessories and jobs, saving with ledger and asset checks, and soft deletion. Every query
 * filters on the branch id and skips soft-deleted rows, so a record from another branch behaves
 * the same as a missing one. Reads go through BaseQuery and the Map projections without change
 * tracking. SaveAsync loads tracked entities, may add a customer asset along with the inward, and
 * writes everything in one SaveChangesAsync call. Validation failures come back as a result object
 * with Success false and a message, not as exceptions.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service
{
    public class SrvServiceInwardService : ISrvServiceInwardService
    {
        /// <summary>
        /// One context serves every call on this instance, so entities that SaveAsync tracks or
        /// adds are written by its single SaveChangesAsync at the end.
        /// </summary>
        private readonly ErpDbContext _context;
        /// <summary>
        /// Issues the next service number for new inwards and the next asset number for assets
        /// created during a save.
        /// </summary>
        private readonly INumberSeriesService _numberSeriesService;

        public SrvServiceInwardService(ErpDbContext context, INumberSeriesService numberSeriesService)
        {
            _context = context;
            _numberSeriesService = numberSeriesService;
        }

        // ---------- Search / Get ----------
        public async Task<List<SrvServiceInwardDto>> SearchAsync(long branchId, SrvInwardStatus? status, string? search, int pageNo, int pageSize)
        {
            // BaseQuery already limits rows to the branch and drops soft-deleted ones, and it
            // includes the navigations that Map reads.
            var query = BaseQuery(branchId);

            // A null status means every status; the filter compares the enum values as integers.
            if (status.HasValue)
                query = query.Where(x => (int)x.Status == (int)status.Value);

            query = Matching(query, search);

            // Newest service date first, and pageNo counts from 1: with pageNo 3 and pageSize 20
            // the query skips 40 rows and returns rows 41 to 60.
            return await query
                .OrderByDescending(x => x.ServiceDate)
                .Skip((pageNo - 1) * pageSize)
                .Take(pageSize)
                .Select(x => Map(x))
                .ToListAsync();
        }

        public async Task<int> CountAsync(long branchId, SrvInwardStatus? status, string? search)
        {
            // Applies the same branch and deleted-row filter as BaseQuery but without its
            // includes, since counting needs no related data; its totals match what SearchAsync
            // pages through.
            var query = _context.SrvServiceInwards.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);

            if (status.HasValue)
                query = query.Where(x => (int)x.Status == (int)status.Value);

            query = Matching(query, search);

            return await query.CountAsync();
        }

        /// <summary>The search filter that SearchAsync and CountAsync share.</summary>
        private static IQueryable<SrvServiceInward> Matching(IQueryable<SrvServiceInward> query, string? search)
        {
            // A null, empty or whitespace-only search adds no filter. Otherwise the trimmed text
            // is matched as a substring against the service number, the customer name, the ledger
            // name, the mobile number and the serial number.
            if (string.IsNullOrWhiteSpace(search)) return query;
            var s = search.Trim();
            return query.Where(x =>
                x.ServiceNumber.Contains(s) ||
                (x.CustomerName != null && x.CustomerName.Contains(s)) ||
                (x.Ledger != null && x.Ledger.LedgerName.Contains(s)) ||
                (x.MobileNo != null && x.MobileNo.Contains(s)) ||
                (x.SerialNumber != null && x.SerialNumber.Contains(s)));
        }

        /// <summary>
        /// Returns null when the id is missing, belongs to another branch or is soft-deleted. The
        /// filtered Include loads only live accessories and their accessory rows, which
        /// MapWithChildren reads for names.
        /// </summary>
        public async Task<SrvServiceInwardDto?> GetAsync(long id, long branchId)
        {
            return await BaseQuery(branchId)
                .Include(x => x.Accessories.Where(a => !a.IsDeleted)).ThenInclude(a => a.Accessory)
                .Where(x => x.SrvServiceInwardId == id)
                .Select(x => MapWithChildren(x))
                .FirstOrDefaultAsync();
        }

        // ---------- Save ----------
        public async Task<SrvSaveResultDto> SaveAsync(SrvServiceInwardEntryDto dto, long branchId, string user)
        {
            // Treats a customer id of zero or below as no customer, so a placeholder value from
            // the form is not looked up.
            if (dto.SrvServiceCustomerId.HasValue && dto.SrvServiceCustomerId.Value <= 0)
                dto.SrvServiceCustomerId = null;

            if (dto.LedgerId <= 0)
                return Fail("Ledger account is required.");

            // The ledger must belong to this branch. Its group is loaded so the group name can be
            // checked; the ledger's contact details also fill any header fields left blank further
            // down.
            var ledger = await _context.AccLedgers
                .AsNoTracking()
                .Include(x => x.AccGroup)
                .FirstOrDefaultAsync(x => x.AccLedgerId == dto.LedgerId && x.BranchId == branchId);

            if (ledger == null)
                return Fail("Select a valid ledger account.");

            var groupName = ledger.AccGroup?.GroupName ?? "";
            // The check is case-insensitive and needs "Sundry" plus either "Debtor" or "Creditor"
            // in the group name. "Sundry Debtors" passes, while "Sundry Expenses" and a ledger
            // with no group, whose name is treated as empty, fail.
            var isDebtorOrCreditor =
                groupName.Contains("Sundry", StringComparison.OrdinalIgnoreCase) &&
                (groupName.Contains("Debtor", StringComparison.OrdinalIgnoreCase) ||
                 groupName.Contains("Creditor", StringComparison.OrdinalIgnoreCase));

            // Only new inwards are held to the debtor or creditor rule. An update accepts any
            // ledger of the branch.
            if (dto.SrvServiceInwardId == 0 && !isDebtorOrCreditor)
                return Fail("Select a ledger from Sundry Debtors or Sundry Creditors.");

            // Resolve the service customer (optional profile).
            SrvServiceCustomer? serviceCustomer = null;
            if (dto.SrvServiceCustomerId.HasValue && dto.SrvServiceCustomerId.Value > 0)
            {
                // If the id does not match a live customer in this branch, serviceCustomer stays
                // null and the inward is saved with no customer link, without any error.
                serviceCustomer = await _context.SrvServiceCustomers.AsNoTracking()
                    .FirstOrDefaultAsync(x => x.SrvServiceCustomerId == dto.SrvServiceCustomerId.Value && x.BranchId == branchId && !x.IsDeleted);
            }

            SrvServiceInward entity;
            if (dto.SrvServiceInwardId == 0)
            {
                entity = new SrvServiceInward { BranchId = branchId, UserCreated = user };
            }
            else
            {
                // The row is loaded with tracking so the property changes below are saved, and its
                // live accessories are loaded so they can be replaced further down.
                entity = await _context.SrvServiceInwards.Include(x => x.Accessories.Where(a => !a.IsDeleted))
                    .FirstOrDefaultAsync(x => x.SrvServiceInwardId == dto.SrvServiceInwardId && x.BranchId == branchId && !x.IsDeleted);
                if (entity == null) return Fail("Service inward not found.");
            }

            // ---- Asset link / auto-create ----
            SrvCustomerAsset? asset = null;
            // This path needs all three: the new-asset flag, an item and a non-blank serial. If
            // the flag is set but the item or serial is missing, control falls through to the
            // AssetId branch.
            if (dto.IsNewAsset && dto.ItemId.HasValue && !string.IsNullOrWhiteSpace(dto.SerialNumber))
            {
                // Serial numbers are matched after trimming, across all assets in the branch. An
                // existing asset with the same serial is reused instead of creating a second one.
                asset = await _context.SrvCustomerAssets.FirstOrDefaultAsync(x =>
                      x.BranchId == branchId && !x.IsDeleted &&
                      x.SerialNumber == dto.SerialNumber.Trim());
                if (asset == null)
                {
                    // The new asset takes its ledger and product details from the entry. It is
                    // only added to the context here, so it is written in the same
                    // SaveChangesAsync as the inward.
                    asset = new SrvCustomerAsset
                    {
                        BranchId = branchId,
                        LedgerId = dto.LedgerId,
                        ItemId = dto.ItemId,
                        CategoryId = dto.CategoryId,
                        BrandId = dto.BrandId,
                        Model = dto.Model,
                        SerialNumber = dto.SerialNumber.Trim(),
                        AssetNumber = await GenerateAssetNumberAsync(branchId),
                        Location = "Service Counter",
                        AssetStatus = SrvAssetStatus.Active,
                        UserCreated = user
                    };
                    _context.SrvCustomerAssets.Add(asset);
                }
                else if (asset.LedgerId != dto.LedgerId)
                {
                    // Reusing an asset by serial is refused when the asset belongs to another
                    // ledger, so one serial cannot move between accounts this way.
                    return Fail("An asset with this serial number is already registered under a different ledger account.");
                }
            }
            else if (dto.AssetId.HasValue)
            {
                // An explicit asset id must point to a live asset in this branch, and that asset
                // must belong to the chosen ledger.
                asset = await _context.SrvCustomerAssets.FirstOrDefaultAsync(x =>
                    x.SrvCustomerAssetId == dto.AssetId.Value && x.BranchId == branchId && !x.IsDeleted);
                if (asset == null)
                    return Fail("Please select a valid Customer Asset before saving the Inward.");

                // Block using the asset if the selected ledger allocation does not own the asset!
                if (asset.LedgerId != dto.LedgerId)
                    return Fail("The selected asset does not belong to the selected ledger account.");

                // Auto-fill missing product/serial/model details from the selected asset to prevent null violations
                if (dto.SerialNumber == null && asset.SerialNumber != null) dto.SerialNumber = asset.SerialNumber;
                if (dto.Model == null && asset.Model != null) dto.Model = asset.Model;
                // Item, category and brand are copied together, and only when the entry has no
                // item. An entry that already has an item keeps its own category and brand.
                if (!dto.ItemId.HasValue && asset.ItemId.HasValue)
                {
                    dto.ItemId = asset.ItemId;
                    dto.CategoryId = asset.CategoryId;
                    dto.BrandId = asset.BrandId;
                }
            }

            // ---- Header ----
            // Prefer the manually-entered values (joined text or autocomplete-matched),
            // falling back to the ledger master details when a field is left empty.
            entity.ServiceNumber = dto.ServiceNumber ?? entity.ServiceNumber;
            entity.ServiceDate = dto.ServiceDate;
            entity.LedgerId = dto.LedgerId;
            entity.SrvServiceCustomerId = serviceCustomer?.SrvServiceCustomerId;
            // The customer name comes from the linked service customer first. If there is none,
            // the entered name is used, and if that is blank the ledger name. The fields below
            // fall back straight from the entry to the ledger.
            entity.CustomerName = serviceCustomer?.CustomerName
                ?? (string.IsNullOrWhiteSpace(dto.CustomerName) ? (string?)ledger.LedgerName : dto.CustomerName);
            entity.ContactPerson = string.IsNullOrWhiteSpace(dto.ContactPerson) ? ledger.ContactPerson : dto.ContactPerson;
            entity.MobileNo = string.IsNullOrWhiteSpace(dto.MobileNo) ? ledger.MobileNo : dto.MobileNo;
            entity.CustomerEmail = string.IsNullOrWhiteSpace(dto.CustomerEmail) ? ledger.EmailId : dto.CustomerEmail;
            entity.CustomerCity = string.IsNullOrWhiteSpace(dto.CustomerCity) ? ledger.City : dto.CustomerCity;
            entity.CustomerPinCode = string.IsNullOrWhiteSpace(dto.CustomerPinCode) ? ledger.PinCode : dto.CustomerPinCode;

            var isNew = dto.SrvServiceInwardId == 0;

            // Setting the navigation instead of a key lets a newly created asset, which has no id
            // yet, be linked and inserted in the same save. AssetNumber is copied from the asset
            // so the inward keeps a readable reference.
            entity.Asset = asset;
            entity.IsNewAsset = dto.IsNewAsset;
            entity.ItemId = dto.ItemId;
            entity.CategoryId = dto.CategoryId;
            entity.BrandId = dto.BrandId;
            entity.Model = dto.Model;
            entity.SerialNumber = dto.SerialNumber;
            entity.AssetNumber = asset?.AssetNumber;
            entity.CoverageType = dto.CoverageType;
            entity.ActivityType = dto.ActivityType;
            entity.Priority = dto.Priority;
            entity.ExpectedDeliveryDate = dto.ExpectedDeliveryDate;
            entity.ComplaintId = dto.ComplaintId;
            entity.ComplaintDescription = dto.ComplaintDescription;
            entity.CustomerRemarks = dto.CustomerRemarks;
            entity.PhysicalCondition = dto.PhysicalCondition;
            entity.DamageDescription = dto.DamageDescription;
            entity.ReceivedBy = dto.ReceivedBy;
            entity.Remarks = dto.Remarks;
            // Both coverage flags are computed from the entry and the resolved asset, which may be
            // null, at every save rather than taken from the client.
            entity.IsWarrantyValid = CoverageEligibility.WarrantyValid(dto, asset);
            entity.IsAMCActive = CoverageEligibility.AMCActive(dto, asset);

            // New inwards always start as Received. They are added only after all header fields
            // are set, so the generated service number is the one that gets stored.
            if (isNew)
            {
                entity.Status = SrvInwardStatus.Received;
                entity.ServiceNumber = await GenerateServiceNumberAsync(branchId);
                _context.SrvServiceInwards.Add(entity);
            }

            // Accessories (replace)
            if (!isNew)
            {
                // On update the loaded live accessory rows are marked for removal and the
                // collection is emptied, so the entry's list fully replaces the old lines.
                _context.SrvServiceInwardAccessories.RemoveRange(entity.Accessories);
                entity.Accessories.Clear();
            }
            // Lines with no accessory, a non-positive accessory id or a zero quantity are skipped.
            // A null id fails the comparison, so Value is always present below. Repeated accessory
            // ids are kept as separate rows.
            foreach (var acc in dto.Accessories.Where(x => x.AccessoryId > 0 && x.Quantity > 0))
            {
                entity.Accessories.Add(new SrvServiceInwardAccessory
                {
                    AccessoryId = acc.AccessoryId!.Value,
                    Quantity = acc.Quantity,
                    Condition = acc.Condition,
                    Remarks = acc.Remarks,
                    UserCreated = user
                });
            }

            // One call writes any new asset, the inward and its accessory lines together, and
            // fills in the generated key that is returned next.
            await _context.SaveChangesAsync();
            return Ok(entity.SrvServiceInwardId, isNew ? "Service inward created." : "Service inward updated.");
        }

        // ---------- Delete ----------
        public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
        {
            // Tracked load so the soft-delete flags below are saved.
            var entity = await _context.SrvServiceInwards.FirstOrDefaultAsync(x =>
                   x.SrvServiceInwardId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return Fail("Service inward not found.");
            // Delivered inwards are kept. Any other status can be soft-deleted.
            if (entity.Status == SrvInwardStatus.Delivered)
                return Fail("A delivered inward cannot be deleted.");

            // The row stays in the table with IsDeleted set, which every query here filters out.
            // The time is local server time and the user is the fixed text SYSTEM.
            entity.IsDeleted = true;
            entity.DeletedOn = DateTime.Now;
            entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return Ok(null, "Service inward deleted.");
        }

        // ---------- helpers ----------
        private IQueryable<SrvServiceInward> BaseQuery(long branchId)
        {
            // The filtered Include brings only live jobs. Map still filters jobs again, so the
            // result stays correct when the collection comes from elsewhere.
            return _context.SrvServiceInwards.AsNoTracking()
                .Include(x => x.Ledger)
                .Include(x => x.Item)
                .Include(x => x.Complaint)
                .Include(x => x.Jobs.Where(j => !j.IsDeleted))
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
        }

        /// <summary>
        /// Customer name falls back to the ledger name when the stored name is null. Item and
        /// complaint names are null unless those navigations were loaded, as BaseQuery loads them.
        /// </summary>
        private static SrvServiceInwardDto Map(SrvServiceInward x) => new()
        {
            SrvServiceInwardId = x.SrvServiceInwardId,
            BranchId = x.BranchId,
            ServiceNumber = x.ServiceNumber,
            ServiceDate = x.ServiceDate,
            LedgerId = x.LedgerId,
            CustomerName = x.CustomerName ?? x.Ledger?.LedgerName,
            SrvServiceCustomerId = x.SrvServiceCustomerId,
            ContactPerson = x.ContactPerson,
            MobileNo = x.MobileNo,
            CustomerEmail = x.CustomerEmail,
            CustomerCity = x.CustomerCity,
            CustomerPinCode = x.CustomerPinCode,
            AssetId = x.AssetId,
            IsNewAsset = x.IsNewAsset,
            ItemId = x.ItemId,
            ItemName = x.Item?.ItemName,
            CategoryId = x.CategoryId,
            BrandId = x.BrandId,
            Model = x.Model,
            SerialNumber = x.SerialNumber,
            AssetNumber = x.AssetNumber,
            CoverageType = x.CoverageType,
            ActivityType = x.ActivityType,
            Priority = x.Priority,
            ExpectedDeliveryDate = x.ExpectedDeliveryDate,
            ComplaintId = x.ComplaintId,
            ComplaintName = x.Complaint?.ComplaintName,
            ComplaintDescription = x.ComplaintDescription,
            CustomerRemarks = x.CustomerRemarks,
            PhysicalCondition = x.PhysicalCondition,
            DamageDescription = x.DamageDescription,
            ReceivedBy = x.ReceivedBy,
            Remarks = x.Remarks,
            Status = x.Status,
            IsWarrantyValid = x.IsWarrantyValid,
            IsAMCActive = x.IsAMCActive,
            Jobs = x.Jobs.Where(j => !j.IsDeleted).Select(j => new SrvServiceJobDto
            {
                SrvServiceJobId = j.SrvServiceJobId,
                SrvServiceInwardId = j.SrvServiceInwardId,
                BranchId = j.BranchId,
                JobCardNumber = j.JobCardNumber,
                TechnicianId = j.TechnicianId,
                Status = j.Status,
            }).ToList()
        };

        /// <summary>
        /// Accessories are not in BaseQuery's includes; GetAsync includes them, with their
        /// accessory, for this mapping.
        /// </summary>
        private static SrvServiceInwardDto MapWithChildren(SrvServiceInward x)
        {
            // Accessory lines with no loaded accessory row get an empty name instead of null.
            var dto = Map(x);
            dto.Accessories = x.Accessories.Where(a => !a.IsDeleted).Select(a => new SrvServiceInwardAccessoryDto
            {
                SrvServiceInwardAccessoryId = a.SrvServiceInwardAccessoryId,
                AccessoryId = a.AccessoryId,
                AccessoryName = a.Accessory != null ? a.Accessory.AccessoryName : "",
                Quantity = a.Quantity,
                Condition = a.Condition,
                Remarks = a.Remarks
            }).ToList();
            dto.Jobs = x.Jobs.Where(j => !j.IsDeleted).Select(j => new SrvServiceJobDto
            {
                SrvServiceJobId = j.SrvServiceJobId,
                SrvServiceInwardId = j.SrvServiceInwardId,
                BranchId = j.BranchId,
                JobCardNumber = j.JobCardNumber,
                TechnicianId = j.TechnicianId,
                Status = j.Status,
            }).ToList();
            return dto;
        }

        /// <summary>
        /// Inward and asset numbers come from separate series, keyed INWARD and ASSET under module
        /// SRV, with prefixes SRV- and AST- respectively.
        /// </summary>
        private async Task<string> GenerateServiceNumberAsync(long branchId)
            => await _numberSeriesService.GenerateOrCreateAsync(branchId, "SRV", "INWARD", "Service Inward", 6, "SRV-");

        private async Task<string> GenerateAssetNumberAsync(long branchId)
            => await _numberSeriesService.GenerateOrCreateAsync(branchId, "SRV", "ASSET", "Customer Asset", 6, "AST-");

        private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
        /// <summary>
        /// Failure results leave Id unset. Ok accepts a null id, as DeleteAsync uses it.
        /// </summary>
        private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
    }
}
