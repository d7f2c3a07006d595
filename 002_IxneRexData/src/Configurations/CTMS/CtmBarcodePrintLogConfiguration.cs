/*
 * Maps barcode print log rows to the CtmBarcodePrintLogs table for EF Core, caps the name and QR
 * text lengths, and indexes lookups by cylinder.
 */
using IxneRex.Core.Entities.CTMS;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.CTMS
{
    public class CtmBarcodePrintLogConfiguration : IEntityTypeConfiguration<CtmBarcodePrintLog>
    {
        public void Configure(EntityTypeBuilder<CtmBarcodePrintLog> b)
        {
            b.ToTable("CtmBarcodePrintLogs");
            b.HasKey(x => x.CtmBarcodePrintLogId);

            b.Property(x => x.CylinderName).HasMaxLength(50);
            b.Property(x => x.QrCode).HasMaxLength(100);

            b.HasIndex(x => x.CylinderId);

            // Restrict blocks deleting a cylinder that still has print logs, and WithMany() leaves
            // the cylinder type with no collection of logs.
            b.HasOne(x => x.Cylinder)
             .WithMany()
             .HasForeignKey(x => x.CylinderId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
