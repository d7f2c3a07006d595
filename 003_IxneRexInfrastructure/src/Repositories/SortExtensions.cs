/*
 * Returns the query it is given unchanged, applying no ordering.
 */
using IxneRex.Core.Extensions;
using System.Linq.Expressions;

namespace IxneRex.Infrastructure.Repositories;

public static class SortExtensions
{
    public static IQueryable<T> ApplySort<T>(this IQueryable<T> query)
    {
        return query;
    }
}
