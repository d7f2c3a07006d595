/*
 * Maps import cargo headers to the LogisticsImportCargos table. Branch, cargo number, origin and
 * destination are required, other text columns are capped, and cargo numbers are unique within a
 * branch. The four ledger links (importer, supplier, consignee, transporter) use Restrict, so a
 * ledger still referenced by an import cargo cannot be deleted. The destination master link uses
 * SetNull and is cleared instead. Detail lines are mapped from the detail side by the import cargo
 * detail configuration.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsImportCargoConfiguration : BaseConfiguration<LogisticsImportCargo>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsImportCargo> builder)
    {
        builder.ToTable("LogisticsImportCargos");

        builder.HasKey(x => x.LogisticsImportCargoId);

        builder.Property(x => x.LogisticsImportCargoId)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.BranchId)
            .IsRequired();

        // ImportCargoNo allows 30 characters and forms the unique index below together with
        // BranchId, so the same number may exist in two branches but a second row with it in one
        // branch fails on save.
        builder.Property(x => x.ImportCargoNo)
            .HasMaxLength(30)
            .IsRequired();

        builder.Property(x => x.CargoDescription)
            .HasMaxLength(500);

        builder.Property(x => x.Origin)
            .HasMaxLength(200)
            .IsRequired();

        builder.Property(x => x.Destination)
            .HasMaxLength(200)
            .IsRequired();

        builder.Property(x => x.ContainerNo).HasMaxLength(20);
        builder.Property(x => x.SealNo).HasMaxLength(20);
        builder.Property(x => x.ShippingLine).HasMaxLength(200);
        builder.Property(x => x.Vessel).HasMaxLength(200);
        builder.Property(x => x.Voyage).HasMaxLength(50);
        builder.Property(x => x.FlightNumber).HasMaxLength(20);
        builder.Property(x => x.Airline).HasMaxLength(200);
        builder.Property(x => x.BillOfLading).HasMaxLength(50);
        builder.Property(x => x.AirWaybill).HasMaxLength(50);
        builder.Property(x => x.LrNumber).HasMaxLength(50);
        builder.Property(x => x.CustomsReference).HasMaxLength(50);
        builder.Property(x => x.VehicleNo).HasMaxLength(20);

        builder.Property(x => x.Remarks)
            .HasMaxLength(1000);

        // Unique import cargo number within a branch (regardless of status).
        builder.HasIndex(x => new { x.BranchId, x.ImportCargoNo })
            .IsUnique();

        // Each ledger link is one-directional, because WithMany() declares no collection on the
        // ledger side.
        builder.HasOne(x => x.ImporterLedger)
            .WithMany()
            .HasForeignKey(x => x.ImporterLedgerId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.SupplierLedger)
            .WithMany()
            .HasForeignKey(x => x.SupplierLedgerId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.ConsigneeLedger)
            .WithMany()
            .HasForeignKey(x => x.ConsigneeLedgerId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.TransporterLedger)
            .WithMany()
            .HasForeignKey(x => x.TransporterLedgerId)
            .OnDelete(DeleteBehavior.Restrict);

        // Deleting a destination master sets LogisticsDestinationId to null on its import cargos,
        // and the separate Destination text column keeps its value.
        builder.HasOne(x => x.DestinationMaster)
            .WithMany()
            .HasForeignKey(x => x.LogisticsDestinationId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
