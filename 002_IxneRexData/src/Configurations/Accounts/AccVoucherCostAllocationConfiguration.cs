/*
 * Maps cost allocation rows for EF Core; each hangs off one voucher detail and references a cost
 * centre and a budget.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccVoucherCostAllocationConfiguration : IEntityTypeConfiguration<AccVoucherCostAllocation>
{
    public void Configure(EntityTypeBuilder<AccVoucherCostAllocation> b)
    {
        b.ToTable("AccVoucherCostAllocations");
        b.HasKey(x => x.AccVoucherCostAllocationId);

        // Two decimal places, with at most 16 digits before the point.
        b.Property(x => x.Amount).HasPrecision(18, 2);

        b.HasIndex(x => x.AccVoucherDetailId);

        // Deleting the voucher detail cascades to its cost allocations.
        b.HasOne<AccVoucherDetail>(x => x.VoucherDetail)
            .WithMany(d => d.CostAllocations)
            .HasForeignKey(x => x.AccVoucherDetailId)
            .OnDelete(DeleteBehavior.Cascade);

        // Restricted, so a cost centre still referenced by any allocation cannot be deleted.
        b.HasOne<AccCostCentre>(x => x.CostCentre)
            .WithMany()
            .HasForeignKey(x => x.AccCostCentreId)
            .OnDelete(DeleteBehavior.Restrict);

        // Likewise restricted, so a referenced budget cannot be deleted.
        b.HasOne<AccBudget>(x => x.Budget)
            .WithMany()
            .HasForeignKey(x => x.AccBudgetId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
