/*
 * Maps sales header field rows for EF Core, each identified within its branch by a required field
 * key of up to 40 characters.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccSalesHeaderFieldConfiguration : IEntityTypeConfiguration<AccSalesHeaderField>
{
    public void Configure(EntityTypeBuilder<AccSalesHeaderField> builder)
    {
        builder.ToTable("AccSalesHeaderFields");
        builder.HasKey(x => x.AccSalesHeaderFieldId);
        builder.Property(x => x.FieldKey).HasMaxLength(40).IsRequired();
        // A branch may hold each field key only once; the display-order index is not unique, so
        // two fields may share a position.
        builder.HasIndex(x => new { x.BranchId, x.FieldKey }).IsUnique();
        builder.HasIndex(x => new { x.BranchId, x.DisplayOrder });
    }
}
