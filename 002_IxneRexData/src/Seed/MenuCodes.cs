/*
 * Defines upper-case string codes grouped by area: six top-level sections, setup, accounting,
 * inventory and warehouse, purchase and sales, reports, and module families whose values share a
 * prefix such as WH_, CTMS_, HK_, SRV_, MFG_, LOG_, HR_ or PAY_. The class holds no state and no
 * methods; each member is a const string, so the compiler copies its literal into every assembly
 * that references it, and a changed value reaches those assemblies only after they are rebuilt.
 * Many names drop underscores or words that their values contain, so always read the value rather
 * than infer it from the name.
 */
namespace IxneRex.Data.Seed;

/// <summary>
/// Being static, the class cannot be instantiated; its members are reached only as MenuCodes.NAME.
/// No two constants here share a value, so adding one means checking the new string against all of
/// the existing values.
/// </summary>
public static class MenuCodes
{
    /// <summary>
    /// In these six, the name and the value are the same text, which is not true of many members
    /// further down.
    /// </summary>
    public const string DASHBOARD = "DASHBOARD";
    public const string MASTERS = "MASTERS";
    public const string TRANSACTIONS = "TRANSACTIONS";
    public const string REPORTS = "REPORTS";
    public const string ADMIN = "ADMIN";
    public const string UTILITIES = "UTILITIES";

    // Accounts root
    public const string ACCOUNTS = "ACCOUNTS";
    /// <summary>
    /// The name has no underscore but the value does: ACCOUNTINGREPORTS holds "ACCOUNTING_REPORTS".
    /// </summary>
    public const string ACCOUNTINGREPORTS = "ACCOUNTING_REPORTS";

    // Inventory Items
    public const string INVENTORYITEMS = "INVENTORY_ITEMS";

    /// <summary>
    /// Underscore use varies inside this group: BRANCHCONFIG, GLOBALCONFIG and NUMBERSERIES are
    /// single words, while ROLEBRANCHACCESS holds "ROLE_BRANCH_ACCESS" and BUSINESSMODULE holds
    /// "BUSINESS_MODULE".
    /// </summary>
    public const string COMPANY = "COMPANY";
    public const string BRANCH = "BRANCH";
    public const string BRANCHCONFIG = "BRANCHCONFIG";
    public const string ROLEBRANCHACCESS = "ROLE_BRANCH_ACCESS";
    public const string FINYEAR = "FINYEAR";
    public const string USER = "USER";
    public const string ROLE = "ROLE";
    public const string MENU = "MENU";
    public const string PERMISSION = "PERMISSION";
    public const string NUMBERSERIES = "NUMBERSERIES";
    public const string GLOBALCONFIG = "GLOBALCONFIG";
    public const string GSTINTEGRATION = "GSTINTEGRATION";
    public const string TALLYINTEGRATION = "TALLYINTEGRATION";
    public const string BUSINESSMODULE = "BUSINESS_MODULE";

    /// <summary>
    /// ACCGROUP, COSTCENTRE and ACCOUNTINGCONFIG gain underscores in their values ("ACC_GROUP",
    /// "COST_CENTRE", "ACCOUNTING_CONFIG"), while LEDGER and BUDGET match their names.
    /// </summary>
    public const string LEDGER = "LEDGER";
    public const string ACCGROUP = "ACC_GROUP";
    public const string COSTCENTRE = "COST_CENTRE";
    public const string BUDGET = "BUDGET";
    public const string ACCOUNTINGCONFIG = "ACCOUNTING_CONFIG";

    /// <summary>
    /// ITEMS holds "ITEMS" and is a separate code from INVENTORYITEMS ("INVENTORY_ITEMS");
    /// ITEMGROUP and ITEMCATEGORY keep no underscore in either the name or the value.
    /// </summary>
    public const string ITEMS = "ITEMS";
    public const string ITEMGROUP = "ITEMGROUP";
    public const string ITEMCATEGORY = "ITEMCATEGORY";
    public const string UOM = "UOM";
    public const string BRAND = "BRAND";
    public const string WAREHOUSE = "WAREHOUSE";

    // Warehouse Management (WH_*)
    public const string WHMASTERS = "WH_MASTERS";
    /// <summary>
    /// Every WH constant's name runs the prefix straight into the rest, while its value has
    /// underscores: WHSTORAGETYPE holds "WH_STORAGE_TYPE", so a search for "WHSTORAGETYPE" inside
    /// stored text finds nothing.
    /// </summary>
    public const string WHTRANSACTIONS = "WH_TRANSACTIONS";
    public const string WHREPORTS = "WH_REPORTS";
    public const string WHLOCATION = "WH_LOCATION";
    public const string WHZONE = "WH_ZONE";
    public const string WHAISLE = "WH_AISLE";
    public const string WHRACK = "WH_RACK";
    public const string WHBIN = "WH_BIN";
    public const string WHSTORAGETYPE = "WH_STORAGE_TYPE";
    public const string WHCARGOINWARD = "WH_CARGO_INWARD";
    public const string WHCARGOSHIFTING = "WH_CARGO_SHIFTING";
    public const string WHSTOCKREPORT = "WH_STOCK_REPORT";
    public const string WHMOVEMENTREPORT = "WH_MOVEMENT_REPORT";
    /// <summary>
    /// GODOWN, LOCATION and RACK carry no WH_ prefix, so "LOCATION" and "WH_LOCATION", or "RACK"
    /// and "WH_RACK", are different strings and an ordinal comparison never treats them as one.
    /// INVSETTINGS shares the "INV_" value prefix with the inventory report codes below.
    /// </summary>
    public const string INVSETTINGS = "INV_SETTINGS";
    public const string GODOWN = "GODOWN";
    public const string LOCATION = "LOCATION";
    public const string RACK = "RACK";
    public const string OPENINGSTOCK = "OPENING_STOCK";
    public const string TRANSFERINDENT = "TRANSFER_INDENT";
    public const string STOCKTRANSFER = "STOCK_TRANSFER";
    public const string STOCKRECEIPT = "STOCK_RECEIPT";
    public const string STOCKADJUSTMENT = "STOCK_ADJUSTMENT";

    /// <summary>
    /// The name and value differ only by the underscore: "ACCOUNTING_VOUCHER".
    /// </summary>
    public const string ACCOUNTINGVOUCHER = "ACCOUNTING_VOUCHER";

    /// <summary>
    /// PURCHASE holds "PURCHASE_ENTRY", not "PURCHASE", so code that builds a code string from the
    /// constant's name would produce a value that appears nowhere in this class.
    /// </summary>
    public const string PURCHASE = "PURCHASE_ENTRY";
    public const string PURCHASECONFIG = "PURCHASE_CONFIG";

    /// <summary>
    /// SALES holds "SALES_ENTRY". A prefix test on "SALES_" matches all five codes in this group
    /// (entry, config, print config, order, order config), while an exact test on "SALES_ORDER"
    /// matches just one.
    /// </summary>
    public const string SALES = "SALES_ENTRY";
    public const string SALESCONFIG = "SALES_CONFIG";
    public const string SALESPRINTCONFIG = "SALES_PRINT_CONFIG";
    public const string SALESORDER = "SALES_ORDER";
    public const string SALESORDERCONFIG = "SALES_ORDER_CONFIG";

    /// <summary>
    /// These four enquiry and history codes have no shared prefix, so a prefix test cannot select
    /// them as a group.
    /// </summary>
    public const string SERIALENQUIRY = "SERIAL_ENQUIRY";
    public const string STOCKENQUIRY = "STOCK_ENQUIRY";
    public const string BRANCHSTOCK = "BRANCH_STOCK";
    public const string SERIALHISTORY = "SERIAL_HISTORY";

    /// <summary>
    /// Both values are single words and equal their names.
    /// </summary>
    public const string TAX = "TAX";
    public const string CURRENCY = "CURRENCY";

    /// <summary>
    /// Every value from here to ITEMWISEOUTWARDREGISTER starts with "INV_", as does INVSETTINGS
    /// above, so a test on "INV_" selects INV_SETTINGS along with these reports and registers.
    /// </summary>
    public const string INVREPORTS = "INV_REPORTS";
    public const string INVSTOCKLEDGER = "INV_STOCK_LEDGER";
    public const string INVCURRENTSTOCK = "INV_CURRENT_STOCK";
    public const string INVGODOWNWISESTOCK = "INV_GODOWN_WISE_STOCK";
    public const string INVREGISTERS = "INV_REGISTERS";
    public const string INVSTOCKS = "INV_STOCKS";
    /// <summary>
    /// These four names omit the INV part that their values begin with: INWARDREGISTER holds
    /// "INV_INWARD_REGISTER" and ITEMWISEOUTWARDREGISTER holds "INV_ITEMWISE_OUTWARD_REGISTER".
    /// </summary>
    public const string INWARDREGISTER = "INV_INWARD_REGISTER";
    public const string OUTWARDREGISTER = "INV_OUTWARD_REGISTER";
    public const string ITEMWISEINWARDREGISTER = "INV_ITEMWISE_INWARD_REGISTER";
    public const string ITEMWISEOUTWARDREGISTER = "INV_ITEMWISE_OUTWARD_REGISTER";

    /// <summary>
    /// Each name joins two words that the value separates with an underscore, for example
    /// TRIALBALANCE holding "TRIAL_BALANCE".
    /// </summary>
    public const string CASHBOOK = "CASH_BOOK";
    public const string BANKBOOK = "BANK_BOOK";
    public const string DAYBOOK = "DAY_BOOK";
    public const string TRIALBALANCE = "TRIAL_BALANCE";
    public const string PROFITLOSS = "PROFIT_LOSS";
    public const string BALANCESHEET = "BALANCE_SHEET";

    /// <summary>
    /// The REPORT codes have no underscore at all, unlike the GST group that follows: REPORTGST
    /// holds "REPORTGST" and GSTREPORTS holds "GST_REPORTS", which are two distinct codes.
    /// </summary>
    public const string REPORTMASTER = "REPORTMASTER";
    public const string REPORTINVENTORY = "REPORTINVENTORY";
    public const string REPORTPURCHASE = "REPORTPURCHASE";
    public const string REPORTSALES = "REPORTSALES";
    public const string REPORTFINANCE = "REPORTFINANCE";
    public const string REPORTGST = "REPORTGST";
    /// <summary>
    /// A prefix test on "GST_" selects these four codes but not GSTINTEGRATION, whose value
    /// "GSTINTEGRATION" has no underscore after GST.
    /// </summary>
    public const string GSTREPORTS = "GST_REPORTS";
    public const string GSTB2B = "GST_B2B";
    public const string GSTB2C = "GST_B2C";
    public const string GSTHSN = "GST_HSN";
    /// <summary>
    /// The value is a single word, "REPORTSYSTEM", like the other REPORT codes above.
    /// </summary>
    public const string REPORTSYSTEM = "REPORTSYSTEM";

    /// <summary>
    /// From here on, names and values are spelled the same, underscores included. Testing on
    /// "CTMS_" picks out every child code while leaving out the root "CTMS"; testing on "CTMS"
    /// alone matches the root as well.
    /// </summary>
    public const string CTMS = "CTMS";
    public const string CTMS_SETUP = "CTMS_SETUP";
    public const string CTMS_MASTERS = "CTMS_MASTERS";
    public const string CTMS_TRANSACTIONS = "CTMS_TRANSACTIONS";
    public const string CTMS_CYLINDER_TRANSACTION = "CTMS_CYLINDER_TRANSACTION";
    public const string CTMS_BILLING = "CTMS_BILLING";
    public const string CTMS_OUTSTANDING = "CTMS_OUTSTANDING";
    public const string CTMS_REPORTS = "CTMS_REPORTS";
    public const string CTMS_CONFIGURATION = "CTMS_CONFIGURATION";

    /// <summary>
    /// Three codes here are easy to confuse: CTMS_CYLINDER_ITEM_HISTORY, CTMS_CYLINDER_HISTORY and
    /// CTMS_ITEM_CHANGE_HISTORY further down are three separate strings.
    /// </summary>
    public const string CTMS_PARTY_ITEM_RATE = "CTMS_PARTY_ITEM_RATE";
    public const string CTMS_PARTY_ITEM_RENTAL = "CTMS_PARTY_ITEM_RENTAL";
    public const string CTMS_QUANTITY_OPENING = "CTMS_QUANTITY_OPENING";
    public const string CTMS_CYLINDER_OPENING = "CTMS_CYLINDER_OPENING";
    public const string CTMS_CYLINDER_MASTER = "CTMS_CYLINDER_MASTER";
    public const string CTMS_VEHICLE_MASTER = "CTMS_VEHICLE_MASTER";
    public const string CTMS_VEHICLE_LOAD = "CTMS_VEHICLE_LOAD";
    public const string CTMS_EMPTY_EXCEPTIONS = "CTMS_EMPTY_EXCEPTIONS";
    public const string CTMS_PRODUCTION_BATCH = "CTMS_PRODUCTION_BATCH";
    public const string CTMS_CYLINDER_ITEM_HISTORY = "CTMS_CYLINDER_ITEM_HISTORY";

    /// <summary>
    /// CTMS_EMPTY_OUTWARD is itself a prefix of CTMS_EMPTY_OUTWARD_RETURN, so a StartsWith test on
    /// the first value also matches the second.
    /// </summary>
    public const string CTMS_STOCK_IN = "CTMS_STOCK_IN";
    public const string CTMS_SALES = "CTMS_SALES";
    public const string CTMS_EMPTY_RETURN = "CTMS_EMPTY_RETURN";
    public const string CTMS_EMPTY_OUTWARD = "CTMS_EMPTY_OUTWARD";
    public const string CTMS_SALES_RETURN = "CTMS_SALES_RETURN";
    public const string CTMS_EMPTY_OUTWARD_RETURN = "CTMS_EMPTY_OUTWARD_RETURN";
    public const string CTMS_DAMAGE_RETURN = "CTMS_DAMAGE_RETURN";
    public const string CTMS_SCRAP = "CTMS_SCRAP";
    public const string CTMS_UNBILLED_DC = "CTMS_UNBILLED_DC";
    public const string CTMS_GENERATE_INVOICE = "CTMS_GENERATE_INVOICE";
    public const string CTMS_INVOICE_DC_LINK = "CTMS_INVOICE_DC_LINK";

    /// <summary>
    /// CTMS_VEHICLE_DASHBOARD and SRV_DASHBOARD are distinct from the top-level DASHBOARD; only an
    /// exact comparison keeps them apart from it.
    /// </summary>
    public const string CTMS_PARTY_OUTSTANDING = "CTMS_PARTY_OUTSTANDING";
    public const string CTMS_ITEM_OUTSTANDING = "CTMS_ITEM_OUTSTANDING";
    public const string CTMS_OWNER_OUTSTANDING = "CTMS_OWNER_OUTSTANDING";
    public const string CTMS_AGEING = "CTMS_AGEING";
    public const string CTMS_RENTAL = "CTMS_RENTAL";
    public const string CTMS_CYLINDER_HISTORY = "CTMS_CYLINDER_HISTORY";
    public const string CTMS_CURRENT_STATUS = "CTMS_CURRENT_STATUS";
    public const string CTMS_MOVEMENT_REGISTER = "CTMS_MOVEMENT_REGISTER";
    public const string CTMS_RECONCILIATION = "CTMS_RECONCILIATION";
    public const string CTMS_TEST_DUE = "CTMS_TEST_DUE";
    public const string CTMS_ITEM_CHANGE_HISTORY = "CTMS_ITEM_CHANGE_HISTORY";
    public const string CTMS_CYLINDER_STOCKS = "CTMS_CYLINDER_STOCKS";
    public const string CTMS_VEHICLE_DASHBOARD = "CTMS_VEHICLE_DASHBOARD";
    public const string CTMS_DISPATCH_REGISTER = "CTMS_DISPATCH_REGISTER";

    // House-Keeping
    public const string HOUSEKEEPING = "HOUSEKEEPING";
    /// <summary>
    /// The HK_ codes share a prefix that the root "HOUSEKEEPING" does not start with, so a test on
    /// "HK_" never matches the root itself.
    /// </summary>
    public const string HK_TEMPLATES = "HK_TEMPLATES";
    public const string HK_IMPORT = "HK_IMPORT";
    public const string HK_IMPORTLOG = "HK_IMPORTLOG";

    // Service Management
    public const string SRV = "SRV";
    /// <summary>
    /// Report codes in this group begin "SRV_REPORT_", while the group node is SRV_REPORTS, so a
    /// test on "SRV_REPORT" matches the group node along with the five reports.
    /// </summary>
    public const string SRV_MASTERS = "SRV_MASTERS";
    public const string SRV_TRANSACTIONS = "SRV_TRANSACTIONS";
    public const string SRV_REPORTS = "SRV_REPORTS";
    public const string SRV_SETUP = "SRV_SETUP";
    public const string SRV_TECHNICIAN = "SRV_TECHNICIAN";
    public const string SRV_ACCESSORY = "SRV_ACCESSORY";
    public const string SRV_COMPLAINT = "SRV_COMPLAINT";
    public const string SRV_SERVICE_CUSTOMER = "SRV_SERVICE_CUSTOMER";
    public const string SRV_CUSTOMER_ASSET = "SRV_CUSTOMER_ASSET";
    public const string SRV_AMC_CONTRACT = "SRV_AMC_CONTRACT";
    public const string SRV_SERVICE_INWARD = "SRV_SERVICE_INWARD";
    public const string SRV_JOB_CARD = "SRV_JOB_CARD";
    public const string SRV_DELIVERY = "SRV_DELIVERY";
    public const string SRV_BILLING = "SRV_BILLING";
    public const string SRV_REPORT_JOB_STATUS = "SRV_REPORT_JOB_STATUS";
    public const string SRV_REPORT_INWARD_REGISTER = "SRV_REPORT_INWARD_REGISTER";
    public const string SRV_REPORT_PARTS_USAGE = "SRV_REPORT_PARTS_USAGE";
    public const string SRV_REPORT_AMC_EXPIRY = "SRV_REPORT_AMC_EXPIRY";
    public const string SRV_REPORT_SERVICE_REVENUE = "SRV_REPORT_SERVICE_REVENUE";
    public const string SRV_DASHBOARD = "SRV_DASHBOARD";

    // Manufacturing / BoM
    public const string MFG = "MFG";
    /// <summary>
    /// Like the service group, report codes start "MFG_REPORT_" and the group node is MFG_REPORTS.
    /// </summary>
    public const string MFG_MASTERS = "MFG_MASTERS";
    public const string MFG_TRANSACTIONS = "MFG_TRANSACTIONS";
    public const string MFG_REPORTS = "MFG_REPORTS";
    public const string MFG_CONFIGURATION = "MFG_CONFIGURATION";
    public const string MFG_BOM = "MFG_BOM";
    public const string MFG_PRODUCTION_PLAN = "MFG_PRODUCTION_PLAN";
    public const string MFG_PRODUCTION_ENTRY = "MFG_PRODUCTION_ENTRY";
    public const string MFG_REPORT_BOM_LIST = "MFG_REPORT_BOM_LIST";
    public const string MFG_REPORT_PRODUCTION_REGISTER = "MFG_REPORT_PRODUCTION_REGISTER";

    // Shipping & Logistics
    public const string LOG = "LOG";
    /// <summary>
    /// Report codes here start "LOG_RPT_", not "LOG_REPORT", so they share only "LOG_" with the
    /// group node LOG_REPORTS. LOG_EXPORT is a prefix of the three LOG_EXPORT_ values, and
    /// LOG_IMPORT of LOG_IMPORT_CARGO.
    /// </summary>
    public const string LOG_CONFIGURATION = "LOG_CONFIGURATION";
    public const string LOG_MASTERS = "LOG_MASTERS";
    public const string LOG_DESTINATION = "LOG_DESTINATION";
    public const string LOG_FREIGHT_RATE = "LOG_FREIGHT_RATE";
    public const string LOG_CONTAINER = "LOG_CONTAINER";
    public const string LOG_EXPORT = "LOG_EXPORT";
    public const string LOG_EXPORT_INWARD = "LOG_EXPORT_INWARD";
    public const string LOG_EXPORT_OUTWARD = "LOG_EXPORT_OUTWARD";
    public const string LOG_EXPORT_SHIPMENT = "LOG_EXPORT_SHIPMENT";
    public const string LOG_IMPORT = "LOG_IMPORT";
    public const string LOG_IMPORT_CARGO = "LOG_IMPORT_CARGO";
    public const string LOG_TRANSACTIONS = "LOG_TRANSACTIONS";
    public const string LOG_CHARGES = "LOG_CHARGES";
    public const string LOG_TRACKING = "LOG_TRACKING";
    public const string LOG_REPORTS = "LOG_REPORTS";
    public const string LOG_RPT_SHIPMENT_SUMMARY = "LOG_RPT_SHIPMENT_SUMMARY";
    public const string LOG_RPT_CARGO_REGISTER = "LOG_RPT_CARGO_REGISTER";
    public const string LOG_RPT_FREIGHT_REVENUE = "LOG_RPT_FREIGHT_REVENUE";
    public const string LOG_RPT_CONTAINER_TRACKING = "LOG_RPT_CONTAINER_TRACKING";
    public const string LOG_SHIPPING_LINE = "LOG_SHIPPING_LINE";
    public const string LOG_VESSEL = "LOG_VESSEL";

    // HR & Payroll
    public const string HR = "HR";
    /// <summary>
    /// HR and PAY are separate roots: no PAY_ value begins with "HR_", so a test on "HR_" leaves
    /// payroll codes out.
    /// </summary>
    public const string HR_MASTERS = "HR_MASTERS";
    public const string HR_DEPARTMENT = "HR_DEPARTMENT";
    public const string HR_DESIGNATION = "HR_DESIGNATION";
    public const string HR_EMPLOYEE = "HR_EMPLOYEE";

    /// <summary>
    /// PAY_EMPLOYEE_SETUP is a different string from HR_EMPLOYEE; each value here starts with
    /// "PAY_" except the root "PAY".
    /// </summary>
    public const string PAY = "PAY";
    public const string PAY_MASTERS = "PAY_MASTERS";
    public const string PAY_TRANSACTIONS = "PAY_TRANSACTIONS";
    public const string PAY_CONFIGURATION = "PAY_CONFIGURATION";
    public const string PAY_SALARY_COMPONENT = "PAY_SALARY_COMPONENT";
    public const string PAY_SALARY_STRUCTURE = "PAY_SALARY_STRUCTURE";
    public const string PAY_EMPLOYEE_SETUP = "PAY_EMPLOYEE_SETUP";
    public const string PAY_PAYROLL_RUN = "PAY_PAYROLL_RUN";
}
