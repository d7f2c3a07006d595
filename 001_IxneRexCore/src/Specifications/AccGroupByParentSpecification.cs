using System.Linq.Expressions;
using IxneRex.Core.Entities.Accounts;

namespace IxneRex.Core.Specifications;

/// <summary>
/// The child groups of one parent, highest code first, so the first row holds the last counter
/// used under that parent. With includeDeleted the soft-deleted children count too, since the
/// unique index on the code still holds their codes.
/// </summary>
public class AccGroupByParentSpecification : IQuerySpecification<AccGroup>
{
    public AccGroupByParentSpecification(long parentGroupId, bool includeDeleted = false)
    {
        Criteria = x => x.ParentGroupId == parentGroupId;
        OrderByDescending = x => x.GroupCode;
        IgnoreQueryFilters = includeDeleted;
    }

    public Expression<Func<AccGroup, bool>> Criteria { get; }
    public List<Expression<Func<AccGroup, object>>> Includes { get; } = new();
    public Expression<Func<AccGroup, object>>? OrderBy => null;
    public Expression<Func<AccGroup, object>>? OrderByDescending { get; }
    public int Skip => 0;
    public int Take => 0;
    public bool IsPagingEnabled => false;
    public bool IgnoreQueryFilters { get; }
}
