/*
 * Sets database defaults for the columns of the purchase settings row. These cover discount and
 * tax, cost centre and budget, document, transport, payment, inventory and batch switches, plus a
 * default number of due days. The defaults fill columns when a row is inserted without a value for
 * them.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccPurchaseConfigurationConfiguration : IEntityTypeConfiguration<AccPurchaseConfiguration>
{
    public void Configure(EntityTypeBuilder<AccPurchaseConfiguration> builder)
    {
        builder.ToTable("AccPurchaseConfigurations");

        builder.HasKey(x => x.AccPurchaseConfigurationId);

        // Discount and tax settings
        builder.Property(x => x.EnableItemDiscount).HasDefaultValue(true);
        builder.Property(x => x.EnableProductDiscount).HasDefaultValue(true);
        builder.Property(x => x.EnableBillDiscount).HasDefaultValue(true);
        builder.Property(x => x.EnableGst).HasDefaultValue(true);

        // Cost Centre / Budget settings
        builder.Property(x => x.EnableCostCentre).HasDefaultValue(false);
        builder.Property(x => x.EnableBudget).HasDefaultValue(false);

        // Document settings
        builder.Property(x => x.EnableDCNo).HasDefaultValue(true);
        builder.Property(x => x.EnableDCDate).HasDefaultValue(true);
        builder.Property(x => x.EnableBeNo).HasDefaultValue(true);
        builder.Property(x => x.EnableBeDate).HasDefaultValue(true);
        builder.Property(x => x.EnableBlNo).HasDefaultValue(true);
        builder.Property(x => x.EnableBlDate).HasDefaultValue(true);

        // Transport settings
        builder.Property(x => x.EnableTransporterName).HasDefaultValue(true);
        builder.Property(x => x.EnableVehicleNo).HasDefaultValue(true);

        // Payment settings
        builder.Property(x => x.EnablePaymentTerms).HasDefaultValue(true);
        builder.Property(x => x.EnableDueDays).HasDefaultValue(true);
        builder.Property(x => x.EnableReferenceNo).HasDefaultValue(false);
        builder.Property(x => x.EnableNarration).HasDefaultValue(true);

        // Inventory settings
        builder.Property(x => x.EnableSerialNo).HasDefaultValue(false);
        builder.Property(x => x.EnableAlternateQuantity).HasDefaultValue(false);

        // Batch & Expiry settings
        builder.Property(x => x.EnableBatch).HasDefaultValue(false);
        builder.Property(x => x.EnableExpiry).HasDefaultValue(false);
        builder.Property(x => x.EnableSellingRate).HasDefaultValue(false);
        builder.Property(x => x.EnableMrp).HasDefaultValue(false);
        builder.Property(x => x.EnableDealerPrice).HasDefaultValue(false);

        // Other defaults
        builder.Property(x => x.DueDaysDefault).HasDefaultValue(30).ValueGeneratedNever();
    }
}
