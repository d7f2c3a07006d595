/*
 * Maps production entries to the MfgProductionEntries table with their quantity, cost and
 * traceability columns. Each entry points to a plan, a BOM, a finished item and its unit, and
 * source and destination godowns. All of these use Restrict, so those rows cannot be deleted while
 * entries use them. Detail lines belong to the entry through a cascade relationship, and the
 * entry's Details collection and each detail's Entry navigation form one relationship.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgProductionEntryConfiguration : BaseConfiguration<MfgProductionEntry>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgProductionEntry> builder)
    {
        builder.ToTable("MfgProductionEntries");

        builder.HasKey(x => x.MfgProductionEntryId);
        builder.Property(x => x.ProductionNo).HasMaxLength(30).IsRequired();
        // Quantity keeps 4 decimal places, while the cost columns that follow keep only 2.
        builder.Property(x => x.ProductionQuantity).HasPrecision(18, 4);
        builder.Property(x => x.MaterialCost).HasPrecision(18, 2);
        builder.Property(x => x.LabourCost).HasPrecision(18, 2);
        builder.Property(x => x.OverheadCost).HasPrecision(18, 2);
        builder.Property(x => x.TotalCost).HasPrecision(18, 2);
        builder.Property(x => x.FinishedGoodsBatchNo).HasMaxLength(100);
        builder.Property(x => x.FinishedGoodsSerialNumbers).HasMaxLength(2000);
        builder.Property(x => x.Remarks).HasMaxLength(500);
        builder.Property(x => x.CancelledBy).HasMaxLength(256);

        // Production numbers are unique within a branch only; two branches may both use the same
        // number.
        builder.HasIndex(x => new { x.BranchId, x.ProductionNo }).IsUnique();
        // This index is not unique and serves lookups by branch and status.
        builder.HasIndex(x => new { x.BranchId, x.Status });

        // A plan referenced by any entry cannot be deleted.
        builder.HasOne<MfgProductionPlan>(x => x.Plan)
            .WithMany()
            .HasForeignKey(x => x.MfgProductionPlanId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvItem>(x => x.FinishedItem)
            .WithMany()
            .HasForeignKey(x => x.FinishedItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<MfgBom>(x => x.Bom)
            .WithMany()
            .HasForeignKey(x => x.MfgBomId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvUnit>(x => x.FinishedItemUnit)
            .WithMany()
            .HasForeignKey(x => x.FinishedItemUnitId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.SourceGodown)
            .WithMany()
            .HasForeignKey(x => x.SourceGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.DestinationGodown)
            .WithMany()
            .HasForeignKey(x => x.DestinationGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        // Deleting an entry deletes its detail rows too, unlike every other relationship in this
        // file.
        builder.HasMany<MfgProductionEntryDetail>(x => x.Details)
            .WithOne(x => x.Entry)
            .HasForeignKey(x => x.MfgProductionEntryId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
