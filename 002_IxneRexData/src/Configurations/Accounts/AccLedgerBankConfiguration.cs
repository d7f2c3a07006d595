/*
 * Stores a ledger's bank accounts in the AccLedgerBank table, where one ledger can own many rows.
 * Each row needs a bank name, holder name, account number and IFSC code, and may also hold MICR,
 * SWIFT and UPI details. The rows go away with their ledger, and indexes support lookup by ledger
 * and by ledger plus account number.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts
{
    public class AccLedgerBankConfiguration : IEntityTypeConfiguration<AccLedgerBank>
    {
        public void Configure(EntityTypeBuilder<AccLedgerBank> builder)
        {
            builder.ToTable("AccLedgerBank");
            builder.HasKey(x => x.AccLedgerBankId);

            // The database generates the key on insert, so new rows leave it at its default value.
            builder.Property(x => x.AccLedgerBankId)
                   .ValueGeneratedOnAdd();

            builder.Property(x => x.BankName)
                   .HasMaxLength(100)
                   .IsRequired();

            builder.Property(x => x.BranchName)
                   .HasMaxLength(100);

            builder.Property(x => x.AccountHolderName)
                   .HasMaxLength(150)
                   .IsRequired();

            builder.Property(x => x.AccountNo)
                   .HasMaxLength(30)
                   .IsRequired();

            builder.Property(x => x.IfscCode)
                   .HasMaxLength(20)
                   .IsRequired();

            builder.Property(x => x.MicrCode)
                   .HasMaxLength(20);

            builder.Property(x => x.SwiftCode)
                   .HasMaxLength(20);

            builder.Property(x => x.UpiId)
                   .HasMaxLength(100);

            builder.Property(x => x.AccountType)
                   .HasMaxLength(30);

            builder.Property(x => x.Remarks)
                   .HasMaxLength(500);

            // When EF omits the value on insert, the database default makes a new account
            // non-default.
            builder.Property(x => x.IsDefault)
                   .HasDefaultValue(false);

            builder.Property(x => x.IsActive)
                   .HasDefaultValue(true);

            // Cascade means deleting a ledger also deletes all of its bank rows.
            builder.HasOne(x => x.AccLedger)
                   .WithMany(x => x.Banks)
                   .HasForeignKey(x => x.AccLedgerId)
                   .OnDelete(DeleteBehavior.Cascade);

            builder.HasIndex(x => x.AccLedgerId);
            // This index is not unique, so one ledger may hold the same account number more than
            // once.
            builder.HasIndex(x => new { x.AccLedgerId, x.AccountNo });
        }
    }
}
