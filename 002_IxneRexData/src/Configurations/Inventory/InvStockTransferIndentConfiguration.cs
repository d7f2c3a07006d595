/*
 * Maps transfer indents to InvStockTransferIndents with keys, lengths and indexes only. Their
 * detail lines attach to them through the detail configuration below.
 */
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvStockTransferIndentConfiguration : IEntityTypeConfiguration<InvStockTransferIndent>
{
    public void Configure(EntityTypeBuilder<InvStockTransferIndent> builder)
    {
        builder.ToTable("InvStockTransferIndents");
        builder.HasKey(x => x.InvStockTransferIndentId);

        builder.Property(x => x.IndentNo).HasMaxLength(30).IsRequired();
        builder.Property(x => x.RejectionReason).HasMaxLength(500);
        builder.Property(x => x.CustomerReference).HasMaxLength(100);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // IndentNo only has to be unique within the requesting branch, so two branches may each
        // issue the same number. The second index serves a supplying branch listing its indents by
        // status and date.
        builder.HasIndex(x => new { x.RequestingBranchId, x.IndentNo }).IsUnique();
        builder.HasIndex(x => new { x.SupplyingBranchId, x.Status, x.IndentDate });
    }
}
