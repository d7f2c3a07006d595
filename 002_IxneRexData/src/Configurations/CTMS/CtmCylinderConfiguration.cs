/*
 * Maps the cylinder master entity for EF Core: string and decimal sizes, lookup indexes, and four
 * restrict-delete links to a unit, a current item, an owner ledger and a current ledger. Two
 * filtered unique indexes hold the uniqueness rules, so a name or track id only clashes with other
 * rows that pass the filter.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmCylinderConfiguration : IEntityTypeConfiguration<CtmCylinder>
    {
        public void Configure(EntityTypeBuilder<CtmCylinder> b)
        {
            b.ToTable("CtmCylinders");
            b.HasKey(x => x.CtmCylinderId);

            b.Property(x => x.CylinderName).HasMaxLength(50).IsRequired();

            // The filter keeps soft-deleted rows out of the index, so the name of a deleted
            // cylinder can be reused in the same branch. The filter text is SQL Server syntax.
            b.HasIndex(x => new { x.BranchId, x.CylinderName }).IsUnique()
             .HasFilter("[IsDeleted] = CAST(0 AS bit)");

            b.HasIndex(x => x.QrCode);

            b.Property(x => x.OriginalNo).HasMaxLength(50);
            b.Property(x => x.QrCode).HasMaxLength(100);
            b.Property(x => x.QrImage).HasMaxLength(250);
            // Stored as decimal(18,3), so 47.5 is kept as 47.500.
            b.Property(x => x.Capacity).HasPrecision(18, 3);
            b.Property(x => x.StatusRef).HasMaxLength(200);
            b.Property(x => x.TrackId).HasMaxLength(50);

            // Track ids must be unique within a branch. Rows with a null, '0' or empty track id
            // are left out of the index, so any number of cylinders may share those values.
            b.HasIndex(x => new { x.BranchId, x.TrackId })
                .IsUnique()
                .HasFilter("[TrackId] IS NOT NULL AND [TrackId] <> '0' AND [TrackId] <> ''");
            b.Property(x => x.Remarks).HasMaxLength(500);

            b.HasOne(x => x.Unit)
             .WithMany()
             .HasForeignKey(x => x.UnitId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.CurrentItem)
             .WithMany()
             .HasForeignKey(x => x.CurrentItemId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.OwnerLedger)
             .WithMany()
             .HasForeignKey(x => x.OwnerLedgerId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.CurrentLedger)
             .WithMany()
             .HasForeignKey(x => x.CurrentLedgerId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
