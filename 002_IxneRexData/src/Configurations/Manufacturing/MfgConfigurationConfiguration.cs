/*
 * Maps per-branch manufacturing settings to the MfgConfigurations table, linking a default source
 * godown and a default destination godown.
 */
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Manufacturing;

public class MfgConfigurationConfiguration : BaseConfiguration<MfgConfiguration>
{
    protected override void ConfigureEntity(EntityTypeBuilder<MfgConfiguration> builder)
    {
        builder.ToTable("MfgConfigurations");

        builder.HasKey(x => x.MfgConfigurationId);
        // Unique: at most one settings row per branch, so a second insert for the same BranchId
        // fails.
        builder.HasIndex(x => x.BranchId).IsUnique();

        // These are two separate godown relationships, each on its own column; Restrict blocks
        // deleting a godown that is still set as a default.
        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.DefaultSourceGodown)
            .WithMany()
            .HasForeignKey(x => x.DefaultSourceGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<Core.Entities.Inventory.InvGodown>(x => x.DefaultDestinationGodown)
            .WithMany()
            .HasForeignKey(x => x.DefaultDestinationGodownId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
