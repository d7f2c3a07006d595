/*
 * Maps CtmVehicleLoad to CtmVehicleLoads with a RefNo unique per branch, text limits, and links to
 * vehicle, driver user, ledger and detail rows. CtmVehicleLoadDetailConfiguration also configures
 * the Details relationship, so both must agree on key and delete behavior.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS;

public class CtmVehicleLoadConfiguration : IEntityTypeConfiguration<CtmVehicleLoad>
{
    public void Configure(EntityTypeBuilder<CtmVehicleLoad> b)
    {
        b.ToTable("CtmVehicleLoads");
        b.HasKey(x => x.CtmVehicleLoadId);

        b.Property(x => x.RefNo).HasMaxLength(50).IsRequired();
        // The same RefNo may repeat across branches but only once within a branch.
        b.HasIndex(x => new { x.BranchId, x.RefNo }).IsUnique();
        b.Property(x => x.FYear).HasMaxLength(10);

        b.Property(x => x.DriverName).HasMaxLength(100);
        b.Property(x => x.DriverMobileNo).HasMaxLength(20);
        b.Property(x => x.HelperName).HasMaxLength(100);
        b.Property(x => x.TruckNo).HasMaxLength(50);
        b.Property(x => x.Remarks).HasMaxLength(500);

        b.HasOne(x => x.Vehicle).WithMany(v => v.Loads)
            .HasForeignKey(x => x.VehicleId).OnDelete(DeleteBehavior.Restrict);
        // With SetNull, deleting the driver user clears DriverUserId on that user's loads instead
        // of blocking the delete.
        b.HasOne(x => x.DriverUser).WithMany()
            .HasForeignKey(x => x.DriverUserId).OnDelete(DeleteBehavior.SetNull);
        b.HasOne(x => x.Ledger).WithMany().HasForeignKey(x => x.LedgerId).OnDelete(DeleteBehavior.Restrict);
        // Cascade means deleting a load row deletes its detail rows too.
        b.HasMany(x => x.Details).WithOne(d => d.Load)
            .HasForeignKey(d => d.CtmVehicleLoadId).OnDelete(DeleteBehavior.Cascade);
    }
}
