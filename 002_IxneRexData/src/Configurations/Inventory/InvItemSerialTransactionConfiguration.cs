/*
 * Maps serial history rows to InvItemSerialTransactions. Each row hangs from its InvItemSerial
 * through that serial's Transactions collection and also references its item, with deletes of both
 * restricted.
 */
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvItemSerialTransactionConfiguration : IEntityTypeConfiguration<InvItemSerialTransaction>
{
    public void Configure(EntityTypeBuilder<InvItemSerialTransaction> builder)
    {
        builder.ToTable("InvItemSerialTransactions");
        builder.HasKey(x => x.InvItemSerialTransactionId);

        builder.Property(x => x.ReferenceNo).HasMaxLength(100);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // Lets a serial's history be read in date order. The next index finds the rows written for
        // one voucher or one voucher line.
        builder.HasIndex(x => new { x.InvItemSerialId, x.TransactionDate });
        builder.HasIndex(x => new { x.VoucherId, x.VoucherDetailId });

        builder.HasOne<InvItemSerial>(x => x.ItemSerial)
            .WithMany(x => x.Transactions)
            .HasForeignKey(x => x.InvItemSerialId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvItem>(x => x.Item)
            .WithMany()
            .HasForeignKey(x => x.InvItemId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
