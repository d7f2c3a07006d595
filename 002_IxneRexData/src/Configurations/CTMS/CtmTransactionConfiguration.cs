/*
 * Tells EF Core how to store CtmTransaction in the CtmTransactions table. It sets the key, column
 * limits and decimal precision, adds unique and lookup indexes, and sets delete rules for the
 * links to ledger, delivery company and destination branch.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS;

public class CtmTransactionConfiguration : IEntityTypeConfiguration<CtmTransaction>
{
    public void Configure(EntityTypeBuilder<CtmTransaction> b)
    {
        b.ToTable("CtmTransactions");
        b.HasKey(x => x.CtmTransactionId);

        // RefNo is NOT NULL and capped at 50 characters. It also forms half of the unique key
        // below.
        b.Property(x => x.RefNo).HasMaxLength(50).IsRequired();

        // One transaction per (branch, RefNo) ever.
        b.HasIndex(x => new { x.BranchId, x.RefNo }).IsUnique();

        // BookRefNo uniqueness per (branch, move type), only enforced while not deleted (so soft-deleted numbers can be reused).
        b.HasIndex(x => new { x.BranchId, x.MoveType, x.BookRefNo })
            .IsUnique()
            .HasFilter("[IsDeleted] = 0 AND [BookRefNo] IS NOT NULL");

        // These indexes speed up filtering by branch plus date, move type plus status, or FYear.
        // They are not unique, so they never reject data.
        b.HasIndex(x => new { x.BranchId, x.RefDate });
        b.HasIndex(x => new { x.BranchId, x.MoveType, x.Status });

        b.Property(x => x.FYear).HasMaxLength(4);
        b.HasIndex(x => new { x.BranchId, x.FYear });

        b.Property(x => x.TruckNo).HasMaxLength(30);
        b.Property(x => x.OrderNo).HasMaxLength(50);
        // Precision (18, 2) allows 16 digits before the point and 2 after, so totals keep at most
        // two decimal places.
        b.Property(x => x.EmptyTotal).HasPrecision(18, 2);
        b.Property(x => x.GrandTotal).HasPrecision(18, 2);
        b.Property(x => x.Remarks).HasMaxLength(500);

        // With Restrict, deleting a Ledger, delivery company or branch that a transaction still
        // refers to fails. WithMany() has no argument, so those entities carry no collection back
        // to their transactions.
        b.HasOne(x => x.Ledger).WithMany().HasForeignKey(x => x.LedgerId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.DeliveryCompany).WithMany().HasForeignKey(x => x.DeliveryCompanyId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.ToBranch).WithMany().HasForeignKey(x => x.ToBranchId).OnDelete(DeleteBehavior.Restrict);
    }
}
