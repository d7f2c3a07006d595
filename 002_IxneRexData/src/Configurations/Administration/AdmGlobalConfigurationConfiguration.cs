using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Administration;

/// <summary>
/// Maps the company settings to the singular table name its migration created.
/// </summary>
public class AdmGlobalConfigurationConfiguration : BaseConfiguration<AdmGlobalConfiguration>
{
    protected override void ConfigureEntity(EntityTypeBuilder<AdmGlobalConfiguration> builder)
    {
        builder.ToTable("AdmGlobalConfiguration");
        builder.HasKey(x => x.GlobalConfigurationId);
    }
}
