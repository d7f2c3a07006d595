/*
 * Maps shipment headers to LogisticsShipments, with required branch, shipment number and
 * destination, optional routing, carrier and document-reference columns with length caps, and a
 * unique shipment number per branch. Containers and cargo lines attach to a shipment through the
 * link configurations in this folder. Those links cascade from the shipment side, so deleting a
 * shipment removes the link rows but not the containers or inward cargos themselves.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsShipmentConfiguration : BaseConfiguration<LogisticsShipment>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsShipment> builder)
    {
        builder.ToTable("LogisticsShipments");

        builder.HasKey(x => x.LogisticsShipmentId);

        builder.Property(x => x.LogisticsShipmentId)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.BranchId)
            .IsRequired();

        builder.Property(x => x.ShipmentNo)
            .HasMaxLength(30)
            .IsRequired();

        builder.Property(x => x.Destination)
            .HasMaxLength(200)
            .IsRequired();

        // Unlike Destination, Origin may be left empty.
        builder.Property(x => x.Origin)
            .HasMaxLength(200);

        builder.Property(x => x.PlaceOfReceipt).HasMaxLength(200);
        builder.Property(x => x.PortOfLoading).HasMaxLength(200);
        builder.Property(x => x.PortOfDischarge).HasMaxLength(200);
        builder.Property(x => x.PlaceOfDelivery).HasMaxLength(200);
        builder.Property(x => x.ShippingLine).HasMaxLength(200);
        builder.Property(x => x.Vessel).HasMaxLength(200);
        builder.Property(x => x.Voyage).HasMaxLength(50);
        builder.Property(x => x.FlightNumber).HasMaxLength(20);
        builder.Property(x => x.Airline).HasMaxLength(200);
        builder.Property(x => x.BillOfLading).HasMaxLength(50);
        builder.Property(x => x.AirWaybill).HasMaxLength(50);
        builder.Property(x => x.BookingReference).HasMaxLength(50);

        builder.Property(x => x.Remarks).HasMaxLength(1000);

        // Unique shipment number within a branch.
        builder.HasIndex(x => new { x.BranchId, x.ShipmentNo })
            .IsUnique();

        // A destination master can be deleted without touching shipments, because SetNull clears
        // LogisticsDestinationId while the Destination text remains.
        builder.HasOne(x => x.DestinationMaster)
            .WithMany()
            .HasForeignKey(x => x.LogisticsDestinationId)
            .OnDelete(DeleteBehavior.SetNull);

        // Restrict blocks deleting a customer ledger while any shipment still references it.
        builder.HasOne(x => x.CustomerLedger)
            .WithMany()
            .HasForeignKey(x => x.CustomerLedgerId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
