/*
 * Maps the component lines of a production entry to MfgProductionEntryDetails, with quantities,
 * batch and serial text, and Restrict references to items and units. The link to the parent entry
 * is set in the entry's configuration.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgProductionEntryDetailConfiguration : BaseConfiguration<MfgProductionEntryDetail>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgProductionEntryDetail> builder)
    {
        builder.ToTable("MfgProductionEntryDetails");

        builder.HasKey(x => x.MfgProductionEntryDetailId);
        builder.Property(x => x.RequiredQuantity).HasPrecision(18, 4);
        builder.Property(x => x.ConsumedQuantity).HasPrecision(18, 4);
        builder.Property(x => x.BatchNo).HasMaxLength(100);
        // Serial numbers share the 2000-character limit of the entry's finished-goods serial
        // column.
        builder.Property(x => x.SerialNumbers).HasMaxLength(2000);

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
