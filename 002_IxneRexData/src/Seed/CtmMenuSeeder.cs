/*
 * Builds the cylinder (CTMS) menu tree under the MOD_CYL module by calling
 * MenuSeedHelper.AddOrUpdateAsync once per entry. Each call passes a menu code, a title, the code
 * of its parent entry, a route ("#" for group entries), an icon class and a sort number. The four
 * group entries come first, and every later leaf names one of them as its parent. Between and
 * after the calls, the method queries AdmMenus directly to switch off older transaction entries,
 * an old opening entry and two former group entries, saving after each block. Because these
 * switch-offs follow the add-or-update calls, the listed entries end each successful run inactive
 * and hidden.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class CtmMenuSeeder : ISeeder
{
    /// <summary>
    /// The last argument is a sort number, and the same values recur under different parent codes.
    /// For example, 10 is used under CTMS_MASTERS, CTMS_TRANSACTIONS, CTMS_REPORTS and CTMS_SETUP,
    /// while the four groups themselves use 10 to 40 under MOD_CYL.
    /// </summary>
    public async Task SeedAsync(ErpDbContext context)
    {
        // Core code-driven CTMS masters, transactions and reports
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_MASTERS",
            "Cylinder Management",
            "MOD_CYL",
            "#",
            "fa-solid fa-database",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_TRANSACTIONS",
            "Cylinder Transactions",
            "MOD_CYL",
            "#",
            "fa-solid fa-right-left",
            20);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_REPORTS",
            "Cylinder Reports",
            "MOD_CYL",
            "#",
            "fa-solid fa-chart-column",
            30);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_SETUP",
            "Cylinder Configuration",
            "MOD_CYL",
            "#",
            "fa-solid fa-sliders",
            40);

        // Leaf entries differ from groups in two ways: they pass a group code instead of MOD_CYL
        // as parent, and they pass a page route instead of "#".
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CYLINDER_MASTER",
            "Cylinder Master",
            "CTMS_MASTERS",
            "/CTMS/Masters/Cylinders/Index",
            "fa-solid fa-fire-extinguisher",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_VEHICLE_MASTER",
            "Vehicle Master",
            "CTMS_MASTERS",
            "/CTMS/Masters/Vehicles/Index",
            "fa-solid fa-truck",
            15);

        // This title also appears under CTMS_REPORTS with a different code
        // (CTMS_ITEM_CHANGE_HISTORY) and a different route, so the title alone doesn't identify an
        // entry; the code does.
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CYLINDER_ITEM_HISTORY",
            "Item / Gas Change History",
            "CTMS_MASTERS",
            "/CTMS/Masters/CylinderItemHistory/Index",
            "fa-solid fa-arrows-rotate",
            20);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_PARTY_ITEM_RATE",
            "Party Item Rate",
            "CTMS_MASTERS",
            "/CTMS/Setup/PartyItemRate/Index",
            "fa-solid fa-tags",
            30);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_PARTY_ITEM_RENTAL",
            "Party Item Rental",
            "CTMS_MASTERS",
            "/CTMS/Setup/PartyItemRental/Index",
            "fa-solid fa-hand-holding-dollar",
            40);

        // Sort numbers 5 and 8 place these two ahead of the transaction leaves that stay switched
        // on here (10, 15, 18 and 19).
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_VEHICLE_DASHBOARD",
            "Vehicle Dashboard",
            "CTMS_TRANSACTIONS",
            "/CTMS/Dashboard/Index",
            "fa-solid fa-gauge-high",
            5);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_DISPATCH_REGISTER",
            "Customer-wise Dispatch",
            "CTMS_TRANSACTIONS",
            "/CTMS/Dispatch/Index",
            "fa-solid fa-truck-ramp-box",
            8);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CYLINDER_TRANSACTION",
            "Cylinder Transaction",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/Index",
            "fa-solid fa-right-left",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_VEHICLE_LOAD",
            "Vehicle Loading",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/VehicleLoading/Index",
            "fa-solid fa-boxes-packing",
            15);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_EMPTY_EXCEPTIONS",
            "Empty Exceptions",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/EmptyExceptions/Index",
            "fa-solid fa-clipboard-question",
            18);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_PRODUCTION_BATCH",
            "Production Batch",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/ProductionBatch/Index",
            "fa-solid fa-industry",
            19);

        // The eight calls from here through CTMS_SCRAP still add or update their entries. Every
        // one of these codes is listed in oldTransactionCodes below, so each ends this run
        // inactive and hidden.
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_STOCK_IN",
            "Stock In",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/StockIn/Index",
            "fa-solid fa-arrow-down-wide-short",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_SALES",
            "Sales / Delivery Challan",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/Sales/Index",
            "fa-solid fa-truck-fast",
            20);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_EMPTY_RETURN",
            "Empty Cylinder Return",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/EmptyReturn/Index",
            "fa-solid fa-arrow-up-short-wide",
            30);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_EMPTY_OUTWARD",
            "Empty Outward",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/EmptyOutward/Index",
            "fa-solid fa-right-from-bracket",
            40);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_SALES_RETURN",
            "Sales Return",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/SalesReturn/Index",
            "fa-solid fa-left-right",
            50);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_EMPTY_OUTWARD_RETURN",
            "Empty Outward Return",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/EmptyOutwardReturn/Index",
            "fa-solid fa-left-to-bracket",
            60);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_DAMAGE_RETURN",
            "Damage Return",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/DamageReturn/Index",
            "fa-solid fa-triangle-exclamation",
            70);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_SCRAP",
            "Scrap",
            "CTMS_TRANSACTIONS",
            "/CTMS/Transactions/Scrap/Index",
            "fa-solid fa-trash-can",
            80);

        // These strings must match the codes passed in the calls above, because the lookup
        // compares MenuCode for equality.
        var oldTransactionCodes = new[]
        {
            "CTMS_STOCK_IN",
            "CTMS_SALES",
            "CTMS_EMPTY_RETURN",
            "CTMS_EMPTY_OUTWARD",
            "CTMS_SALES_RETURN",
            "CTMS_EMPTY_OUTWARD_RETURN",
            "CTMS_DAMAGE_RETURN",
            "CTMS_SCRAP"
        };

        // EF Core translates Contains over a local array into an SQL IN list, so one query loads
        // every matching row. Codes with no row are simply absent, and an empty result leaves the
        // loop with nothing to change.
        var oldTransactionMenus = await context.AdmMenus
            .Where(x => oldTransactionCodes.Contains(x.MenuCode))
            .ToListAsync();

        // Rows are hidden by clearing both flags and stamping SYSTEM as modifier; nothing is
        // deleted, so the records stay in the table.
        foreach (var menu in oldTransactionMenus)
        {
            menu.IsActive = false;
            menu.IsVisible = false;
            menu.UserModified = "SYSTEM";
        }

        // Writes the hiding before the report entries are handled; DbSeeder saves again after this
        // method returns.
        await context.SaveChangesAsync();

        // The report group holds history, status and stock reports at 10 to 60. It also holds
        // entries whose routes sit under /CTMS/Outstanding and /CTMS/Billing at 70 to 140.
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CYLINDER_HISTORY",
            "Cylinder History",
            "CTMS_REPORTS",
            "/CTMS/Reports/CylinderHistory/Index",
            "fa-solid fa-clock-rotate-left",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CURRENT_STATUS",
            "Current Status",
            "CTMS_REPORTS",
            "/CTMS/Reports/CurrentStatus/Index",
            "fa-solid fa-circle-info",
            20);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_MOVEMENT_REGISTER",
            "Movement Register",
            "CTMS_REPORTS",
            "/CTMS/Reports/MovementRegister/Index",
            "fa-solid fa-route",
            30);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_RECONCILIATION",
            "Item / Owner Reconciliation",
            "CTMS_REPORTS",
            "/CTMS/Reports/Reconciliation/Index",
            "fa-solid fa-scale-balanced",
            40);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_TEST_DUE",
            "Test Due",
            "CTMS_REPORTS",
            "/CTMS/Reports/TestDue/Index",
            "fa-solid fa-flask",
            50);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CYLINDER_STOCKS",
            "Cylinder Stocks",
            "CTMS_REPORTS",
            "/CTMS/Reports/CylinderStocks/Index",
            "fa-solid fa-boxes-stacked",
            55);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_ITEM_CHANGE_HISTORY",
            "Item / Gas Change History",
            "CTMS_REPORTS",
            "/CTMS/Reports/ItemChangeHistory/Index",
            "fa-solid fa-arrows-rotate",
            60);

        // These outstanding and billing entries name CTMS_REPORTS as parent rather than
        // CTMS_OUTSTANDING or CTMS_BILLING, which are hidden at the end of this method.
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_PARTY_OUTSTANDING",
            "Party Outstanding",
            "CTMS_REPORTS",
            "/CTMS/Outstanding/Party/Index",
            "fa-solid fa-users",
            70);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_ITEM_OUTSTANDING",
            "Item-wise Outstanding",
            "CTMS_REPORTS",
            "/CTMS/Outstanding/Item/Index",
            "fa-solid fa-boxes-stacked",
            80);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_OWNER_OUTSTANDING",
            "Owner-wise Outstanding",
            "CTMS_REPORTS",
            "/CTMS/Outstanding/Owner/Index",
            "fa-solid fa-hand-holding-heart",
            90);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_AGEING",
            "Ageing (Cylinder mode)",
            "CTMS_REPORTS",
            "/CTMS/Outstanding/Ageing/Index",
            "fa-solid fa-hourglass-half",
            100);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_RENTAL",
            "Rental (Cylinder mode)",
            "CTMS_REPORTS",
            "/CTMS/Outstanding/Rental/Index",
            "fa-solid fa-hand-holding-dollar",
            110);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_UNBILLED_DC",
            "Unbilled Delivery Challans",
            "CTMS_REPORTS",
            "/CTMS/Billing/UnbilledDc/Index",
            "fa-solid fa-file-circle-question",
            120);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_GENERATE_INVOICE",
            "Generate Sales Invoice",
            "CTMS_REPORTS",
            "/CTMS/Billing/GenerateInvoice/Index",
            "fa-solid fa-file-invoice",
            130);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_INVOICE_DC_LINK",
            "Invoice / DC Link",
            "CTMS_REPORTS",
            "/CTMS/Billing/InvoiceDcLink/Index",
            "fa-solid fa-link",
            140);

        // The setup group holds general configuration and quantity opening; the older
        // CTMS_CYLINDER_OPENING entry is hidden just below.
        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_CONFIGURATION",
            "General Configuration",
            "CTMS_SETUP",
            "/CTMS/Setup/Configuration/Index",
            "fa-solid fa-gear",
            10);

        await MenuSeedHelper.AddOrUpdateAsync(
            context,
            "CTMS_QUANTITY_OPENING",
            "Quantity Opening",
            "CTMS_SETUP",
            "/CTMS/Setup/QuantityOpening/Index",
            "fa-solid fa-boxes-stacked",
            20);

        // Hide the old cylinder opening menu.
        var oldOpeningMenu = await context.AdmMenus
            .FirstOrDefaultAsync(x => x.MenuCode == "CTMS_CYLINDER_OPENING");

        // When the code has never been seeded, the lookup returns null and this step is skipped.
        // The change is only tracked here and is written by the final SaveChangesAsync.
        if (oldOpeningMenu != null)
        {
            oldOpeningMenu.IsActive = false;
            oldOpeningMenu.IsVisible = false;
            oldOpeningMenu.UserModified = "SYSTEM";
        }

        // Hide the superseded CTMS groups after the report menus are added.
        var legacyParentCodes = new[] { "CTMS_BILLING", "CTMS_OUTSTANDING" };
        // Each former group code is looked up separately, a missing code is skipped, and only the
        // first row with a matching code is changed. Only the group rows themselves are hidden;
        // entries that point at them as parent are not touched here.
        foreach (var code in legacyParentCodes)
        {
            var parent = await context.AdmMenus.FirstOrDefaultAsync(x => x.MenuCode == code);
            if (parent != null)
            {
                parent.IsActive = false;
                parent.IsVisible = false;
                parent.UserModified = "SYSTEM";
            }
        }

        // Writes the opening-entry and former-group changes; when none of those rows exist,
        // nothing is pending and nothing is written.
        await context.SaveChangesAsync();
    }
}
