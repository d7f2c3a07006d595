/*
 * Manages account groups held in a parent-child tree. GetListAsync loads every group through
 * ReadService, filters by search text in memory, flattens the matches into depth-first order with
 * a level on each row, and then pages that list. A new group's code is the parent's code plus a
 * counter padded to three digits. GenerateGroupCodeAsync and CreateAsync each compute that code
 * the same way, and CreateAsync refuses to create a root group. Deletion is a soft delete: the
 * group is flagged and written back through WriteService.UpdateAsync.
 */
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.DTOs.Common;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Models.Shared;
using IxneRex.Core.Specifications;

namespace IxneRex.Core.Services;

public class AccGroupService : IAccGroupService
{
    public AccGroupService(
        IReadService<AccGroup> readService,
        IWriteService<AccGroup> writeService)
    {
        ReadService = readService;
        WriteService = writeService;
    }

    public IReadService<AccGroup> ReadService { get; }

    public IWriteService<AccGroup> WriteService { get; }

    public async Task<PagedResultDto<AccGroupDto>> GetListAsync(SearchFilterDto filter)
    {
        // Loads every group, then does the search, tree building and paging in memory. ToList
        // gives the later filter and the dictionary one materialised list to work on.
        var groups = (await ReadService.GetAllAsync()).ToList();

        // Blank or whitespace search text skips filtering. Matching ignores case and looks at code
        // or name, so "cash" matches a group named "Petty Cash".
        if (!string.IsNullOrWhiteSpace(filter.SearchText))
        {
            var search = filter.SearchText.Trim();

            groups = groups
                .Where(x =>
                    x.GroupCode.Contains(search, StringComparison.OrdinalIgnoreCase) ||
                    x.GroupName.Contains(search, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        // Counted after filtering but before paging, so TotalCount is the number of matching
        // groups, not the number of rows on this page.
        var totalCount = groups.Count;

        // Holds only the filtered groups, and ToDictionary throws if two of them share an
        // AccGroupId. A null ParentGroupId is looked up under key 0, so such a group is a root
        // unless a group with id 0 is present.
        var lookup = groups.ToDictionary(x => x.AccGroupId);

        var result = new List<AccGroupDto>();

        void BuildTree(long? parentId, int level)
        {
            // The walk starts (parentId null) from every group whose parent is not in the filtered
            // set: the roots, and each search hit whose parent did not match, at level 0. So every
            // counted group is listed once.
            foreach (var group in groups
                .Where(x => parentId == null ? !lookup.ContainsKey(x.ParentGroupId ?? 0) : x.ParentGroupId == parentId)
                .OrderBy(x => x.GroupCode))
            {
                // The parent is searched for only among the filtered groups, so a search hit whose
                // parent did not match gets an empty ParentGroupName.
                lookup.TryGetValue(group.ParentGroupId ?? 0, out var parent);

                result.Add(new AccGroupDto
                {
                    Id = group.AccGroupId,
                    GroupCode = group.GroupCode,
                    GroupName = group.GroupName,
                    ParentGroupId = group.ParentGroupId,
                    ParentGroupName = parent?.GroupName ?? string.Empty,
                    IsActive = group.IsActive,
                    Level = level
                });

                // Depth-first: a group's children follow it directly, before its next sibling.
                // Roots 10 and 20, where 10 has child 10001, list as 10, 10001, 20 with levels 0,
                // 1, 0.
                BuildTree(group.AccGroupId, level + 1);
            }
        }

        BuildTree(null, 0);

        // Paging runs over the flattened tree. PageNo is 1-based, so page 2 with size 20 skips 20
        // rows.
        var items = result
            .Skip((filter.PageNo - 1) * filter.PageSize)
            .Take(filter.PageSize)
            .ToList();

        return new PagedResultDto<AccGroupDto>
        {
            Items = items,
            TotalCount = totalCount,
            PageNo = filter.PageNo,
            PageSize = filter.PageSize
        };
    }

    public Task<AccGroupEditDto> GetCreateModelAsync()
    {
        // Only IsActive gets a default here; every other field keeps the value AccGroupEditDto
        // itself gives it.
        return Task.FromResult(new AccGroupEditDto
        {
            IsActive = true
        });
    }

    public async Task<string> GenerateGroupCodeAsync(long parentGroupId)
    {
        var parent = await ReadService.GetByIdAsync(parentGroupId)
                     ?? throw new Exception("Parent group not found.");

        // Takes the first row that AccGroupByParentSpecification returns, with deleted children
        // included, and reads the counter from its code. The next code is right only if that row
        // carries the highest counter in use.
        var lastChild = (await ReadService.ListAsync(new AccGroupByParentSpecification(parentGroupId, includeDeleted: true)))
            .FirstOrDefault();

        if (lastChild == null)
            return parent.GroupCode + "001";

        // The counter is the part of the child's code that follows the parent's code. Parent "10"
        // with last child "10007" gives 7, and the result is "10008". A suffix that is not a
        // number makes int.Parse throw, and counter 1000 formats to four digits.
        var lastCounter = int.Parse(
            lastChild.GroupCode[parent.GroupCode.Length..]);

        var nextCounter = lastCounter + 1;

        return parent.GroupCode + nextCounter.ToString("000");
    }

    public async Task<long> CreateAsync(
        AccGroupEditDto dto,
        long branchId,
        string userName)
    {
        string generatedCode;

        // Repeats GenerateGroupCodeAsync's derivation inline, so the two must change together or
        // they will return different codes for the same parent.
        if (dto.ParentGroupId.HasValue)
        {
            var parent = await ReadService.GetByIdAsync(dto.ParentGroupId.Value)
                         ?? throw new Exception("Parent group not found.");

            var lastChild = (await ReadService.ListAsync(
                    new AccGroupByParentSpecification(dto.ParentGroupId.Value, includeDeleted: true)))
                .FirstOrDefault();

            if (lastChild == null)
            {
                generatedCode = parent.GroupCode + "001";
            }
            else
            {
                var lastCounter = int.Parse(
                    lastChild.GroupCode[parent.GroupCode.Length..]);

                var nextCounter = lastCounter + 1;

                generatedCode = parent.GroupCode +
                                nextCounter.ToString("000");
            }
        }
        else
        {
            // A missing ParentGroupId is rejected, so every group created here sits under an
            // existing group.
            throw new Exception("Root group creation is not allowed.");
        }

        // FullPath gets the same value as GroupCode. Every Allow flag is set and IsSystem is
        // false, so DeleteAsync will accept these groups later. DateTime.Now records local time.
        var entity = new AccGroup
        {
            BranchId = branchId,
            GroupCode = generatedCode,
            FullPath = generatedCode,
            GroupName = dto.GroupName.Trim(),
            ParentGroupId = dto.ParentGroupId,
            Remarks = dto.Remarks,
            IsActive = dto.IsActive,
            AllowChildGroup = true,
            AllowDelete = true,
            AllowEdit = true,
            AllowLedger = true,
            IsSystem = false,
            UserCreated = userName,
            UserCreatedOn = DateTime.Now
        };

        await WriteService.AddAsync(entity);

        // The returned id is read from the entity after AddAsync has run.
        return entity.AccGroupId;
    }

    public async Task<AccGroupEditDto?> GetEditByIdAsync(long id)
    {
        // Matches the id in memory over all groups. An unknown id returns null here, while
        // UpdateAsync throws for the same case.
        var entity = (await ReadService.GetAllAsync())
            .FirstOrDefault(x => x.AccGroupId == id);

        if (entity == null)
            return null;

        return new AccGroupEditDto
        {
            AccGroupId = entity.AccGroupId,
            GroupCode = entity.GroupCode,
            GroupName = entity.GroupName,
            ParentGroupId = entity.ParentGroupId,
            Remarks = entity.Remarks,
            IsActive = entity.IsActive
        };
    }

    public async Task UpdateAsync(AccGroupEditDto dto, string userName)
    {
        var entity = await ReadService.GetByIdAsync(dto.AccGroupId)
                     ?? throw new Exception("Account Group not found.");

        // Unlike CreateAsync, the code is taken from the DTO as typed (trimmed) and not
        // regenerated. The parent can also change here, and no other group is modified.
        entity.GroupCode = dto.GroupCode.Trim();
        entity.GroupName = dto.GroupName.Trim();
        entity.ParentGroupId = dto.ParentGroupId;
        entity.Remarks = dto.Remarks;
        entity.IsActive = dto.IsActive;
        entity.UserModified = userName;
        entity.UserModifiedOn = DateTime.Now;

        await WriteService.UpdateAsync(entity);
    }

    public async Task<bool> DeleteAsync(long id)
    {
        var entity = await ReadService.GetByIdAsync(id)
                     ?? throw new Exception("Account Group not found.");

        // IsSystem is checked before AllowDelete, so a system group always gets the system-group
        // message.
        if (entity.IsSystem)
            throw new Exception("System Account Group cannot be deleted.");

        if (!entity.AllowDelete)
            throw new Exception("This Account Group cannot be deleted.");

        // The row is only flagged, then written back with UpdateAsync instead of
        // WriteService.DeleteAsync, so it stays in the store.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "System";

        await WriteService.UpdateAsync(entity);

        return true;
    }

    public async Task<List<LookupItem>> GetLookupAsync()
    {
        // Returns groups that are active and allow child groups, ordered by name, as id and text
        // pairs.
        return (await ReadService.GetAllAsync())
            .Where(x => x.IsActive
                        && x.AllowChildGroup)
            .OrderBy(x => x.GroupName)
            .Select(x => new LookupItem
            {
                Id = x.AccGroupId,
                Text = x.GroupName
            })
            .ToList();
    }
}
