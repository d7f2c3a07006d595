/*
 * Maps import cargo detail lines to their own table, each with a required description of up to 500
 * characters and tied to one import cargo header.
 */
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsImportCargoDetailConfiguration : BaseConfiguration<LogisticsImportCargoDetail>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsImportCargoDetail> builder)
    {
        builder.ToTable("LogisticsImportCargoDetails");

        builder.HasKey(x => x.LogisticsImportCargoDetailId);

        builder.Property(x => x.LogisticsImportCargoDetailId)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.CargoDescription)
            .HasMaxLength(500)
            .IsRequired();

        builder.Property(x => x.Remarks)
            .HasMaxLength(500);

        // Cascade means deleting an import cargo header also deletes its detail lines; the
        // header's Details collection is the inverse navigation.
        builder.HasOne(x => x.ImportCargo)
            .WithMany(x => x.Details)
            .HasForeignKey(x => x.LogisticsImportCargoId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
