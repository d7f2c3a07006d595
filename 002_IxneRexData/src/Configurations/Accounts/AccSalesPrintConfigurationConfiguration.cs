/*
 * Maps the per-branch sales print settings for EF Core: the unique BranchId index allows one row
 * per branch, and every text column gets a length limit.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccSalesPrintConfigurationConfiguration : IEntityTypeConfiguration<AccSalesPrintConfiguration>
{
    public void Configure(EntityTypeBuilder<AccSalesPrintConfiguration> builder)
    {
        builder.ToTable("AccSalesPrintConfigurations");
        builder.HasKey(x => x.AccSalesPrintConfigurationId);
        builder.HasIndex(x => x.BranchId).IsUnique();
        // Only the output model is marked required; the titles, prefix, suffix and footer stay
        // optional, and each column is sized to the length given here.
        builder.Property(x => x.PrintingOutputModel).HasMaxLength(100).IsRequired();
        builder.Property(x => x.CreditTitle).HasMaxLength(100);
        builder.Property(x => x.CashTitle).HasMaxLength(100);
        builder.Property(x => x.SalesPrefix).HasMaxLength(30);
        builder.Property(x => x.Suffix).HasMaxLength(30);
        builder.Property(x => x.BillFooter).HasMaxLength(2000);
    }
}
