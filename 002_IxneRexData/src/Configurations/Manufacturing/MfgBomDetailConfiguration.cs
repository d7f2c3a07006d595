/*
 * Maps bill-of-materials component lines to the MfgBomDetails table, with decimal scales, a
 * remarks limit, a lookup index, and item and unit references that block deleting anything a line
 * still uses.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgBomDetailConfiguration : BaseConfiguration<MfgBomDetail>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgBomDetail> builder)
    {
        builder.ToTable("MfgBomDetails");

        builder.HasKey(x => x.MfgBomDetailId);
        // Scale 4 stores quantities like 0.0025; precision 18 leaves 14 digits before the point.
        builder.Property(x => x.Quantity).HasPrecision(18, 4);
        builder.Property(x => x.ScrapPercent).HasPrecision(18, 2);
        builder.Property(x => x.Remarks).HasMaxLength(300);

        // Not unique, so one BOM may list the same component twice.
        builder.HasIndex(x => new { x.MfgBomId, x.ComponentItemId });

        builder.HasOne<Core.Entities.Inventory.InvItem>(x => x.ComponentItem)
            .WithMany()
            .HasForeignKey(x => x.ComponentItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvUnit>(x => x.Unit)
            .WithMany()
            .HasForeignKey(x => x.InvUnitId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
