/*
 * Maps the ledger entity to the AccLedgers table for Entity Framework Core. It sets the key, the
 * column lengths, the required code and name, and the money precision. It also links each ledger
 * to its account group, its bank rows and one extra-details row.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccLedgerConfiguration : IEntityTypeConfiguration<AccLedger>
{
    public void Configure(EntityTypeBuilder<AccLedger> builder)
    {
        builder.ToTable("AccLedgers");

        builder.HasKey(x => x.AccLedgerId);

        // String fields
        builder.Property(x => x.LedgerCode).IsRequired().HasMaxLength(20);
        builder.Property(x => x.LedgerName).IsRequired().HasMaxLength(200);
        builder.Property(x => x.OwnerShortName).HasMaxLength(50);
        builder.Property(x => x.AliasName).HasMaxLength(200);
        builder.Property(x => x.ContactPerson).HasMaxLength(150);
        builder.Property(x => x.MobileNo).HasMaxLength(20);
        builder.Property(x => x.EmailId).HasMaxLength(150);
        builder.Property(x => x.GstNo).HasMaxLength(20);
        builder.Property(x => x.PanNo).HasMaxLength(20);
        builder.Property(x => x.Address1).HasMaxLength(250);
        builder.Property(x => x.Address2).HasMaxLength(250);
        builder.Property(x => x.City).HasMaxLength(100);
        builder.Property(x => x.District).HasMaxLength(100);
        builder.Property(x => x.State).HasMaxLength(100);
        builder.Property(x => x.Country).HasMaxLength(100);
        builder.Property(x => x.PinCode).HasMaxLength(15);
        // Precision 18 with scale 2 allows 16 digits before the point and two after, so a third
        // decimal place is not kept.
        builder.Property(x => x.OpeningBalance).HasPrecision(18, 2);
        builder.Property(x => x.CreditLimit).HasPrecision(18, 2);

        // Relationships
        builder.HasOne(x => x.AccGroup)
               .WithMany(x => x.Ledgers)
               .HasForeignKey(x => x.AccGroupId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasMany(x => x.Banks)
               .WithOne(x => x.AccLedger)
               .HasForeignKey(x => x.AccLedgerId);

        // A one-to-one link needs its dependent side named, so the generic argument puts the
        // foreign key on the extra-details row, holding the ledger's id.
        builder.HasOne(x => x.AdditionalInfo)
               .WithOne(x => x.AccLedger)
               .HasForeignKey<AccLedgerAddl>(x => x.AccLedgerId);
    }
}
