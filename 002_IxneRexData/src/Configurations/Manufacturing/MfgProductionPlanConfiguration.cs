/*
 * Maps production plans to the MfgProductionPlans table, referencing a finished item, a BOM, and
 * source and destination godowns with Restrict, so none can be deleted while a plan uses it. Plan
 * detail lines cascade with their plan, and production entries reference plans from their own
 * configuration.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgProductionPlanConfiguration : BaseConfiguration<MfgProductionPlan>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgProductionPlan> builder)
    {
        builder.ToTable("MfgProductionPlans");

        builder.HasKey(x => x.MfgProductionPlanId);
        // Required and capped at 30 characters, the same limit as production entry numbers.
        builder.Property(x => x.PlanNo).HasMaxLength(30).IsRequired();
        builder.Property(x => x.PlanQuantity).HasPrecision(18, 4);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // Plan numbers may repeat across branches but not within one.
        builder.HasIndex(x => new { x.BranchId, x.PlanNo }).IsUnique();
        builder.HasIndex(x => new { x.BranchId, x.Status });

        builder.HasOne<Core.Entities.Inventory.InvItem>(x => x.FinishedItem)
            .WithMany()
            .HasForeignKey(x => x.FinishedItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<MfgBom>(x => x.Bom)
            .WithMany()
            .HasForeignKey(x => x.MfgBomId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.SourceGodown)
            .WithMany()
            .HasForeignKey(x => x.SourceGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.DestinationGodown)
            .WithMany()
            .HasForeignKey(x => x.DestinationGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        // Deleting a plan removes its detail rows, but Restrict on production entries still blocks
        // deleting a plan they reference.
        builder.HasMany<MfgProductionPlanDetail>(x => x.Details)
            .WithOne(x => x.Plan)
            .HasForeignKey(x => x.MfgProductionPlanId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
