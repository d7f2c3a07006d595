/*
 * Paging is one-based: page 3 with size 20 skips 40 rows and takes 20.
 */
namespace IxneRex.Core.Extensions;

public static class QueryableExtensions
{
    public static IQueryable<T> Page<T>(this IQueryable<T> q, int page, int size) =>
        q.Skip((page - 1) * size).Take(size);
}
