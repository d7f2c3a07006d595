/*
 * Read-only repository that runs query specifications against a non-tracking set of the entity.
 * Every method builds a fresh query from Query(), passes it through SpecificationEvaluator and
 * runs it with one EF Core terminal call. The context does not track the entities returned, so
 * edits made to them are not saved by a later SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.Specifications;
using IxneRex.Infrastructure.Persistence.Specifications;
using System.Linq;
using System.Linq.Expressions;

namespace IxneRex.Infrastructure.Repositories;

public class ReadRepository<TEntity> where TEntity : class
{
    protected readonly DbContext Context;

    public ReadRepository(DbContext context)
    {
        Context = context;
    }

    public IQueryable<TEntity> Query() => Context.Set<TEntity>().AsNoTracking();

    public async Task<IReadOnlyList<TEntity>> ListAsync(IQuerySpecification<TEntity> specification)
        => await SpecificationEvaluator.GetQuery(Query(), specification).ToListAsync();

    public async Task<TEntity?> FirstOrDefaultAsync(IQuerySpecification<TEntity> specification)
        => await SpecificationEvaluator.GetQuery(Query(), specification).FirstOrDefaultAsync();

    public async Task<int> CountAsync(IQuerySpecification<TEntity> specification)
        => await SpecificationEvaluator.GetQuery(Query(), specification).CountAsync();

    public async Task<bool> AnyAsync(IQuerySpecification<TEntity> specification)
        => await SpecificationEvaluator.GetQuery(Query(), specification).AnyAsync();
}
