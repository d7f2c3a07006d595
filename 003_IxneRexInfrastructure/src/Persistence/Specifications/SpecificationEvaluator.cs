/*
 * Turns a query specification into an EF Core query by adding operators to the input in a fixed
 * order: optional removal of global query filters, the criteria filter, eager-load includes, one
 * sort, then skip/take paging. Nothing runs here; the caller executes the returned query.
 */
using IxneRex.Core.Specifications;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Persistence.Specifications;

public static class SpecificationEvaluator
{
    public static IQueryable<T> GetQuery<T>(
        IQueryable<T> inputQuery,
        IQuerySpecification<T> specification)
        where T : class
    {
        var query = inputQuery;

        if (specification.IgnoreQueryFilters)
        {
            query = query.IgnoreQueryFilters();
        }

        // 🔹 Apply Criteria (Filtering)
        if (specification.Criteria is not null)
        {
            query = query.Where(specification.Criteria);
        }

        // 🔹 Includes
        query = specification.Includes
            .Aggregate(query, (current, include) => current.Include(include));


        // 🔹 Sorting (ordering still uses OrderBy / OrderByDescending)
        if (specification.OrderBy is not null)
        {
            // OrderBy wins when both sort keys are set, and OrderByDescending is used only when
            // OrderBy is null.
            query = query.OrderBy(specification.OrderBy);
        }
        else if (specification.OrderByDescending is not null)
        {
            query = query.OrderByDescending(specification.OrderByDescending);
        }

        // 🔹 Pagination
        if (specification.IsPagingEnabled)
        {
            query = query.Skip(specification.Skip)
                         .Take(specification.Take);
        }

        return query;
    }
}
