/*
 * Maps tracked item units to InvItemTracks, where TrackId is required and unique per branch. Each
 * row points at an item and a godown under Restrict, and also at a purchase.
 */
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvItemTrackConfiguration : IEntityTypeConfiguration<InvItemTrack>
{
    public void Configure(EntityTypeBuilder<InvItemTrack> builder)
    {
        builder.ToTable("InvItemTracks");
        builder.HasKey(x => x.InvItemTrackId);

        builder.Property(x => x.TrackId).HasMaxLength(50).IsRequired();
        builder.Property(x => x.SerialNo).HasMaxLength(150);
        builder.Property(x => x.BatchNo).HasMaxLength(100);
        builder.Property(x => x.QrPayload).HasMaxLength(500);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // The same TrackId can still be used again in a different branch.
        builder.HasIndex(x => new { x.BranchId, x.TrackId }).IsUnique();
        builder.HasIndex(x => new { x.BranchId, x.InvItemId, x.Status });
        builder.HasIndex(x => x.AccPurchaseId);

        builder.HasOne<InvItem>(x => x.Item)
            .WithMany()
            .HasForeignKey(x => x.InvItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvGodown>(x => x.Godown)
            .WithMany()
            .HasForeignKey(x => x.InvGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        // SetNull rather than Restrict means that deleting a purchase keeps its track rows and
        // clears their AccPurchaseId. The separate AccPurchaseId index keeps finding a purchase's
        // tracks cheap.
        builder.HasOne<AccPurchase>(x => x.Purchase)
            .WithMany()
            .HasForeignKey(x => x.AccPurchaseId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
