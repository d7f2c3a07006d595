/*
 * Maps bill allocation rows for EF Core; each belongs to one voucher detail through
 * AccVoucherDetailId and carries a required reference number and an amount.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccVoucherBillAllocationConfiguration : IEntityTypeConfiguration<AccVoucherBillAllocation>
{
    public void Configure(EntityTypeBuilder<AccVoucherBillAllocation> b)
    {
        b.ToTable("AccVoucherBillAllocations");
        b.HasKey(x => x.AccVoucherBillAllocationId);

        b.Property(x => x.ReferenceNo).HasMaxLength(50).IsRequired();
        // Precision 18, 2 keeps two decimal places and at most 16 digits before the point.
        b.Property(x => x.Amount).HasPrecision(18, 2);

        // Not unique, so one detail may list the same reference number more than once.
        b.HasIndex(x => new { x.AccVoucherDetailId, x.ReferenceNo });

        // Deleting a voucher detail cascades to its bill allocations.
        b.HasOne<AccVoucherDetail>(x => x.VoucherDetail)
            .WithMany(d => d.BillAllocations)
            .HasForeignKey(x => x.AccVoucherDetailId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
