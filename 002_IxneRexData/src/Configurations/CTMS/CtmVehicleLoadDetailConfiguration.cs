/*
 * Maps CtmVehicleLoadDetail, the rows of a CtmVehicleLoad, to CtmVehicleLoadDetails. It sets text
 * sizes, capacity precision and indexes, and links each row to its load, cylinder, item, unit,
 * owner ledger and delivered-to ledger. Because there are two ledger links, each navigation names
 * its own foreign key.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS;

public class CtmVehicleLoadDetailConfiguration : IEntityTypeConfiguration<CtmVehicleLoadDetail>
{
    public void Configure(EntityTypeBuilder<CtmVehicleLoadDetail> b)
    {
        b.ToTable("CtmVehicleLoadDetails");
        b.HasKey(x => x.CtmVehicleLoadDetailId);

        b.Property(x => x.CylinderName).HasMaxLength(50);
        b.Property(x => x.QrCode).HasMaxLength(100);
        // Capacity keeps three decimal places, the same as Capacity in CtmTransactionDetails.
        b.Property(x => x.Capacity).HasPrecision(18, 3);
        b.Property(x => x.Remarks).HasMaxLength(500);
        b.Property(x => x.DeliveredBy).HasMaxLength(100);

        // LineNo is unique within one load. The CylinderId index is not unique, so nothing here
        // stops one cylinder appearing on several rows.
        b.HasIndex(x => new { x.CtmVehicleLoadId, x.LineNo }).IsUnique();
        b.HasIndex(x => x.CylinderId);

        // This is the same relationship mapped in CtmVehicleLoadConfiguration, with the same
        // foreign key and Cascade.
        b.HasOne(x => x.Load).WithMany(l => l.Details)
            .HasForeignKey(x => x.CtmVehicleLoadId).OnDelete(DeleteBehavior.Cascade);
        // Restrict keeps the cylinder, item, unit and both ledgers from being deleted while any
        // load detail refers to them.
        b.HasOne(x => x.Cylinder).WithMany().HasForeignKey(x => x.CylinderId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.Item).WithMany().HasForeignKey(x => x.ItemId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.Unit).WithMany().HasForeignKey(x => x.UnitId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.OwnerLedger).WithMany().HasForeignKey(x => x.OwnerLedgerId).OnDelete(DeleteBehavior.Restrict);
        b.HasOne(x => x.DeliveredToLedger).WithMany().HasForeignKey(x => x.DeliveredToLedgerId).OnDelete(DeleteBehavior.Restrict);
    }
}
