/*
 * Maps the CTMS configuration entity to its own table, with a branch index for per-branch lookups
 * and a 500-character cap on remarks.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmConfigurationConfiguration : IEntityTypeConfiguration<CtmConfiguration>
    {
        public void Configure(EntityTypeBuilder<CtmConfiguration> b)
        {
            b.ToTable("CtmConfigurations");
            b.HasKey(x => x.CtmConfigurationId);

            b.HasIndex(x => x.BranchId);

            b.Property(x => x.Remarks).HasMaxLength(500);
        }
    }
}
