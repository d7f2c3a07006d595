/*
 * Declares the fixed catalogue of master tables that can be bulk-imported from CSV. Each table is
 * described by a MasterTableDefinition that names the entity type, its code and id properties, a
 * factory for new instances and an ordered list of ImportColumn entries, each mapping a CSV header
 * to an entity property. Build creates the catalogue once, when the class is first used, and
 * Tables exposes it; Find picks one definition by key, ignoring case. Columns are composed through
 * small private helpers that each fix one ImportValueKind. Lookup columns refer to other entries
 * by their TableKey strings, and those strings are what tie the definitions together.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Service;

namespace IxneRex.Infrastructure.HouseKeeping;

/// <summary>
/// Static registry of every master the House Keeping Import/Export module
/// exposes for CSV bulk import. Each definition is the single source of truth
/// for its column list, parsing rules, lookup keys and safe-create factory.
/// </summary>
public static class MasterImportRegistry
{
    /// <summary>
    /// Holds a table key as a shared constant so that callers and column definitions can refer to
    /// it without repeating the literal. Only the financial-year key lives here; the keys of the
    /// tables built below are written inline as string literals.
    /// </summary>
    public static class Keys
    {
        /// <summary>
        /// Serves as the LookupTableKey of the budget's Financial Year Name column. No definition
        /// in Tables carries this key, so Find(Keys.FinancialYears) returns null from this
        /// registry.
        /// </summary>
        public const string FinancialYears = "FINANCIAL_YEARS";
    }

    /// <summary>
    /// The static initialiser calls Build once, on first use of the class. Every later read returns
    /// that same list, so all callers share one set of definitions and column lists instead of
    /// rebuilding them for each import. The list is exposed only as IReadOnlyList, which has no add
    /// or remove members.
    /// </summary>
    public static IReadOnlyList<MasterTableDefinition> Tables { get; } = Build();

    /// <summary>
    /// Returns the definition whose TableKey matches tableKey when case is ignored, or null when no
    /// definition matches.
    /// </summary>
    public static MasterTableDefinition? Find(string tableKey)
    {
        // Scans the 22 entries in order with FirstOrDefault. All TableKeys are distinct, so at
        // most one entry can match. For example, Find("ledgers") and Find("LEDGERS") both return
        // the Account Ledgers definition. An unknown key returns null, and so does a null
        // argument, because string.Equals returns false when its argument is null.
        return Tables.FirstOrDefault(x => x.TableKey.Equals(tableKey, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Creates the full list of 22 definitions, one for each importable master, using collection
    /// expressions for the list and for each Columns set. Its only caller is the Tables
    /// initialiser, so the cost is paid once per process.
    /// </summary>
    private static List<MasterTableDefinition> Build()
    {
        // The entries are ordered so that every lookup column names either a table that appears
        // earlier in this list or its own table, for a parent link. Ledgers follow account groups,
        // budgets follow cost centres and ledgers, locations follow godowns and racks follow
        // locations. The service and CTMS tables come after the ledger, item, category, brand and
        // unit masters they reference. The only lookup key with no entry here is
        // Keys.FinancialYears. Any code that walks Tables in sequence therefore meets each
        // referenced master before the tables that point to it.
        return
        [
            new MasterTableDefinition
            {
                // Each definition pairs a TableKey, which lookup columns elsewhere use to point
                // here, with code and id property names taken through nameof. Renaming an entity
                // property therefore breaks the build rather than silently misnaming a column;
                // nameof(AccCostCentre.CostCentreCode) is just "CostCentreCode". Factory returns a
                // new, empty entity on each call. The Parent Cost Centre Name column looks up into
                // this same COST_CENTRES table by CostCentreName to fill ParentCostCentreId, as
                // ACC_GROUPS and ITEM_GROUPS do for their parents. Only LOCATIONS, RACKS and
                // CTM_CONFIG set BranchScoped, to false; the others keep the MasterTableDefinition
                // default.
                TableKey = "COST_CENTRES",
                DisplayName = "Cost Centres",
                Description = "Accounts cost centres",
                EntityType = typeof(AccCostCentre),
                CodeProperty = nameof(AccCostCentre.CostCentreCode),
                IdProperty = nameof(AccCostCentre.AccCostCentreId),
                Factory = () => new AccCostCentre(),
                Columns =
                [
                    Col("Cost Centre Code", nameof(AccCostCentre.CostCentreCode), required: true, max: 20),
                    Col("Cost Centre Name", nameof(AccCostCentre.CostCentreName), required: true, max: 150),
                    LookupByName("Parent Cost Centre Name", nameof(AccCostCentre.ParentCostCentreId), "COST_CENTRES", nameof(AccCostCentre.CostCentreName), nameof(AccCostCentre.AccCostCentreId)),
                    Bool("Allow Posting", nameof(AccCostCentre.AllowPosting)),
                    Bool("Is Active", nameof(AccCostCentre.IsActive)),
                    Col("Remarks", nameof(AccCostCentre.Remarks), max: 500),
                ],
            },

            // The account groups that ledgers look up by name under this key.
            new MasterTableDefinition
            {
                TableKey = "ACC_GROUPS",
                DisplayName = "Account Groups",
                Description = "Accounts groups",
                EntityType = typeof(AccGroup),
                CodeProperty = nameof(AccGroup.GroupCode),
                IdProperty = nameof(AccGroup.AccGroupId),
                Factory = () => new AccGroup(),
                Columns =
                [
                    Col("Group Code", nameof(AccGroup.GroupCode), required: true, max: 30),
                    Col("Group Name", nameof(AccGroup.GroupName), required: true, max: 150),
                    LookupByName("Parent Group Name", nameof(AccGroup.ParentGroupId), "ACC_GROUPS", nameof(AccGroup.GroupName), nameof(AccGroup.AccGroupId)),
                    Bool("Is Active", nameof(AccGroup.IsActive)),
                    Col("Remarks", nameof(AccGroup.Remarks), max: 250),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "LEDGERS",
                DisplayName = "Account Ledgers",
                Description = "Accounts ledger masters",
                EntityType = typeof(AccLedger),
                CodeProperty = nameof(AccLedger.LedgerCode),
                IdProperty = nameof(AccLedger.AccLedgerId),
                Factory = () => new AccLedger(),
                Columns =
                [
                    Col("Ledger Code", nameof(AccLedger.LedgerCode), required: true, max: 20),
                    Col("Ledger Name", nameof(AccLedger.LedgerName), required: true, max: 200),
                    LookupByName("Account Group Name", nameof(AccLedger.AccGroupId), "ACC_GROUPS", "GroupName", nameof(AccLedger.AccGroupId), required: true),
                    Dec("Opening Balance", nameof(AccLedger.OpeningBalance)),
                    Enum("Opening Balance Type", nameof(AccLedger.OpeningBalanceType), "Debit,Credit"),
                    Col("Alias Name", nameof(AccLedger.AliasName), max: 200),
                    Col("Contact Person", nameof(AccLedger.ContactPerson), max: 150),
                    Col("Mobile No", nameof(AccLedger.MobileNo), max: 20),
                    Col("Email", nameof(AccLedger.EmailId), max: 150),
                    Enum("GST Type", nameof(AccLedger.GstType), "Registered,Unregistered,Composition,Consumer,SEZ,Export"),
                    Col("GST No", nameof(AccLedger.GstNo), max: 20),
                    Col("PAN No", nameof(AccLedger.PanNo), max: 20),
                    Col("Address 1", nameof(AccLedger.Address1), max: 250),
                    Col("Address 2", nameof(AccLedger.Address2), max: 250),
                    Col("City", nameof(AccLedger.City), max: 100),
                    Col("District", nameof(AccLedger.District), max: 100),
                    Col("State", nameof(AccLedger.State), max: 100),
                    Col("Country", nameof(AccLedger.Country), max: 100),
                    Col("PIN Code", nameof(AccLedger.PinCode), max: 15),
                    Dec("Credit Limit", nameof(AccLedger.CreditLimit)),
                    Int("Credit Days", nameof(AccLedger.CreditDays)),
                    Bool("Bill-Wise Settlement", nameof(AccLedger.EnableBillWiseSettlement)),
                    Bool("Enable Cost Centre", nameof(AccLedger.EnableCostCentre)),
                    Bool("Is Active", nameof(AccLedger.IsActive)),
                    Col("Remarks", nameof(AccLedger.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "BUDGETS",
                DisplayName = "Budgets",
                Description = "Accounts budgets",
                EntityType = typeof(AccBudget),
                CodeProperty = nameof(AccBudget.BudgetCode),
                IdProperty = nameof(AccBudget.AccBudgetId),
                Factory = () => new AccBudget(),
                Columns =
                [
                    Col("Budget Code", nameof(AccBudget.BudgetCode), required: true, max: 20),
                    Col("Budget Name", nameof(AccBudget.BudgetName), required: true, max: 150),
                    new ImportColumn
                    {
                        Header = "Financial Year Name",
                        Property = nameof(AccBudget.FinancialYearId),
                        Kind = ImportValueKind.Lookup,
                        LookupTableKey = Keys.FinancialYears,
                        LookupCodeProperty = "FinancialYearName",
                        LookupIdProperty = "FinancialYearId",
                        LookupNameProperty = "FinancialYearName",
                        FallbackToCurrentFinancialYear = true,
                        Hint = "Leave blank to use the current financial year",
                    },
                    LookupByName("Cost Centre Name", nameof(AccBudget.AccCostCentreId), "COST_CENTRES", nameof(AccCostCentre.CostCentreName), nameof(AccCostCentre.AccCostCentreId), required: true),
                    LookupByName("Ledger Name", nameof(AccBudget.AccLedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId)),
                    Dec("Budget Amount", nameof(AccBudget.BudgetAmount)),
                    Bool("Is Active", nameof(AccBudget.IsActive)),
                    Col("Remarks", nameof(AccBudget.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "ITEM_CATEGORIES",
                DisplayName = "Item Categories",
                Description = "Inventory item categories",
                EntityType = typeof(InvItemCategory),
                CodeProperty = nameof(InvItemCategory.CategoryCode),
                IdProperty = nameof(InvItemCategory.InvItemCategoryId),
                Factory = () => new InvItemCategory(),
                Columns =
                [
                    Col("Category Code", nameof(InvItemCategory.CategoryCode), required: true, max: 30),
                    Col("Category Name", nameof(InvItemCategory.CategoryName), required: true, max: 150),
                    Col("Description", nameof(InvItemCategory.Description), max: 500),
                    Bool("Is Active", nameof(InvItemCategory.IsActive)),
                    Col("Remarks", nameof(InvItemCategory.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "UNITS",
                DisplayName = "Units",
                Description = "Inventory units of measure",
                EntityType = typeof(InvUnit),
                CodeProperty = nameof(InvUnit.UnitCode),
                IdProperty = nameof(InvUnit.InvUnitId),
                Factory = () => new InvUnit(),
                Columns =
                [
                    Col("Unit Code", nameof(InvUnit.UnitCode), required: true, max: 20),
                    Col("Unit Name", nameof(InvUnit.UnitName), required: true, max: 100),
                    Col("Symbol", nameof(InvUnit.Symbol), required: true, max: 20),
                    Int("Decimal Places", nameof(InvUnit.DecimalPlaces)),
                    Bool("Allow Fraction", nameof(InvUnit.AllowFraction)),
                    Bool("Is Active", nameof(InvUnit.IsActive)),
                    Col("Remarks", nameof(InvUnit.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "BRANDS",
                DisplayName = "Brands",
                Description = "Inventory brands",
                EntityType = typeof(InvBrand),
                CodeProperty = nameof(InvBrand.BrandCode),
                IdProperty = nameof(InvBrand.InvBrandId),
                Factory = () => new InvBrand(),
                Columns =
                [
                    Col("Brand Code", nameof(InvBrand.BrandCode), required: true, max: 30),
                    Col("Brand Name", nameof(InvBrand.BrandName), required: true, max: 150),
                    Col("Manufacturer Name", nameof(InvBrand.ManufacturerName), max: 150),
                    Col("Country of Origin", nameof(InvBrand.CountryOfOrigin), max: 100),
                    Col("Website", nameof(InvBrand.Website), max: 250),
                    Bool("Is Active", nameof(InvBrand.IsActive)),
                    Col("Remarks", nameof(InvBrand.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "ITEM_GROUPS",
                DisplayName = "Item Groups",
                Description = "Inventory item groups",
                EntityType = typeof(InvItemGroup),
                CodeProperty = nameof(InvItemGroup.GroupCode),
                IdProperty = nameof(InvItemGroup.InvItemGroupId),
                Factory = () => new InvItemGroup(),
                Columns =
                [
                    Col("Group Code", nameof(InvItemGroup.GroupCode), required: true, max: 30),
                    Col("Group Name", nameof(InvItemGroup.GroupName), required: true, max: 150),
                    LookupByName("Parent Group Name", nameof(InvItemGroup.ParentGroupId), "ITEM_GROUPS", nameof(InvItemGroup.GroupName), nameof(InvItemGroup.InvItemGroupId)),
                    Bool("Allow Child Groups", nameof(InvItemGroup.AllowChildGroup)),
                    Bool("Allow Items", nameof(InvItemGroup.AllowItem)),
                    Bool("Is Active", nameof(InvItemGroup.IsActive)),
                    Col("Remarks", nameof(InvItemGroup.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "GODOWNS",
                DisplayName = "Godowns",
                Description = "Inventory godowns / warehouses",
                EntityType = typeof(InvGodown),
                CodeProperty = nameof(InvGodown.GodownCode),
                IdProperty = nameof(InvGodown.InvGodownId),
                Factory = () => new InvGodown(),
                Columns =
                [
                    Col("Godown Code", nameof(InvGodown.GodownCode), required: true, max: 30),
                    Col("Godown Name", nameof(InvGodown.GodownName), required: true, max: 150),
                    Col("Address 1", nameof(InvGodown.Address1), max: 250),
                    Col("Address 2", nameof(InvGodown.Address2), max: 250),
                    Col("City", nameof(InvGodown.City), max: 100),
                    Col("District", nameof(InvGodown.District), max: 100),
                    Col("State", nameof(InvGodown.State), max: 100),
                    Col("Country", nameof(InvGodown.Country), max: 100),
                    Col("PIN Code", nameof(InvGodown.PinCode), max: 15),
                    Col("Contact Person", nameof(InvGodown.ContactPerson), max: 150),
                    Col("Mobile No", nameof(InvGodown.MobileNo), max: 20),
                    Bool("Is Default", nameof(InvGodown.IsDefault)),
                    Bool("Is Active", nameof(InvGodown.IsActive)),
                    Col("Remarks", nameof(InvGodown.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "LOCATIONS",
                DisplayName = "Godown Locations",
                Description = "Inventory godown locations",
                EntityType = typeof(InvLocation),
                CodeProperty = nameof(InvLocation.LocationCode),
                IdProperty = nameof(InvLocation.InvLocationId),
                BranchScoped = false,
                Factory = () => new InvLocation(),
                Columns =
                [
                    Col("Location Code", nameof(InvLocation.LocationCode), required: true, max: 30),
                    Col("Location Name", nameof(InvLocation.LocationName), required: true, max: 150),
                    LookupByName("Godown Name", nameof(InvLocation.InvGodownId), "GODOWNS", nameof(InvGodown.GodownName), nameof(InvGodown.InvGodownId), required: true),
                    Col("Description", nameof(InvLocation.Description), max: 500),
                    Bool("Is Active", nameof(InvLocation.IsActive)),
                    Col("Remarks", nameof(InvLocation.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "RACKS",
                DisplayName = "Racks",
                Description = "Inventory racks and bins",
                EntityType = typeof(InvRack),
                CodeProperty = nameof(InvRack.RackCode),
                IdProperty = nameof(InvRack.InvRackId),
                BranchScoped = false,
                Factory = () => new InvRack(),
                Columns =
                [
                    Col("Rack Code", nameof(InvRack.RackCode), required: true, max: 30),
                    Col("Rack Name", nameof(InvRack.RackName), required: true, max: 150),
                    LookupByName("Location Name", nameof(InvRack.InvLocationId), "LOCATIONS", nameof(InvLocation.LocationName), nameof(InvLocation.InvLocationId), required: true),
                    Col("Bin Code", nameof(InvRack.BinCode), max: 30),
                    Col("Description", nameof(InvRack.Description), max: 500),
                    Bool("Is Active", nameof(InvRack.IsActive)),
                    Col("Remarks", nameof(InvRack.Remarks), max: 500),
                ],
            },

            // ============================================================
            // ITEMS
            // ============================================================
            new MasterTableDefinition
            {
                TableKey = "ITEMS",
                DisplayName = "Items",
                Description = "Inventory items (lookup only)",
                EntityType = typeof(InvItem),
                CodeProperty = nameof(InvItem.ItemCode),
                IdProperty = nameof(InvItem.InvItemId),
                Factory = () => new InvItem(),
                Columns =
                [
                    Col("Item Code", nameof(InvItem.ItemCode), required: true, max: 30),
                    Col("Item Name", nameof(InvItem.ItemName), required: true, max: 200),
                    Col("Alias Name", nameof(InvItem.AliasName), max: 200),
                    Col("HSN / SAC Code", nameof(InvItem.HsnSacCode), max: 20),
                    Dec("GST Rate", nameof(InvItem.GstRate)),
                    Bool("Is Active", nameof(InvItem.IsActive)),
                    Col("Remarks", nameof(InvItem.Remarks), max: 500),
                ],
            },

            // ============================================================
            // SRV TABLES
            // ============================================================
            new MasterTableDefinition
            {
                TableKey = "SRV_SERVICE_CUSTOMERS",
                DisplayName = "Service Customers",
                Description = "Service module customer master",
                EntityType = typeof(SrvServiceCustomer),
                CodeProperty = nameof(SrvServiceCustomer.CustomerName),
                IdProperty = nameof(SrvServiceCustomer.SrvServiceCustomerId),
                Factory = () => new SrvServiceCustomer(),
                Columns =
                [
                    Col("Customer Name", nameof(SrvServiceCustomer.CustomerName), required: true, max: 200),
                    Col("Contact Person", nameof(SrvServiceCustomer.ContactPerson), max: 150),
                    Col("Contact No", nameof(SrvServiceCustomer.ContactNo), max: 20),
                    Col("Email", nameof(SrvServiceCustomer.EmailId), max: 150),
                    Col("City", nameof(SrvServiceCustomer.City), max: 100),
                    Col("PIN Code", nameof(SrvServiceCustomer.PinCode), max: 15),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "SRV_TECHNICIANS",
                DisplayName = "Technicians",
                Description = "Service module technician master",
                EntityType = typeof(SrvTechnician),
                CodeProperty = nameof(SrvTechnician.TechnicianCode),
                IdProperty = nameof(SrvTechnician.SrvTechnicianId),
                Factory = () => new SrvTechnician(),
                Columns =
                [
                    Col("Technician Code", nameof(SrvTechnician.TechnicianCode), required: true, max: 20),
                    Col("Technician Name", nameof(SrvTechnician.TechnicianName), required: true, max: 150),
                    Col("Mobile No", nameof(SrvTechnician.MobileNo), max: 20),
                    Col("Specialization", nameof(SrvTechnician.Specialization), max: 150),
                    Bool("Is Active", nameof(SrvTechnician.IsActive)),
                    Col("Remarks", nameof(SrvTechnician.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "SRV_ACCESSORIES",
                DisplayName = "Accessories",
                Description = "Service module accessory master",
                EntityType = typeof(SrvAccessory),
                CodeProperty = nameof(SrvAccessory.AccessoryCode),
                IdProperty = nameof(SrvAccessory.SrvAccessoryId),
                Factory = () => new SrvAccessory(),
                Columns =
                [
                    Col("Accessory Code", nameof(SrvAccessory.AccessoryCode), required: true, max: 20),
                    Col("Accessory Name", nameof(SrvAccessory.AccessoryName), required: true, max: 150),
                    Bool("Is Active", nameof(SrvAccessory.IsActive)),
                    Col("Remarks", nameof(SrvAccessory.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "SRV_COMPLAINTS",
                DisplayName = "Complaints",
                Description = "Service module complaint-type master",
                EntityType = typeof(SrvComplaint),
                CodeProperty = nameof(SrvComplaint.ComplaintCode),
                IdProperty = nameof(SrvComplaint.SrvComplaintId),
                Factory = () => new SrvComplaint(),
                Columns =
                [
                    Col("Complaint Code", nameof(SrvComplaint.ComplaintCode), required: true, max: 20),
                    Col("Complaint Name", nameof(SrvComplaint.ComplaintName), required: true, max: 150),
                    Bool("Is Active", nameof(SrvComplaint.IsActive)),
                    Col("Remarks", nameof(SrvComplaint.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "SRV_CUSTOMER_ASSETS",
                DisplayName = "Customer Assets",
                Description = "Service module customer asset master",
                EntityType = typeof(SrvCustomerAsset),
                CodeProperty = nameof(SrvCustomerAsset.AssetNumber),
                IdProperty = nameof(SrvCustomerAsset.SrvCustomerAssetId),
                Factory = () => new SrvCustomerAsset(),
                Columns =
                [
                    LookupByName("Ledger Name", nameof(SrvCustomerAsset.LedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId), required: true),
                    LookupByName("Item Name", nameof(SrvCustomerAsset.ItemId), "ITEMS", nameof(InvItem.ItemName), nameof(InvItem.InvItemId)),
                    LookupByName("Category Name", nameof(SrvCustomerAsset.CategoryId), "ITEM_CATEGORIES", nameof(InvItemCategory.CategoryName), nameof(InvItemCategory.InvItemCategoryId)),
                    LookupByName("Brand Name", nameof(SrvCustomerAsset.BrandId), "BRANDS", nameof(InvBrand.BrandName), nameof(InvBrand.InvBrandId)),
                    Col("Model", nameof(SrvCustomerAsset.Model), max: 150),
                    Col("Serial Number", nameof(SrvCustomerAsset.SerialNumber), max: 100),
                    Col("Asset Number", nameof(SrvCustomerAsset.AssetNumber), max: 50),
                    Col("Purchase Date", nameof(SrvCustomerAsset.PurchaseDate)),
                    Col("Purchase Invoice No", nameof(SrvCustomerAsset.PurchaseInvoiceNo), max: 50),
                    Col("Warranty From", nameof(SrvCustomerAsset.WarrantyFrom)),
                    Col("Warranty To", nameof(SrvCustomerAsset.WarrantyTo)),
                    Col("AMC From", nameof(SrvCustomerAsset.AMCFrom)),
                    Col("AMC To", nameof(SrvCustomerAsset.AMCTo)),
                    Col("Installation Date", nameof(SrvCustomerAsset.InstallationDate)),
                    Col("Location", nameof(SrvCustomerAsset.Location), max: 200),
                    Enum("Asset Status", nameof(SrvCustomerAsset.AssetStatus), "Active,Inactive,Scrapped"),
                    Col("Remarks", nameof(SrvCustomerAsset.Remarks), max: 500),
                ],
            },

            // ============================================================
            // CTM TABLES
            // ============================================================
            new MasterTableDefinition
            {
                TableKey = "CTM_CYLINDERS",
                DisplayName = "Cylinders",
                Description = "CTMS cylinder master",
                EntityType = typeof(CtmCylinder),
                CodeProperty = nameof(CtmCylinder.CylinderName),
                IdProperty = nameof(CtmCylinder.CtmCylinderId),
                Factory = () => new CtmCylinder(),
                Columns =
                [
                    Col("Cylinder Name", nameof(CtmCylinder.CylinderName), required: true, max: 150),
                    Col("Original No", nameof(CtmCylinder.OriginalNo), max: 50),
                    Col("QR Code", nameof(CtmCylinder.QrCode), max: 100),
                    Dec("Capacity", nameof(CtmCylinder.Capacity)),
                    LookupByName("Unit Name", nameof(CtmCylinder.UnitId), "UNITS", nameof(InvUnit.UnitName), nameof(InvUnit.InvUnitId), required: true),
                    LookupByName("Item Name", nameof(CtmCylinder.CurrentItemId), "ITEMS", nameof(InvItem.ItemName), nameof(InvItem.InvItemId), required: true),
                    LookupByName("Owner Ledger Name", nameof(CtmCylinder.OwnerLedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId), required: true),
                    Col("Purchase Date", nameof(CtmCylinder.PurchaseOn)),
                    Col("Test Date", nameof(CtmCylinder.TestOn)),
                    Enum("Status", nameof(CtmCylinder.Status), "AtStore,WithParty,InTransit,AtFillingStation,ForTesting,Scrapped,ReturnedToOwner"),
                    Enum("Movement Status", nameof(CtmCylinder.MovementStatus), "StockIn,Sales,EmptyReceipt,SalesReturn,DamageReturn,Scrap,EmptyOutForRefilling"),
                    LookupByName("Current Ledger Name", nameof(CtmCylinder.CurrentLedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId)),
                    Col("Track ID", nameof(CtmCylinder.TrackId), max: 50),
                    Bool("Is Active", nameof(CtmCylinder.IsActive)),
                    Col("Remarks", nameof(CtmCylinder.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "CTM_VEHICLES",
                DisplayName = "Vehicles",
                Description = "CTMS vehicle master",
                EntityType = typeof(CtmVehicle),
                CodeProperty = nameof(CtmVehicle.VehicleNumber),
                IdProperty = nameof(CtmVehicle.CtmVehicleId),
                Factory = () => new CtmVehicle(),
                Columns =
                [
                    Col("Vehicle Number", nameof(CtmVehicle.VehicleNumber), required: true, max: 30),
                    Col("Vehicle Type", nameof(CtmVehicle.VehicleType), required: true, max: 50),
                    Col("Driver Name", nameof(CtmVehicle.DriverName), max: 150),
                    Col("Driver Mobile No", nameof(CtmVehicle.DriverMobileNo), max: 20),
                    Col("Helper Name", nameof(CtmVehicle.HelperName), max: 150),
                    Bool("Is Active", nameof(CtmVehicle.IsActive)),
                    Col("Remarks", nameof(CtmVehicle.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "CTM_CONFIG",
                DisplayName = "CTMS Configuration",
                Description = "CTMS branch-level configuration",
                EntityType = typeof(CtmConfiguration),
                CodeProperty = "",
                IdProperty = nameof(CtmConfiguration.CtmConfigurationId),
                BranchScoped = false,
                Factory = () => new CtmConfiguration(),
                Columns =
                [
                    Enum("Tracking Method", nameof(CtmConfiguration.TrackingMethod), "Cylinder,Quantity"),
                    Enum("Cylinder Tracking Level", nameof(CtmConfiguration.CylinderTrackingLevel), "InOutOnly,AllTransactions"),
                    Bool("Rental Enabled", nameof(CtmConfiguration.RentalEnabled)),
                    Bool("Sales Outward Multiple Branches", nameof(CtmConfiguration.SalesOutwardMultipleBranches)),
                    Bool("Order Reference Required", nameof(CtmConfiguration.OrderReferenceRequired)),
                    Bool("Stock In Book Reference Required", nameof(CtmConfiguration.StockInBookReferenceRequired)),
                    Bool("Sales Book Reference Required", nameof(CtmConfiguration.SalesBookReferenceRequired)),
                    Bool("Empty Receipt Book Reference Required", nameof(CtmConfiguration.EmptyReceiptBookReferenceRequired)),
                    Bool("Empty Outward Book Reference Required", nameof(CtmConfiguration.EmptyOutwardBookReferenceRequired)),
                    Bool("Sales Return Book Reference Required", nameof(CtmConfiguration.SalesReturnBookReferenceRequired)),
                    Bool("Empty Outward Return Book Reference Required", nameof(CtmConfiguration.EmptyOutwardReturnBookReferenceRequired)),
                    Bool("Damage Return Book Reference Required", nameof(CtmConfiguration.DamageReturnBookReferenceRequired)),
                    Bool("Scrap Book Reference Required", nameof(CtmConfiguration.ScrapBookReferenceRequired)),
                    Bool("Is Active", nameof(CtmConfiguration.IsActive)),
                    Col("Remarks", nameof(CtmConfiguration.Remarks), max: 500),
                ],
            },

            new MasterTableDefinition
            {
                TableKey = "CTM_PARTY_ITEM_RATES",
                DisplayName = "Party Item Rates",
                Description = "CTMS party-wise item rates",
                EntityType = typeof(CtmPartyItemRate),
                CodeProperty = "",
                IdProperty = nameof(CtmPartyItemRate.CtmPartyItemRateId),
                Factory = () => new CtmPartyItemRate(),
                Columns =
                [
                    LookupByName("Ledger Name", nameof(CtmPartyItemRate.LedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId), required: true),
                    LookupByName("Item Name", nameof(CtmPartyItemRate.ItemId), "ITEMS", nameof(InvItem.ItemName), nameof(InvItem.InvItemId), required: true),
                    Dec("Rate", nameof(CtmPartyItemRate.Rate)),
                    Col("Effective Date", nameof(CtmPartyItemRate.EffectiveDate)),
                    Bool("Is Active", nameof(CtmPartyItemRate.IsActive)),
                    Col("Remarks", nameof(CtmPartyItemRate.Remarks), max: 500),
                ],
            },

            // Same layout as CTM_PARTY_ITEM_RATES but for daily rental rates.
            new MasterTableDefinition
            {
                TableKey = "CTM_PARTY_ITEM_RENTALS",
                DisplayName = "Party Item Rentals",
                Description = "CTMS party-wise item rental rates",
                EntityType = typeof(CtmPartyItemRental),
                CodeProperty = "",
                IdProperty = nameof(CtmPartyItemRental.CtmPartyItemRentalId),
                Factory = () => new CtmPartyItemRental(),
                Columns =
                [
                    LookupByName("Ledger Name", nameof(CtmPartyItemRental.LedgerId), "LEDGERS", nameof(AccLedger.LedgerName), nameof(AccLedger.AccLedgerId), required: true),
                    LookupByName("Item Name", nameof(CtmPartyItemRental.ItemId), "ITEMS", nameof(InvItem.ItemName), nameof(InvItem.InvItemId), required: true),
                    Dec("Daily Rate", nameof(CtmPartyItemRental.DailyRate)),
                    Col("Effective Date", nameof(CtmPartyItemRental.EffectiveDate)),
                    Bool("Is Active", nameof(CtmPartyItemRental.IsActive)),
                    Col("Remarks", nameof(CtmPartyItemRental.Remarks), max: 500),
                ],
            },
        ];
    }

    /// <summary>
    /// Builds a plain text column. required defaults to false and max to null. For example,
    /// Col("Remarks", nameof(AccCostCentre.Remarks), max: 500) gives Kind String, Required false
    /// and MaxLength 500. Col("Cost Centre Code", nameof(AccCostCentre.CostCentreCode), required:
    /// true, max: 20) gives Required true and MaxLength 20.
    /// </summary>
    private static ImportColumn Col(string header, string prop, bool required = false, int? max = null)
    {
        // Properties not set here, such as the lookup fields and AllowedValues, keep their
        // ImportColumn defaults. The date columns (Purchase Date, Warranty From and To, AMC From
        // and To, Installation Date, Test Date, Effective Date) are also built through this helper
        // without a max. They therefore come out as ImportValueKind.String with a null MaxLength.
        return new ImportColumn
        {
            Header = header,
            Property = prop,
            Kind = ImportValueKind.String,
            Required = required,
            MaxLength = max,
        };
    }

    /// <summary>
    /// Builds a boolean column. Only Header, Property and Kind are set, so Required and MaxLength
    /// keep the ImportColumn defaults, and this helper has no parameter for marking a flag as
    /// required.
    /// </summary>
    private static ImportColumn Bool(string header, string prop)
    {
        // Covers the Is Active flag on most tables and switches such as Allow Posting, Allow
        // Fraction, Is Default and the CTMS book-reference settings.
        return new ImportColumn { Header = header, Property = prop, Kind = ImportValueKind.Bool };
    }

    /// <summary>
    /// Builds a decimal column for amounts, rates, limits and capacity. Like Bool, it takes no
    /// required flag and no length cap.
    /// </summary>
    private static ImportColumn Dec(string header, string prop)
    {
        // Opening Balance, Credit Limit, Budget Amount, GST Rate, Capacity, Rate and Daily Rate
        // are all built here. None of these calls sets Required, so each takes the ImportColumn
        // default.
        return new ImportColumn { Header = header, Property = prop, Kind = ImportValueKind.Decimal };
    }

    /// <summary>
    /// Builds an integer column. In Build it is used only for Credit Days on ledgers and Decimal
    /// Places on units.
    /// </summary>
    private static ImportColumn Int(string header, string prop)
    {
        // Sets only Header, Property and Kind, so Required and MaxLength keep the ImportColumn
        // defaults, as they do for Bool and Dec.
        return new ImportColumn { Header = header, Property = prop, Kind = ImportValueKind.Int };
    }

    /// <summary>
    /// Builds a column limited to a set of names, passed as one comma-separated string with no
    /// spaces, such as "Debit,Credit" for Opening Balance Type or "Cylinder,Quantity" for Tracking
    /// Method. Inside this class the simple name Enum binds to this method, because members of the
    /// enclosing class are found before the System.Enum type.
    /// </summary>
    private static ImportColumn Enum(string header, string prop, string allowed)
    {
        // The allowed string is stored in AllowedValues exactly as given and is not split or
        // checked here. Required is left unset, so an enum column takes the ImportColumn default
        // for that flag.
        return new ImportColumn { Header = header, Property = prop, Kind = ImportValueKind.Enum, AllowedValues = allowed };
    }

    /// <summary>
    /// Builds a lookup column from the key of the target table, the property on that table to match
    /// against (codeProp) and the id property to take from it. The result is written to the
    /// property named by prop.
    /// </summary>
    private static ImportColumn Lookup(string header, string prop, string table, string codeProp, string idProp, bool required = false)
    {
        // Sets LookupCodeProperty from codeProp but does not set LookupNameProperty, which keeps
        // its ImportColumn default. That omission is the only difference from LookupByName.
        return new ImportColumn
        {
            Header = header,
            Property = prop,
            Kind = ImportValueKind.Lookup,
            Required = required,
            LookupTableKey = table,
            LookupCodeProperty = codeProp,
            LookupIdProperty = idProp,
        };
    }

    /// <summary>
    /// Builds a lookup column keyed on the target table's name property by writing nameProp to both
    /// LookupCodeProperty and LookupNameProperty. For example, LookupByName("Godown Name",
    /// nameof(InvLocation.InvGodownId), "GODOWNS", nameof(InvGodown.GodownName),
    /// nameof(InvGodown.InvGodownId), required: true) gives LookupTableKey "GODOWNS", code and name
    /// property "GodownName", id property "InvGodownId" and target property "InvGodownId".
    /// </summary>
    private static ImportColumn LookupByName(string header, string prop, string table, string nameProp, string idProp, bool required = false)
    {
        // The property names are plain strings, so nothing here checks that nameProp and idProp
        // exist on the entity behind the table key. Build mostly supplies them through nameof on
        // the target entity but passes the literal "GroupName" for the ledger's account group. The
        // budget's Financial Year Name column is written out in full, with the same code and name
        // property, because it also sets FallbackToCurrentFinancialYear and a Hint, which no
        // helper sets.
        return new ImportColumn
        {
            Header = header,
            Property = prop,
            Kind = ImportValueKind.Lookup,
            Required = required,
            LookupTableKey = table,
            LookupCodeProperty = nameProp,
            LookupIdProperty = idProp,
            LookupNameProperty = nameProp,
        };
    }
}
