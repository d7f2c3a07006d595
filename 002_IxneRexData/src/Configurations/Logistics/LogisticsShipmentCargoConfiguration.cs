using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

/// <summary>
/// Maps the lines that attach inward cargo to a shipment, optionally inside a container.
/// </summary>
public class LogisticsShipmentCargoConfiguration : BaseConfiguration<LogisticsShipmentCargo>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsShipmentCargo> builder)
    {
        builder.ToTable("LogisticsShipmentCargos");

        builder.HasKey(x => x.LogisticsShipmentCargoId);

        builder.Property(x => x.LogisticsShipmentCargoId)
            .ValueGeneratedOnAdd();

        // Deleting a shipment deletes its cargo lines; the inward cargo itself stays.
        builder.HasOne(x => x.Shipment)
            .WithMany(x => x.CargoLinks)
            .HasForeignKey(x => x.LogisticsShipmentId)
            .OnDelete(DeleteBehavior.Cascade);

        // Restrict: an inward cargo cannot be removed while attached to a
        // shipment - matching the outward detail configuration.
        builder.HasOne(x => x.InwardCargo)
            .WithMany()
            .HasForeignKey(x => x.LogisticsInwardCargoId)
            .OnDelete(DeleteBehavior.Restrict);

        // The carrying container is optional - removing a container clears
        // the link on its cargo lines.
        builder.HasOne(x => x.Container)
            .WithMany(x => x.ShipmentCargos)
            .HasForeignKey(x => x.LogisticsContainerId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
