using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Administration;

/// <summary>
/// Maps the Tally run log to the singular table name its migration created.
/// </summary>
public class AdmTallyIntegrationHistoryConfiguration : BaseConfiguration<AdmTallyIntegrationHistory>
{
    protected override void ConfigureEntity(EntityTypeBuilder<AdmTallyIntegrationHistory> builder)
    {
        builder.ToTable("AdmTallyIntegrationHistory");
        builder.HasKey(x => x.TallyIntegrationHistoryId);

        // The master export service cuts its messages to this length before logging them.
        builder.Property(x => x.Message).HasMaxLength(2000);
    }
}
