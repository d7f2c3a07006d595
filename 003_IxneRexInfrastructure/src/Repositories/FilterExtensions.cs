/*
 * Returns the query it is given unchanged, adding no filter operator.
 */
using System.Linq.Expressions;
using IxneRex.Core.Extensions;

namespace IxneRex.Infrastructure.Repositories;

public static class FilterExtensions
{
    public static IQueryable<T> ApplyFilter<T>(this IQueryable<T> query)
    {
        return query;
    }
}
