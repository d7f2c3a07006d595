/*
 * Maps plan component lines to MfgProductionPlanDetails with four quantity columns and Restrict
 * references to inventory items and units. The link to the parent plan is set in the plan's
 * configuration.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgProductionPlanDetailConfiguration : BaseConfiguration<MfgProductionPlanDetail>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgProductionPlanDetail> builder)
    {
        builder.ToTable("MfgProductionPlanDetails");

        builder.HasKey(x => x.MfgProductionPlanDetailId);
        // All four quantities use precision 18 and scale 4: up to 14 digits before the point and 4
        // after.
        builder.Property(x => x.RequiredQuantity).HasPrecision(18, 4);
        builder.Property(x => x.AvailableQuantity).HasPrecision(18, 4);
        builder.Property(x => x.OpenPurchaseQuantity).HasPrecision(18, 4);
        builder.Property(x => x.ShortageQuantity).HasPrecision(18, 4);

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
