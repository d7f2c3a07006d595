/*
 * Maps item-change history rows that link a cylinder with an old item and a new item. The
 * composite index on cylinder and ChangedOn serves reading one cylinder's changes in time order.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmCylinderItemHistoryConfiguration : IEntityTypeConfiguration<CtmCylinderItemHistory>
    {
        public void Configure(EntityTypeBuilder<CtmCylinderItemHistory> b)
        {
            b.ToTable("CtmCylinderItemHistories");
            b.HasKey(x => x.CtmCylinderItemHistoryId);

            b.HasIndex(x => new { x.CtmCylinderId, x.ChangedOn });

            b.Property(x => x.Remarks).HasMaxLength(500);

            // Unlike the item links, this link cascades: deleting a cylinder deletes its history
            // rows, which it reaches through its ItemHistories collection.
            b.HasOne(x => x.Cylinder)
             .WithMany(c => c.ItemHistories)
             .HasForeignKey(x => x.CtmCylinderId)
             .OnDelete(DeleteBehavior.Cascade);

            b.HasOne(x => x.OldItem)
             .WithMany()
             .HasForeignKey(x => x.OldItemId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.NewItem)
             .WithMany()
             .HasForeignKey(x => x.NewItemId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
