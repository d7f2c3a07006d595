/*
 * Maps the per-branch purchase settings entity for EF Core, allowing one row per branch through
 * the unique BranchId index, with a link to a service expense ledger.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccPurchaseConfigurationSettingsConfiguration : IEntityTypeConfiguration<AccPurchaseConfiguration>
{
    public void Configure(EntityTypeBuilder<AccPurchaseConfiguration> builder)
    {
        builder.ToTable("AccPurchaseConfigurations");
        builder.HasKey(x => x.AccPurchaseConfigurationId);
        builder.HasIndex(x => x.BranchId).IsUnique();

        // Restrict makes deleting a ledger fail while any purchase configuration still points to
        // it.
        builder.HasOne(x => x.ServiceExpenseLedger)
            .WithMany()
            .HasForeignKey(x => x.ServiceExpenseLedgerId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
