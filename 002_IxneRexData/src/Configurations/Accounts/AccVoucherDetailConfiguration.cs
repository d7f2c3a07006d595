/*
 * Maps voucher detail lines for EF Core, with debit and credit at two decimals and links to a
 * ledger and to a cost centre.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccVoucherDetailConfiguration : IEntityTypeConfiguration<AccVoucherDetail>
{
    public void Configure(EntityTypeBuilder<AccVoucherDetail> builder)
    {
        builder.HasKey(x => x.AccVoucherDetailId);
        builder.Property(x => x.DebitAmount).HasPrecision(18, 2);
        builder.Property(x => x.CreditAmount).HasPrecision(18, 2);
        builder.Property(x => x.Narration).HasMaxLength(500);
        builder.Property(x => x.ReferenceNo).HasMaxLength(50);

        // Not unique; many lines may post to the same ledger.
        builder.HasIndex(x => x.AccLedgerId);

        // Restrict keeps a ledger from being deleted while detail lines post to it; the ledger
        // lists them as VoucherDetails.
        builder.HasOne(x => x.AccLedger)
            .WithMany(x => x.VoucherDetails)
            .HasForeignKey(x => x.AccLedgerId)
            .OnDelete(DeleteBehavior.Restrict);

        // The detail has no cost centre navigation; the link exists only through the CostCenterId
        // foreign key, also restricted on delete.
        builder.HasOne<AccCostCentre>()
            .WithMany()
            .HasForeignKey(x => x.CostCenterId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
