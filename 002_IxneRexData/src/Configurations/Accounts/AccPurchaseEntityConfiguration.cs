/*
 * Maps purchase headers and their line items to the accpurchase and accpurchaseit tables. The
 * header mapping sets lengths, money precision and two per-branch uniqueness rules, and links to
 * the supplier ledger, financial year, voucher, godown and lines. The item mapping does the same
 * for each line, with four-place quantities and rates, and links to the item, unit, purchase
 * ledger, cost centre and budget. Deleting a financial year cascades to its purchases and on to
 * their lines, while the other links block deleting anything still referenced.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Inventory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts;

public class AccPurchaseEntityConfiguration : IEntityTypeConfiguration<AccPurchase>
{
    public void Configure(EntityTypeBuilder<AccPurchase> builder)
    {
        builder.ToTable("accpurchase");

        builder.HasKey(x => x.AccPurchaseId);

        // String fields
        builder.Property(x => x.PurchaseNo).IsRequired().HasMaxLength(30);
        builder.Property(x => x.SupplierInvoiceNo).IsRequired().HasMaxLength(50);
        builder.Property(x => x.SupplierDcNo).HasMaxLength(50);
        builder.Property(x => x.BeNo).HasMaxLength(50);
        builder.Property(x => x.BlNo).HasMaxLength(50);
        builder.Property(x => x.TransporterName).HasMaxLength(150);
        builder.Property(x => x.VehicleNo).HasMaxLength(30);
        builder.Property(x => x.PaymentTerms).HasMaxLength(100);
        builder.Property(x => x.ReferenceNo).HasMaxLength(100);
        builder.Property(x => x.Narration).HasMaxLength(1000);
        builder.Property(x => x.CancelledBy).HasMaxLength(256);
        builder.Property(x => x.RestoredBy).HasMaxLength(256);

        // Decimal fields
        foreach (var prop in new[] { "GrossAmount", "ItemDiscountAmount", "ProductDiscountAmount",
                                      "BillDiscountAmount", "TaxableAmount", "CgstAmount",
                                      "SgstAmount", "IgstAmount", "RoundOffAmount", "NetAmount" })
        {
            builder.Property<decimal>(prop).HasPrecision(18, 2);
        }

        // Indexes
        builder.HasIndex(x => new { x.BranchId, x.PurchaseNo }).IsUnique();
        // Stops the same supplier invoice from being entered twice in a branch. A second purchase
        // with invoice INV-7 from the same supplier and branch fails on insert, while a different
        // supplier may reuse INV-7.
        builder.HasIndex(x => new { x.BranchId, x.SupplierLedgerId, x.SupplierInvoiceNo }).IsUnique();

        // FKs
        builder.HasOne(x => x.SupplierLedger)
               .WithMany()
               .HasForeignKey(x => x.SupplierLedgerId)
               .OnDelete(DeleteBehavior.Restrict);

        // Cascade means deleting a financial year deletes its purchases, and through the Items
        // relationship their lines as well.
        builder.HasOne(x => x.FinancialYear)
               .WithMany()
               .HasForeignKey(x => x.AccFinancialYearId)
               .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(x => x.Voucher)
               .WithMany()
               .HasForeignKey(x => x.AccVoucherId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.Godown)
               .WithMany()
               .HasForeignKey(x => x.InvGodownId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasMany(x => x.Items)
               .WithOne(x => x.Purchase)
               .HasForeignKey(x => x.AccPurchaseId)
               .OnDelete(DeleteBehavior.Cascade);
    }
}

public class AccPurchaseItemConfiguration : IEntityTypeConfiguration<AccPurchaseItem>
{
    public void Configure(EntityTypeBuilder<AccPurchaseItem> builder)
    {
        builder.ToTable("accpurchaseit");

        builder.HasKey(x => x.AccPurchaseItemId);

        // String fields
        builder.Property(x => x.Description).IsRequired().HasMaxLength(250);
        builder.Property(x => x.HsnSacCode).HasMaxLength(20);

        // Decimal fields
        builder.Property(x => x.Quantity).HasPrecision(18, 4);
        builder.Property(x => x.Rate).HasPrecision(18, 4);
        builder.Property(x => x.GstRate).HasPrecision(18, 2);
        builder.Property(x => x.ItemDiscountPercent).HasPrecision(18, 2);

        // Batch fields
        builder.Property(x => x.BatchNo).HasMaxLength(50);
        builder.Property(x => x.AlternateQuantity).HasPrecision(18, 4);
        builder.Property(x => x.SellingRate).HasPrecision(18, 4);
        builder.Property(x => x.Mrp).HasPrecision(18, 4);
        builder.Property(x => x.DealerPrice).HasPrecision(18, 4);
        foreach (var prop in new[] { "GrossAmount", "ItemDiscountAmount", "ProductDiscountAmount",
                                      "TaxableAmount", "CgstAmount", "SgstAmount", "IgstAmount", "LineTotal" })
        {
            builder.Property<decimal>(prop).HasPrecision(18, 2);
        }

        // FKs
        builder.HasOne(x => x.Purchase)
               .WithMany(x => x.Items)
               .HasForeignKey(x => x.AccPurchaseId)
               .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne(x => x.Item)
               .WithMany()
               .HasForeignKey(x => x.InvItemId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.Unit)
               .WithMany()
               .HasForeignKey(x => x.InvUnitId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(x => x.PurchaseLedger)
               .WithMany()
               .HasForeignKey(x => x.PurchaseLedgerId)
               .OnDelete(DeleteBehavior.Restrict);

        // No navigation exists on either side, so the line holds only AccCostCentreId and
        // AccBudgetId. These calls add the foreign keys and restrict deletion without giving a
        // property that loads the related row.
        builder.HasOne<AccCostCentre>()
               .WithMany()
               .HasForeignKey(x => x.AccCostCentreId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<AccBudget>()
               .WithMany()
               .HasForeignKey(x => x.AccBudgetId)
               .OnDelete(DeleteBehavior.Restrict);
    }
}
