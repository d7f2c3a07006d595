/*
 * Maps delivery alerts, each referring to a vehicle load and a cylinder. Message, cylinder name
 * and resolver text are capped, and separate indexes find alerts by load or by cylinder.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmDeliveryAlertConfiguration : IEntityTypeConfiguration<CtmDeliveryAlert>
    {
        public void Configure(EntityTypeBuilder<CtmDeliveryAlert> b)
        {
            b.ToTable("CtmDeliveryAlerts");
            b.HasKey(x => x.CtmDeliveryAlertId);

            b.Property(x => x.CylinderName).HasMaxLength(50);
            b.Property(x => x.Message).HasMaxLength(500);
            b.Property(x => x.ResolvedBy).HasMaxLength(100);

            b.HasIndex(x => x.CtmVehicleLoadId);
            b.HasIndex(x => x.CylinderId);

            // Restrict on both links keeps a vehicle load or a cylinder from being deleted while
            // alerts point at it.
            b.HasOne(x => x.VehicleLoad)
             .WithMany()
             .HasForeignKey(x => x.CtmVehicleLoadId)
             .OnDelete(DeleteBehavior.Restrict);

            b.HasOne(x => x.Cylinder)
             .WithMany()
             .HasForeignKey(x => x.CylinderId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
