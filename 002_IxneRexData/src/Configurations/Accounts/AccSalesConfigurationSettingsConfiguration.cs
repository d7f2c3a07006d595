/*
 * Maps the per-branch sales settings entity for EF Core, allowing one row per branch through the
 * unique BranchId index, with a link to a default sales ledger.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccSalesConfigurationSettingsConfiguration : IEntityTypeConfiguration<AccSalesConfiguration>
{
    public void Configure(EntityTypeBuilder<AccSalesConfiguration> builder)
    {
        builder.ToTable("AccSalesConfigurations");
        builder.HasKey(x => x.AccSalesConfigurationId);
        builder.HasIndex(x => x.BranchId).IsUnique();

        // Restrict makes deleting a ledger fail while any sales configuration still names it as
        // the default.
        builder.HasOne(x => x.DefaultSalesLedger)
            .WithMany()
            .HasForeignKey(x => x.DefaultSalesLedgerId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
