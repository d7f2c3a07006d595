/*
 * Pages a query with 1-based page numbers: page 3 with size 20 skips 40 rows and takes 20.
 */
using System.Linq;

namespace IxneRex.Infrastructure.Repositories
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> Page<T>(this IQueryable<T> query, int page, int size)
        {
            return query.Skip((page - 1) * size).Take(size);
        }
    }
}
