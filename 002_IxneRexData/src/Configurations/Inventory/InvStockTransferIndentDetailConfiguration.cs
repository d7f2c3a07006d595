/*
 * Maps indent lines to InvStockTransferIndentDetails and stores five quantity columns at four
 * decimal places. Each line is linked to its indent, item, unit and a specific item serial.
 */
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvStockTransferIndentDetailConfiguration : IEntityTypeConfiguration<InvStockTransferIndentDetail>
{
    public void Configure(EntityTypeBuilder<InvStockTransferIndentDetail> builder)
    {
        builder.ToTable("InvStockTransferIndentDetails");
        builder.HasKey(x => x.InvStockTransferIndentDetailId);

        // Precision 18,4 allows up to 14 digits before the point, so 12345678901234.5678 fits, but
        // a value needing a fifth decimal place cannot be held exactly.
        builder.Property(x => x.RequestedQuantity).HasPrecision(18, 4);
        builder.Property(x => x.ApprovedQuantity).HasPrecision(18, 4);
        builder.Property(x => x.TransferredQuantity).HasPrecision(18, 4);
        builder.Property(x => x.ReceivedQuantity).HasPrecision(18, 4);
        builder.Property(x => x.CancelledQuantity).HasPrecision(18, 4);
        builder.Property(x => x.RequestedSerialNo).HasMaxLength(150);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        builder.HasIndex(x => new { x.InvStockTransferIndentId, x.InvItemId });

        // Cascade is the only delete rule here that removes dependents: deleting an indent deletes
        // its detail lines. The item, unit and serial below are Restrict and cannot be deleted
        // while a line refers to them.
        builder.HasOne<InvStockTransferIndent>(x => x.Indent)
            .WithMany(x => x.Details)
            .HasForeignKey(x => x.InvStockTransferIndentId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne<InvItem>(x => x.Item)
            .WithMany()
            .HasForeignKey(x => x.InvItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvUnit>(x => x.Unit)
            .WithMany()
            .HasForeignKey(x => x.InvUnitId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvItemSerial>(x => x.ItemSerial)
            .WithMany()
            .HasForeignKey(x => x.InvItemSerialId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
