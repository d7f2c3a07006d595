/*
 * Maps voucher types for EF Core with a code unique within each branch, and links each type to the
 * vouchers that use it.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccVoucherTypeConfiguration : IEntityTypeConfiguration<AccVoucherType>
{
    public void Configure(EntityTypeBuilder<AccVoucherType> builder)
    {
        builder.HasKey(x => x.AccVoucherTypeId);
        builder.Property(x => x.VoucherTypeCode).HasMaxLength(20).IsRequired();
        builder.Property(x => x.VoucherTypeName).HasMaxLength(100).IsRequired();
        // Prefix and remarks are optional, limited to 20 and 500 characters.
        builder.Property(x => x.Prefix).HasMaxLength(20);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        builder.HasIndex(x => new { x.BranchId, x.VoucherTypeCode }).IsUnique();

        // Restrict blocks deleting a voucher type while any voucher uses it, unlike the cascade
        // from voucher to details.
        builder.HasMany(x => x.Vouchers)
            .WithOne(x => x.AccVoucherType)
            .HasForeignKey(x => x.AccVoucherTypeId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
