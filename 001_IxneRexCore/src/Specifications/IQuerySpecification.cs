using System.Linq.Expressions;

namespace IxneRex.Core.Specifications
{
    /// <summary>
    /// Describes one query: filter, includes, sort order and paging.
    /// </summary>
    public interface IQuerySpecification<T>
    {
        Expression<Func<T, bool>> Criteria { get; }
        List<Expression<Func<T, object>>> Includes { get; }
        Expression<Func<T, object>>? OrderBy { get; }
        Expression<Func<T, object>>? OrderByDescending { get; }
        /// <summary>
        /// Skip and Take are meant to be used only when IsPagingEnabled is true.
        /// </summary>
        int Skip { get; }
        int Take { get; }
        bool IsPagingEnabled { get; }
        /// <summary>
        /// True to read soft-deleted rows as well (the soft-delete query filter is ignored).
        /// </summary>
        bool IgnoreQueryFilters => false;
    }
}
