/*
 * Maps the join rows between shipments and containers, each carrying an optional seal number of up
 * to 20 characters, with a unique pair index on shipment and container.
 */
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsShipmentContainerConfiguration : BaseConfiguration<LogisticsShipmentContainer>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsShipmentContainer> builder)
    {
        builder.ToTable("LogisticsShipmentContainers");

        builder.HasKey(x => x.LogisticsShipmentContainerId);

        builder.Property(x => x.LogisticsShipmentContainerId)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.SealNo).HasMaxLength(20);

        builder.HasOne(x => x.Shipment)
            .WithMany(x => x.ShipmentContainers)
            .HasForeignKey(x => x.LogisticsShipmentId)
            .OnDelete(DeleteBehavior.Cascade);

        // Both foreign keys cascade, so deleting either a shipment or a container removes its link
        // rows and leaves the other side untouched. For example, deleting a container linked to
        // three shipments removes those three link rows.
        builder.HasOne(x => x.Container)
            .WithMany(x => x.ShipmentContainers)
            .HasForeignKey(x => x.LogisticsContainerId)
            .OnDelete(DeleteBehavior.Cascade);

        // A container is attached to a shipment once (enforced by index).
        builder.HasIndex(x => new
        {
            x.LogisticsShipmentId,
            x.LogisticsContainerId
        }).IsUnique();
    }
}
