/*
 * Registers the report menu entries by calling MenuSeedHelper.AddOrUpdateAsync once per entry, in
 * a fixed sequence. Each call passes an entry code, a display label, the code of its parent entry,
 * a page path or "#" for an entry that only groups children, a Font Awesome icon class and an
 * ordering number. Every parent created in this method is called before the children that name it.
 * For example, INV_REPORTS comes before INV_REGISTERS, which comes before the four register pages.
 * MOD_ACC, MOD_INV, MOD_SAL and REPORTS are only referenced here.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public static class ReportMenuSeeder
{
    public static async Task SeedAsync(ErpDbContext context)
    {
        // ACCOUNTING_REPORTS and INV_REPORTS both pass 30, but they hang from different parents,
        // MOD_ACC and MOD_INV.
        await MenuSeedHelper.AddOrUpdateAsync(context, "ACCOUNTING_REPORTS", "Accounting Reports", "MOD_ACC", "#", "fa-solid fa-chart-line", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_REPORTS", "Inventory Reports", "MOD_INV", "#", "fa-solid fa-boxes-stacked", 30);
        // This is the second level under INV_REPORTS: Registers takes 10 and Stocks, further down,
        // takes 20. Each of them then holds page entries numbered 10, 20, 30 and upward.
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_REGISTERS", "Registers", "INV_REPORTS", "#", "fa-solid fa-clipboard-list", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_INWARD_REGISTER", "Inward Register", "INV_REGISTERS", "/Inventory/Reports/InwardRegister", "fa-solid fa-arrow-down", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_OUTWARD_REGISTER", "Outward Register", "INV_REGISTERS", "/Inventory/Reports/OutwardRegister", "fa-solid fa-arrow-up", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_ITEMWISE_INWARD_REGISTER", "Item-wise Inward Register", "INV_REGISTERS", "/Inventory/Reports/ItemWiseInwardRegister", "fa-solid fa-arrow-down-long", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_ITEMWISE_OUTWARD_REGISTER", "Item-wise Outward Register", "INV_REGISTERS", "/Inventory/Reports/ItemWiseOutwardRegister", "fa-solid fa-arrow-up-long", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_STOCKS", "Stocks", "INV_REPORTS", "#", "fa-solid fa-cubes-stacked", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_CURRENT_STOCK", "Current Stock", "INV_STOCKS", "/Inventory/Reports/CurrentStock", "fa-solid fa-boxes", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_STOCK_LEDGER", "Stock Ledger", "INV_STOCKS", "/Inventory/Reports/StockLedger", "fa-solid fa-list", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_GODOWN_WISE_STOCK", "Godown-Wise Stock", "INV_STOCKS", "/Inventory/Reports/GodownWiseStock", "fa-solid fa-warehouse", 30);
        // These four entries hang from the top-level REPORTS entry that RootMenuSeeder creates,
        // not from INV_REPORTS. They also pass two extra false arguments that most other calls in
        // this method leave out.
        await MenuSeedHelper.AddOrUpdateAsync(context, "STOCK_ENQUIRY", "Stock Availability", "REPORTS", "/Inventory/StockAvailability", "fa-solid fa-boxes-stacked", 10, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BRANCH_STOCK", "Branch Stock Availability", "REPORTS", "/Inventory/BranchStock", "fa-solid fa-building-circle-check", 20, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SERIAL_ENQUIRY", "Serial Number Enquiry", "REPORTS", "/Inventory/Serials", "fa-solid fa-barcode", 30, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SERIAL_HISTORY", "Serial Movement History", "REPORTS", "/Inventory/Serials/History", "fa-solid fa-clock-rotate-left", 40, false, false);
        // The accounting pages under ACCOUNTING_REPORTS use 40, 45, 47, 48, 50 and 60. That leaves
        // only 46 and 49 free between Trial Balance and Cash Book if a page must go there.
        await MenuSeedHelper.AddOrUpdateAsync(context, "DAY_BOOK", "Day Book", "ACCOUNTING_REPORTS", "/Accounts/Reports/DayBook", "fa-solid fa-book-open", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "TRIAL_BALANCE", "Trial Balance", "ACCOUNTING_REPORTS", "/Accounts/Reports/TrialBalance", "fa-solid fa-scale-balanced", 45);
        await MenuSeedHelper.AddOrUpdateAsync(context, "PROFIT_LOSS", "Profit & Loss Account", "ACCOUNTING_REPORTS", "/Accounts/Reports/ProfitLoss", "fa-solid fa-chart-column", 47);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BALANCE_SHEET", "Balance Sheet", "ACCOUNTING_REPORTS", "/Accounts/Reports/BalanceSheet", "fa-solid fa-table-columns", 48);
        await MenuSeedHelper.AddOrUpdateAsync(context, "CASH_BOOK", "Cash Book", "ACCOUNTING_REPORTS", "/Accounts/Reports/CashBook", "fa-solid fa-money-bill-wave", 50);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BANK_BOOK", "Bank Book", "ACCOUNTING_REPORTS", "/Accounts/Reports/BankBook", "fa-solid fa-building-columns", 60);
        // GST_REPORTS sits under MOD_SAL with 90. That is above the 10, 15, 40 and 50 that
        // TransactionMenuSeeder gives the sales pages under the same parent code. Its three pages
        // follow as its children.
        await MenuSeedHelper.AddOrUpdateAsync(context, "GST_REPORTS", "GST Reports", "MOD_SAL", "#", "fa-solid fa-percent", 90);
        await MenuSeedHelper.AddOrUpdateAsync(context, "GST_B2B", "B2B (GSTR-1)", "GST_REPORTS", "/Transactions/Sales/GstReports/B2B", "fa-solid fa-file-invoice", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "GST_B2C", "B2C Sales", "GST_REPORTS", "/Transactions/Sales/GstReports/B2C", "fa-solid fa-file-invoice-dollar", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "GST_HSN", "HSN-wise Summary", "GST_REPORTS", "/Transactions/Sales/GstReports/HsnSummary", "fa-solid fa-table-list", 30);
    }
}
