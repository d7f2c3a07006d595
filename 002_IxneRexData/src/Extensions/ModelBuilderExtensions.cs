using System.Linq.Expressions;
using IxneRex.Core.Entities.Common;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Extensions;

/// <summary>
/// Model-building helpers that ErpDbContext applies to every entity type.
/// </summary>
public static class ModelBuilderExtensions
{
    /// <summary>
    /// Gives every entity type deriving from BaseEntity a query filter that hides soft-deleted rows.
    /// Only root types get one, as EF Core requires.
    /// </summary>
    public static void ApplySoftDeleteQueryFilter(this ModelBuilder modelBuilder)
    {
        foreach (var entityType in modelBuilder.Model.GetEntityTypes()
                     .Where(t => typeof(BaseEntity).IsAssignableFrom(t.ClrType) && t.BaseType == null))
        {
            var parameter = Expression.Parameter(entityType.ClrType, "e");
            var isDeleted = Expression.Property(parameter, nameof(BaseEntity.IsDeleted));
            var filter = Expression.Lambda(Expression.Not(isDeleted), parameter);
            modelBuilder.Entity(entityType.ClrType).HasQueryFilter(filter);
        }
    }
}
