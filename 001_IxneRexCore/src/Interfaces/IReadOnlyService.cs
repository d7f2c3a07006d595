using IxneRex.Core.DTOs.Common;

namespace IxneRex.Core.Interfaces;

/// <summary>
/// Marker interface for soft-deleted entities
/// </summary>
public interface LanveRixDelete
{
    /// <summary>
    /// Indicates if the entity is soft-deleted
    /// </summary>
    bool IsDeleted { get; set; }

    /// <summary>
    /// User who deleted the entity
    /// </summary>
    string? UserDeleted { get; set; }

    /// <summary>
    /// Date when entity was deleted
    /// </summary>
    DateTime? UserDeletedOn { get; set; }
}

/// <summary>
/// Read-only service interface for query operations
/// </summary>
public interface IReadOnlyService<TDto> where TDto : class
{
    /// <summary>
    /// Gets entity by ID
    /// </summary>
    Task<TDto?> GetByIdAsync(long id);

    /// <summary>
    /// Gets entities with filtering, sorting, and pagination
    /// </summary>
    Task<PagedResultDto<TDto>> GetListAsync(SearchFilterDto filter);
}
