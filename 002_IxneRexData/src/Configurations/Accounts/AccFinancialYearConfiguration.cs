/*
 * Sets up the financial-year entity for EF Core, with a required code and name, codes unique per
 * branch, and vouchers that reference their year by foreign key.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts
{
    public class AccFinancialYearConfiguration : IEntityTypeConfiguration<AccFinancialYear>
    {
        public void Configure(EntityTypeBuilder<AccFinancialYear> builder)
        {
            builder.HasKey(x => x.AccFinancialYearId);

            builder.Property(x => x.Code)
                .HasMaxLength(20)
                .IsRequired();

            builder.Property(x => x.Name)
                .HasMaxLength(100)
                .IsRequired();

            builder.Property(x => x.Remarks)
                .HasMaxLength(500);

            // Two branches may share a year code, but one branch cannot use it twice.
            builder.HasIndex(x => new { x.BranchId, x.Code })
                .IsUnique();

            // Restrict stops a financial year from being deleted while any voucher still points to
            // it.
            builder.HasMany(x => x.Vouchers)
                .WithOne(v => v.AccFinancialYear)
                .HasForeignKey(v => v.AccFinancialYearId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
