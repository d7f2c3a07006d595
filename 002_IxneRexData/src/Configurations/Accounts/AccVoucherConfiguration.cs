/*
 * Maps voucher headers for EF Core: voucher numbers are unique within a branch, totals keep two
 * decimals, and deleting a voucher also deletes its detail lines.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccVoucherConfiguration : IEntityTypeConfiguration<AccVoucher>
{
    public void Configure(EntityTypeBuilder<AccVoucher> builder)
    {
        // No ToTable call, so the table name comes from EF Core convention.
        builder.HasKey(x => x.AccVoucherId);
        builder.Property(x => x.VoucherNo).HasMaxLength(30).IsRequired();
        builder.Property(x => x.ReferenceNo).HasMaxLength(50);
        builder.Property(x => x.Narration).HasMaxLength(1000);
        builder.Property(x => x.TotalDebit).HasPrecision(18, 2);
        builder.Property(x => x.TotalCredit).HasPrecision(18, 2);
        builder.Property(x => x.CancelReason).HasMaxLength(500);

        builder.HasIndex(x => new { x.BranchId, x.VoucherNo }).IsUnique();
        // Not unique, so many vouchers in one branch may share a date.
        builder.HasIndex(x => new { x.BranchId, x.VoucherDate });

        // Cascade means the details never outlive their voucher.
        builder.HasMany(x => x.Details)
            .WithOne(x => x.AccVoucher)
            .HasForeignKey(x => x.AccVoucherId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
