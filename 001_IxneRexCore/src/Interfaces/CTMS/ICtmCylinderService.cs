using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Cylinder master; every call is branch-scoped, and a cylinder in another branch reads as not
/// found.
/// </summary>
public interface ICtmCylinderService
{
    /// <summary>
    /// SearchAsync and CountAsync must apply the same filter, or page counts drift from the rows
    /// shown.
    /// </summary>
    Task<List<CtmCylinderDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize);
    Task<int> CountAsync(long branchId, string? search);
    /// <summary>All cylinder ids matching the same search/filter as SearchAsync (no paging) - for
    /// "select all matching" on the cylinder master, which may span many pages.</summary>
    Task<List<long>> GetAllIdsMatchingSearchAsync(long branchId, string? search);
    Task<CtmCylinderDto?> GetAsync(long id, long branchId);
    /// <summary>
    /// Owner changes are refused unless canChangeOwner is true; callers grant it only to permitted
    /// users.
    /// </summary>
    Task<CtmSaveResultDto> SaveAsync(CtmCylinderEntryDto dto, long branchId, string user, bool canChangeOwner = false);
    Task<CtmSaveResultDto> DeleteAsync(long id, long branchId);
    /// <summary>Produce-only: swap a stocked-in cylinder's item before any movement.</summary>
    Task<CtmSaveResultDto> ChangeItemAsync(long cylinderId, long newItemId, long branchId, string user, string remarks);
    /// <summary>Scan lookup by QR code; null if not found or branch mismatch.</summary>
    Task<CtmCylinderDto?> FindByQrAsync(long branchId, string qr);
    /// <summary>Available cylinders for a given item in current stock (for outward selection).</summary>
    Task<List<CtmCylinderDto>> AvailableForOutwardAsync(long branchId, long itemId);
    /// <summary>Change a provisioned cylinder's status (e.g. scrap); advances the cylinder and its
    /// newest history row together. Produce-only.</summary>
    Task<CtmSaveResultDto> ChangeStatusAsync(long cylinderId, CtmCylinderStatus status, string? statusRef, long branchId, string user);
}
