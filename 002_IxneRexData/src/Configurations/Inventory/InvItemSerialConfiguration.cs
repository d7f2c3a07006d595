/*
 * Maps item serials to InvItemSerials with a required SerialNo and three optional alternative
 * identifiers, each kept unique within a branch. Each serial points at its item, godown, location
 * and rack, all under Restrict. The item exposes its serials through its Serials collection, and
 * serial transactions hang from each serial in turn.
 */
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvItemSerialConfiguration : IEntityTypeConfiguration<InvItemSerial>
{
    public void Configure(EntityTypeBuilder<InvItemSerial> builder)
    {
        builder.ToTable("InvItemSerials");
        builder.HasKey(x => x.InvItemSerialId);

        builder.Property(x => x.SerialNo).HasMaxLength(150).IsRequired();
        builder.Property(x => x.ManufacturerSerialNo).HasMaxLength(150);
        builder.Property(x => x.InternalSerialNo).HasMaxLength(150);
        builder.Property(x => x.SerialBarcode).HasMaxLength(150);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // No filter is needed here because SerialNo is required. The same SerialNo may appear in
        // different branches but only once per BranchId.
        builder.HasIndex(x => new { x.BranchId, x.SerialNo }).IsUnique();
        // The filter is raw SQL with bracketed column names and keeps rows with a null
        // ManufacturerSerialNo out of the index. Any number of serials in a branch may therefore
        // lack this value, while a non-null value still cannot repeat there. The next two indexes
        // follow the same pattern.
        builder.HasIndex(x => new { x.BranchId, x.ManufacturerSerialNo }).IsUnique().HasFilter("[ManufacturerSerialNo] IS NOT NULL");
        builder.HasIndex(x => new { x.BranchId, x.InternalSerialNo }).IsUnique().HasFilter("[InternalSerialNo] IS NOT NULL");
        builder.HasIndex(x => new { x.BranchId, x.SerialBarcode }).IsUnique().HasFilter("[SerialBarcode] IS NOT NULL");
        builder.HasIndex(x => new { x.BranchId, x.InvItemId, x.Status });

        builder.HasOne<InvItem>(x => x.Item)
            .WithMany(x => x.Serials)
            .HasForeignKey(x => x.InvItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvGodown>(x => x.Godown)
            .WithMany()
            .HasForeignKey(x => x.InvGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvLocation>(x => x.Location)
            .WithMany()
            .HasForeignKey(x => x.InvLocationId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvRack>(x => x.Rack)
            .WithMany()
            .HasForeignKey(x => x.InvRackId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
