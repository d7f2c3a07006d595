/*
 * Describes, as plain settable data, a master table that can be imported: its entity type, code
 * and id properties, and branch scoping. It also lists the sheet columns mapped onto entity
 * properties, each with a value kind, a required flag, an optional length limit, an optional
 * lookup into another table and allowed values.
 */
namespace IxneRex.Infrastructure.HouseKeeping;

/// <summary>
/// Metadata describing an importable master table.
/// </summary>
public sealed class MasterTableDefinition
{
    public string TableKey { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string Description { get; set; } = "";
    public Type EntityType { get; set; } = null!;
    /// <summary>Natural key — business code.</summary>
    public string CodeProperty { get; set; } = "";
    public string IdProperty { get; set; } = "";
    /// <summary>
    /// Defaults to true with BranchId as the property, so a definition must set this to false for
    /// tables not split by branch.
    /// </summary>
    public bool BranchScoped { get; set; } = true;
    public string BranchIdProperty { get; set; } = "BranchId";
    public List<ImportColumn> Columns { get; set; } = new();
    public Func<object> Factory { get; set; } = () => new object();
}

public sealed class ImportColumn
{
    public string Header { get; set; } = "";
    public string Property { get; set; } = "";
    public ImportValueKind Kind { get; set; }
    public bool Required { get; set; }
    public int? MaxLength { get; set; }
    /// <summary>
    /// Names another table by its key, along with that table's code, id and name properties. All
    /// four default to null when the column is not a lookup.
    /// </summary>
    public string? LookupTableKey { get; set; }
    public string? LookupCodeProperty { get; set; }
    public string? LookupIdProperty { get; set; }
    public string? LookupNameProperty { get; set; }
    public string? AllowedValues { get; set; }
    /// <summary>For YearNo columns: a blank value resolves to the tenant's current financial year.</summary>
    public bool FallbackToCurrentFinancialYear { get; set; }
    public string? Hint { get; set; }
}
