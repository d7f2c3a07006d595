using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Core.Entities.Accounts;

namespace IxneRex.Data.Configurations.Accounts;

/// <summary>
/// EF Core configuration for AccLedgerAddl.
///
/// One-to-one with AccLedger via a unique FK on AccLedgerId.
/// DeleteBehavior.Cascade — deleting the parent ledger row removes the
/// addl row too. This is intentional: AccLedgerAddl has no independent life.
///
/// ValueGeneratedOnAdd() — AccLedgerAddlId is the BIGINT PK.
/// </summary>
public class AccLedgerAddlConfiguration : IEntityTypeConfiguration<AccLedgerAddl>
{
    public void Configure(EntityTypeBuilder<AccLedgerAddl> builder)
    {
        builder.ToTable("AccLedgerAddl");
        builder.HasKey(x => x.AccLedgerAddlId);

        // The key is produced by the database on insert, so new rows should leave it at its
        // default value.
        builder.Property(x => x.AccLedgerAddlId)
               .ValueGeneratedOnAdd();

        // Every field here is optional, so an additional-info row may exist with all detail
        // columns null.
        builder.Property(x => x.ShortName)
               .HasMaxLength(100);

        builder.Property(x => x.LicenseNo1)
               .HasMaxLength(50);

        builder.Property(x => x.LicenseNo2)
               .HasMaxLength(50);

        builder.Property(x => x.LicenseNo3)
               .HasMaxLength(50);

        builder.Property(x => x.FssaiNo)
               .HasMaxLength(50);

        builder.Property(x => x.MsmeNo)
               .HasMaxLength(50);

        builder.Property(x => x.UdyamNo)
               .HasMaxLength(50);

        builder.Property(x => x.IeCode)
               .HasMaxLength(50);

        builder.Property(x => x.BusinessType)
               .HasMaxLength(100);

        builder.Property(x => x.Territory)
               .HasMaxLength(100);

        builder.Property(x => x.Remarks)
               .HasMaxLength(500);

        // One-to-one — unique FK, cascade delete when parent ledger is removed
        builder.HasOne(x => x.AccLedger)
               .WithOne(x => x.AdditionalInfo)
               .HasForeignKey<AccLedgerAddl>(x => x.AccLedgerId)
               .OnDelete(DeleteBehavior.Cascade);

        // The unique index keeps at most one additional-info row per ledger, which the one-to-one
        // mapping relies on.
        builder.HasIndex(x => x.AccLedgerId).IsUnique();
    }
}
