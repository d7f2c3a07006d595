/*
 * Maps opening-stock rows to the InvItemOpeningStocks table for EF Core. It fixes decimal
 * precision and string lengths, adds one non-unique lookup index, and links each row to its
 * financial year, item, godown, location, rack and unit. All six relationships use Restrict, so
 * none of those referenced rows can be deleted while an opening-stock row still points at it.
 */
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Inventory;

public class InvItemOpeningStockConfiguration : IEntityTypeConfiguration<InvItemOpeningStock>
{
    public void Configure(EntityTypeBuilder<InvItemOpeningStock> builder)
    {
        builder.ToTable("InvItemOpeningStocks");
        builder.HasKey(x => x.InvItemOpeningStockId);

        builder.Property(x => x.Quantity).HasPrecision(18, 4);
        // ConversionFactor keeps six decimal places where the other amounts keep four, so a factor
        // such as 1/12 is stored as 0.083333 rather than 0.0833.
        builder.Property(x => x.ConversionFactor).HasPrecision(18, 6);
        builder.Property(x => x.BaseQuantity).HasPrecision(18, 4);
        builder.Property(x => x.Rate).HasPrecision(18, 4);
        builder.Property(x => x.StockValue).HasPrecision(18, 4);
        builder.Property(x => x.BatchNo).HasMaxLength(100);
        builder.Property(x => x.SerialNo).HasMaxLength(100);
        builder.Property(x => x.ReferenceNo).HasMaxLength(100);
        builder.Property(x => x.Remarks).HasMaxLength(500);

        // This index is not unique, so two rows may share all seven values. Column order matters:
        // the index serves filters on a leading prefix such as BranchId plus AccFinancialYearId,
        // but not a filter on InvItemId alone.
        builder.HasIndex(x => new { x.BranchId, x.AccFinancialYearId, x.InvItemId, x.InvGodownId, x.InvLocationId, x.InvRackId, x.BatchNo });

        builder.HasOne<IxneRex.Core.Entities.Accounts.AccFinancialYear>(x => x.FinancialYear)
            .WithMany()
            .HasForeignKey(x => x.AccFinancialYearId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvItem>(x => x.Item)
            .WithMany(x => x.OpeningStocks)
            .HasForeignKey(x => x.InvItemId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvGodown>(x => x.Godown)
            .WithMany()
            .HasForeignKey(x => x.InvGodownId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvLocation>(x => x.Location)
            .WithMany()
            .HasForeignKey(x => x.InvLocationId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvRack>(x => x.Rack)
            .WithMany()
            .HasForeignKey(x => x.InvRackId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<InvUnit>(x => x.Unit)
            .WithMany()
            .HasForeignKey(x => x.InvUnitId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
