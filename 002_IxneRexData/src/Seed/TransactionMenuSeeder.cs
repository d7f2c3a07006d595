/*
 * Registers the transaction page entries, placing each one directly under a module entry (MOD_ACC,
 * MOD_PUR or MOD_SAL) or under the root TRANSACTIONS entry, with no group in between. Every entry
 * here passes a page path, and none passes "#".
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public static class TransactionMenuSeeder
{
    public static async Task SeedAsync(ErpDbContext context)
    {
        await MenuSeedHelper.AddOrUpdateAsync(context, "ACCOUNTING_VOUCHER", "Accounting Vouchers", "MOD_ACC", "/Accounts/Vouchers/Index", "fa-solid fa-book", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "PURCHASE_ENTRY", "Purchase Entry", "MOD_PUR", "/Transactions/Purchase/Index", "fa-solid fa-file-invoice-dollar", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "PURCHASE_CONFIG", "Purchase Configuration", "MOD_PUR", "/Transactions/Purchase/Configuration", "fa-solid fa-gears", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SALES_ENTRY", "Sales Invoice", "MOD_SAL", "/Transactions/Sales/Index", "fa-solid fa-file-invoice", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SALES_CONFIG", "Sales Configuration", "MOD_SAL", "/Transactions/Sales/Configuration", "fa-solid fa-gears", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SALES_PRINT_CONFIG", "Print Configuration", "MOD_SAL", "/Transactions/Sales/PrintConfiguration", "fa-solid fa-printer", 50);
        // SALES_ORDER passes 15, between SALES_ENTRY's 10 and SALES_CONFIG's 40, even though it is
        // called after both configuration entries. The call order here therefore does not follow
        // the numbers.
        await MenuSeedHelper.AddOrUpdateAsync(context, "SALES_ORDER", "Sales Order", "MOD_SAL", "/Transactions/SalesOrder/Index", "fa-solid fa-cart-shopping", 15);
        // The stock entries under TRANSACTIONS use 50 to 80. TRANSFER_INDENT, STOCK_RECEIPT and
        // STOCK_ADJUSTMENT pass two extra false arguments that STOCK_TRANSFER leaves out.
        await MenuSeedHelper.AddOrUpdateAsync(context, "TRANSFER_INDENT", "Stock Transfer Indents", "TRANSACTIONS", "/Inventory/TransferIndents", "fa-solid fa-clipboard-list", 50, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "STOCK_TRANSFER", "Stock Transfer", "TRANSACTIONS", "/Inventory/StockTransfers", "fa-solid fa-arrow-right-arrow-left", 60);
        await MenuSeedHelper.AddOrUpdateAsync(context, "STOCK_RECEIPT", "Stock Transfer Receipt", "TRANSACTIONS", "/Inventory/StockReceipts", "fa-solid fa-truck-ramp-box", 70, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "STOCK_ADJUSTMENT", "Stock Adjustment", "TRANSACTIONS", "/Inventory/StockAdjustments", "fa-solid fa-scale-balanced", 80, false, false);
    }
}
