/*
 * Maps sales grid column rows for EF Core, each identified within its branch by a required column
 * key of up to 40 characters.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccSalesGridColumnConfiguration : IEntityTypeConfiguration<AccSalesGridColumn>
{
    public void Configure(EntityTypeBuilder<AccSalesGridColumn> builder)
    {
        builder.ToTable("AccSalesGridColumns");
        builder.HasKey(x => x.AccSalesGridColumnId);
        builder.Property(x => x.ColumnKey).HasMaxLength(40).IsRequired();
        // A branch may hold each column key only once; the display-order index is not unique, so
        // two columns may share a position.
        builder.HasIndex(x => new { x.BranchId, x.ColumnKey }).IsUnique();
        builder.HasIndex(x => new { x.BranchId, x.DisplayOrder });
    }
}
