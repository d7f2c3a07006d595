/*
 * Maps outward cargo detail lines, each belonging to one outward cargo and pointing at one inward
 * cargo. The two links behave differently on delete. Removing an outward cargo cascades to its
 * lines, while an inward cargo referenced by any line cannot be deleted until those lines are
 * removed.
 */
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsOutwardCargoDetailConfiguration : BaseConfiguration<LogisticsOutwardCargoDetail>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsOutwardCargoDetail> builder)
    {
        builder.ToTable("LogisticsOutwardCargoDetails");

        builder.HasKey(x => x.LogisticsOutwardCargoDetailId);

        // The key is store-generated on insert, so new lines are added with the key left at its
        // default value.
        builder.Property(x => x.LogisticsOutwardCargoDetailId)
            .ValueGeneratedOnAdd();

        // CargoDescription -> NVARCHAR(500) NOT NULL
        builder.Property(x => x.CargoDescription)
            .HasMaxLength(500)
            .IsRequired();

        // Remarks -> NVARCHAR(500) NULL
        builder.Property(x => x.Remarks)
            .HasMaxLength(500);

        // Relationship: OutwardCargo (1) -> Details (Many)
        builder.HasOne(x => x.OutwardCargo)
            .WithMany(x => x.Details)
            .HasForeignKey(x => x.LogisticsOutwardCargoId)
            .OnDelete(DeleteBehavior.Cascade);

        // Relationship: InwardCargo (1) -> no navigation collection on InwardCargo.
        builder.HasOne(x => x.InwardCargo)
            .WithMany()
            .HasForeignKey(x => x.LogisticsInwardCargoId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
