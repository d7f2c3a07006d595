/*
 * Maps CtmTransactionDetail, the line rows of a CtmTransaction, to CtmTransactionDetails. It sets
 * sizes, precision, indexes and links to the parent transaction, item, cylinder, owner ledger and
 * unit. The parent link is configured only here, from the detail side, and pairs with the
 * transaction's Details collection.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS;

public class CtmTransactionDetailConfiguration : IEntityTypeConfiguration<CtmTransactionDetail>
{
    public void Configure(EntityTypeBuilder<CtmTransactionDetail> b)
    {
        b.ToTable("CtmTransactionDetails");
        b.HasKey(x => x.CtmTransactionDetailId);

        // Each LineNo may occur once per transaction. Saving two details with the same LineNo
        // under one transaction fails on this index.
        b.HasIndex(x => new { x.CtmTransactionId, x.LineNo }).IsUnique();
        b.HasIndex(x => x.CylinderId);
        b.HasIndex(x => x.ItemId);

        b.Property(x => x.FYear).HasMaxLength(4);
        b.Property(x => x.CylinderName).HasMaxLength(50);
        b.Property(x => x.BatchNo).HasMaxLength(50);
        b.Property(x => x.CylinderRemarks).HasMaxLength(300);
        b.Property(x => x.RefTrackId).HasMaxLength(50);
        b.Property(x => x.TrackId).HasMaxLength(50);
        // The quantity fields and Capacity keep three decimal places (e.g. 12.345). Rate and
        // RentAmount keep two.
        b.Property(x => x.CylinderQty).HasPrecision(18, 3);
        b.Property(x => x.BillingQty).HasPrecision(18, 3);
        b.Property(x => x.Capacity).HasPrecision(18, 3);
        b.Property(x => x.Rate).HasPrecision(18, 2);
        b.Property(x => x.RentAmount).HasPrecision(18, 2);

        // Cascade fires only when a transaction row is physically deleted. Setting IsDeleted on
        // the transaction is an update, so its details stay.
        b.HasOne(x => x.Transaction).WithMany(t => t.Details)
            .HasForeignKey(x => x.CtmTransactionId).OnDelete(DeleteBehavior.Cascade);
        // These links use Restrict, so an item, cylinder, ledger or unit cannot be deleted while a
        // detail points to it.
        b.HasOne(x => x.Item).WithMany().HasForeignKey(x => x.ItemId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.Cylinder).WithMany().HasForeignKey(x => x.CylinderId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.OwnerLedger).WithMany().HasForeignKey(x => x.OwnerLedgerId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.Unit).WithMany().HasForeignKey(x => x.UnitId).OnDelete(DeleteBehavior.Restrict);
    }
}
