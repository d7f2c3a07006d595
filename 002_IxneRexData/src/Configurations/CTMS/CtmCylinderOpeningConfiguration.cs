/*
 * Maps cylinder opening records, each tying a cylinder to an item, a ledger and an owner ledger,
 * with a quantity held to three decimals. All four links are Restrict, so none of those rows can
 * be deleted while an opening refers to it.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmCylinderOpeningConfiguration : IEntityTypeConfiguration<CtmCylinderOpening>
    {
        public void Configure(EntityTypeBuilder<CtmCylinderOpening> b)
        {
            b.ToTable("CtmCylinderOpenings");
            b.HasKey(x => x.CtmCylinderOpeningId);

            // Both indexes lead with BranchId and serve branch-scoped lookups by cylinder or by
            // ledger.
            b.HasIndex(x => new { x.BranchId, x.CylinderId });
            b.HasIndex(x => new { x.BranchId, x.LedgerId });

            // Precision 18,3 allows up to 15 digits before the decimal point and 3 after it.
            b.Property(x => x.OpeningQty).HasPrecision(18, 3);
            b.Property(x => x.Remarks).HasMaxLength(500);

            b.HasOne(x => x.Cylinder)
             .WithMany()
             .HasForeignKey(x => x.CylinderId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.Item)
             .WithMany()
             .HasForeignKey(x => x.ItemId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.Ledger)
             .WithMany()
             .HasForeignKey(x => x.LedgerId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.OwnerLedger)
             .WithMany()
             .HasForeignKey(x => x.OwnerLedgerId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
