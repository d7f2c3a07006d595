/*
 * Builds the service menu in two levels: three group entries under MOD_SRV, then the pages under
 * each group. Every call goes through MenuSeedHelper.AddOrUpdateAsync with an entry code, a label,
 * a parent code, a page path or "#", a Font Awesome icon class and an ordering number. The three
 * group calls run before all the page calls that name them as parents. Unlike the static report,
 * root and transaction menu seeders shown here, this seeder is an ISeeder instance.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class ServiceMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // The groups under MOD_SRV are masters at 10, transactions at 20 and reports at 30. Each
        // passes "#" as its path, because its pages sit one level down.
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_MASTERS", "Service Masters", "MOD_SRV", "#", "fa-solid fa-database", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_TRANSACTIONS", "Service Transactions", "MOD_SRV", "#", "fa-solid fa-right-left", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORTS", "Service Reports", "MOD_SRV", "#", "fa-solid fa-chart-column", 30);

        // The master pages hang under SRV_MASTERS, numbered 10 to 60 in steps of 10. Each path
        // takes the form /Service/Masters/<Page>/Index.
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_TECHNICIAN", "Technician Master", "SRV_MASTERS", "/Service/Masters/Technician/Index", "fa-solid fa-user-gear", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_ACCESSORY", "Accessory Master", "SRV_MASTERS", "/Service/Masters/Accessory/Index", "fa-solid fa-bag-shopping", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_COMPLAINT", "Complaint Master", "SRV_MASTERS", "/Service/Masters/Complaint/Index", "fa-solid fa-truck-medical", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_SERVICE_CUSTOMER", "Service Customer", "SRV_MASTERS", "/Service/Masters/ServiceCustomer/Index", "fa-solid fa-person-walking", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_CUSTOMER_ASSET", "Customer Asset", "SRV_MASTERS", "/Service/Masters/CustomerAsset/Index", "fa-solid fa-microchip", 50);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_AMC_CONTRACT", "AMC Contract", "SRV_MASTERS", "/Service/Masters/AMCContract/Index", "fa-solid fa-file-shield", 60);

        // The transaction pages under SRV_TRANSACTIONS follow the same scheme, numbered 10 to 40,
        // in the order inward, job card, delivery and billing.
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_SERVICE_INWARD", "Service Inward", "SRV_TRANSACTIONS", "/Service/Transactions/Inward/Index", "fa-solid fa-boxes-stacked", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_JOB_CARD", "Job Card", "SRV_TRANSACTIONS", "/Service/Transactions/JobCard/Index", "fa-solid fa-clipboard-list", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_DELIVERY", "Service Delivery", "SRV_TRANSACTIONS", "/Service/Transactions/Delivery/Index", "fa-solid fa-truck-ramp-box", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_BILLING", "Service Billing", "SRV_TRANSACTIONS", "/Service/Transactions/Billing/Index", "fa-solid fa-file-invoice-dollar", 40);

        // SRV_DASHBOARD sits under SRV_REPORTS at 10, separate from the root DASHBOARD entry. The
        // five report pages follow at 20 to 60.
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_DASHBOARD", "Service Dashboard", "SRV_REPORTS", "/Service/Reports/Dashboard/Index", "fa-solid fa-gauge-high", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORT_JOB_STATUS", "Job Status", "SRV_REPORTS", "/Service/Reports/JobStatus/Index", "fa-solid fa-list-check", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORT_INWARD_REGISTER", "Inward Register", "SRV_REPORTS", "/Service/Reports/InwardRegister/Index", "fa-solid fa-registered", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORT_PARTS_USAGE", "Parts Usage", "SRV_REPORTS", "/Service/Reports/PartsUsage/Index", "fa-solid fa-gears", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORT_AMC_EXPIRY", "AMC Expiry", "SRV_REPORTS", "/Service/Reports/AmcExpiry/Index", "fa-solid fa-calendar-circle-exclamation", 50);
        await MenuSeedHelper.AddOrUpdateAsync(context, "SRV_REPORT_SERVICE_REVENUE", "Service Revenue", "SRV_REPORTS", "/Service/Reports/ServiceRevenue/Index", "fa-solid fa-money-bill-trend-up", 60);
    }
}
