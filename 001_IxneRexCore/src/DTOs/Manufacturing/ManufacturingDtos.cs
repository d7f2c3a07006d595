/*
 * Defines the data exchanged for manufacturing: bills of materials with component lines,
 * production plans and production entries, each with a read model and a separate save-request
 * shape, plus lookup and save-result envelopes and shortage and purchase-suggestion results. Read
 * models such as MfgProductionEntryDto and MfgProductionPlanDto carry display names beside their
 * IDs, while the matching save requests carry only IDs and editable values. Every header class
 * except MfgProductionPlanEntryDto owns a Details list created empty. The only logic is
 * MfgShortageResultDto.HasShortage, which scans its plan lines for a positive shortage.
 */
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.DTOs.Manufacturing;

/// <summary>
/// MfgBomId identifies the BOM, FinishedItemId and FinishedItemUnitId name the produced item and
/// its unit, and Details lists the component lines.
/// </summary>
public class MfgBomEntryDto
{
    public long MfgBomId { get; set; }
    public string BomCode { get; set; }
    public long FinishedItemId { get; set; }
    public long FinishedItemUnitId { get; set; }
    public DateOnly EffectiveFrom { get; set; }
    public DateOnly? EffectiveTo { get; set; }
    public MfgBomStatus Status { get; set; }
    public string? Remarks { get; set; }
    public List<MfgBomDetailEntryDto> Details { get; set; } = new();
}

public class MfgBomDetailEntryDto
{
    public long MfgBomDetailId { get; set; }
    /// <summary>
    /// ComponentItemId and InvUnitId are nullable, so a component line can exist before an item or
    /// unit is picked; Quantity starts at 1 rather than 0.
    /// </summary>
    public long? ComponentItemId { get; set; }
    public decimal Quantity { get; set; } = 1;
    public long? InvUnitId { get; set; }
    /// <summary>
    /// ScrapPercent is a plain decimal with no range check here, and this class does not apply it
    /// to Quantity.
    /// </summary>
    public decimal ScrapPercent { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Generic lookup row where Code and Name default to empty strings rather than null, so they can be
/// displayed without null checks, and Extra is optional.
/// </summary>
public class MfgLookupDto
{
    public long Id { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Extra { get; set; }
}

/// <summary>
/// Id is nullable so a failed save can report Success false with a Message and no Id.
/// </summary>
public class MfgSaveResultDto
{
    public bool Success { get; set; }
    public long? Id { get; set; }
    public string Message { get; set; } = "";
}



// ─────────────────────────────────────────────────────────────────────────────
// Production Entry (MO / Actual Production)
// ─────────────────────────────────────────────────────────────────────────────

public class MfgProductionEntryDto
{
    public long       MfgProductionEntryId      { get; set; }
    public string     ProductionNo              { get; set; } = "";
    public DateOnly   ProductionDate            { get; set; }
    public long?      MfgProductionPlanId       { get; set; }
    public long       FinishedItemId            { get; set; }
    public string?    FinishedItemName          { get; set; }
    public long       MfgBomId                  { get; set; }
    public string?    BomCode                   { get; set; }
    public decimal    ProductionQuantity        { get; set; }
    public long       FinishedItemUnitId        { get; set; }
    public string?    FinishedItemUnitName      { get; set; }
    public long       SourceGodownId            { get; set; }
    public string?    SourceGodownName          { get; set; }
    public long       DestinationGodownId       { get; set; }
    public string?    DestinationGodownName     { get; set; }
    public MfgProductionStatus Status           { get; set; }
    /// <summary>
    /// MaterialCost, LabourCost, OverheadCost and TotalCost are all independently settable;
    /// TotalCost is not computed from the other three in this class.
    /// </summary>
    public decimal    MaterialCost              { get; set; }
    public decimal    LabourCost                { get; set; }
    public decimal    OverheadCost              { get; set; }
    public decimal    TotalCost                 { get; set; }
    public string?    FinishedGoodsBatchNo      { get; set; }
    /// <summary>
    /// Serial numbers for the finished goods are held as one string; this class defines no
    /// separator or format for it.
    /// </summary>
    public string?    FinishedGoodsSerialNumbers { get; set; }
    public string?    Remarks                   { get; set; }

    /// <summary>Component consumption lines.</summary>
    public List<MfgProductionEntryDetailDto> Details { get; set; } = new();
}

public class MfgProductionEntryDetailDto
{
    public long    MfgProductionEntryDetailId { get; set; }
    public long    ComponentItemId            { get; set; }
    public string? ComponentItemName          { get; set; }
    /// <summary>
    /// RequiredQuantity and ConsumedQuantity are separate fields, so the recorded consumption of a
    /// component can differ from the required amount.
    /// </summary>
    public decimal RequiredQuantity           { get; set; }
    public decimal ConsumedQuantity           { get; set; }
    public long    InvUnitId                  { get; set; }
    public string? UnitName                   { get; set; }
    public string? BatchNo                    { get; set; }
    public string? SerialNumbers              { get; set; }
    /// <summary>
    /// Sequence is a plain int and the class does not sort Details by it.
    /// </summary>
    public int     Sequence                   { get; set; }

    /// <summary>
    /// Available stock snapshot.
    /// </summary>
    public decimal AvailableQuantity          { get; set; }

    /// <summary>True when the component item requires a batch number.</summary>
    public bool    BatchRequired              { get; set; }

    /// <summary>True when the component item requires serial numbers.</summary>
    public bool    SerialRequired             { get; set; }
}

/// <summary>Save request for a Production Entry.</summary>
public class MfgProductionEntryEntryDto
{
    public long      MfgProductionEntryId      { get; set; }   // 0 = new
    public DateOnly  ProductionDate            { get; set; }
    public long?     MfgProductionPlanId       { get; set; }
    public long      FinishedItemId            { get; set; }
    public long      MfgBomId                  { get; set; }
    /// <summary>
    /// ProductionQuantity starts at 1 rather than 0; this save request has LabourCost and
    /// OverheadCost fields but no MaterialCost or TotalCost fields.
    /// </summary>
    public decimal   ProductionQuantity        { get; set; } = 1;
    public long      FinishedItemUnitId        { get; set; }
    public long      SourceGodownId            { get; set; }
    public long      DestinationGodownId       { get; set; }
    public decimal   LabourCost                { get; set; }
    public decimal   OverheadCost              { get; set; }
    public string?   FinishedGoodsBatchNo      { get; set; }
    public string?   FinishedGoodsSerialNumbers{ get; set; }
    public string?   Remarks                   { get; set; }

    public List<MfgProductionEntryDetailEntryDto> Details { get; set; } = new();
}

/// <summary>Save request for a Production Entry component line.</summary>
public class MfgProductionEntryDetailEntryDto
{
    /// <summary>
    /// Save lines carry no detail id, Sequence or display names, unlike
    /// MfgProductionEntryDetailDto, so each line is identified only by its values and its position
    /// in the list.
    /// </summary>
    public long    ComponentItemId            { get; set; }
    public decimal RequiredQuantity           { get; set; }
    public decimal ConsumedQuantity           { get; set; }
    public long    InvUnitId                  { get; set; }
    public string? BatchNo                    { get; set; }
    public string? SerialNumbers              { get; set; }
}

// ─────────────────────────────────────────────────────────────────────────────
// Production Plan
// ─────────────────────────────────────────────────────────────────────────────

public class MfgProductionPlanDto
{
    public long   MfgProductionPlanId { get; set; }
    public string PlanNo              { get; set; } = "";
    public DateOnly PlanDate          { get; set; }
    public long   FinishedItemId      { get; set; }
    public string? FinishedItemName   { get; set; }
    public long   MfgBomId            { get; set; }
    public string? BomCode            { get; set; }
    public decimal PlanQuantity       { get; set; }
    public DateOnly RequiredDate      { get; set; }
    public long   SourceGodownId      { get; set; }
    public string? SourceGodownName   { get; set; }
    public long   DestinationGodownId { get; set; }
    public string? DestinationGodownName { get; set; }
    public MfgProductionPlanStatus Status { get; set; }
    public string? Remarks            { get; set; }

    /// <summary>Component requirement lines.</summary>
    public List<MfgProductionPlanDetailDto> Details { get; set; } = new();
}

public class MfgProductionPlanDetailDto
{
    public long     MfgProductionPlanDetailId { get; set; }
    public long     ComponentItemId           { get; set; }
    public string?  ComponentItemName         { get; set; }
    public decimal  RequiredQuantity          { get; set; }
    public long     InvUnitId                 { get; set; }
    public string?  UnitName                  { get; set; }
    /// <summary>
    /// AvailableQuantity, OpenPurchaseQuantity and ShortageQuantity are stored side by side; this
    /// class does not derive the shortage from the other two.
    /// </summary>
    public decimal  AvailableQuantity         { get; set; }
    public decimal  OpenPurchaseQuantity      { get; set; }
    public decimal  ShortageQuantity          { get; set; }
    public int      Sequence                  { get; set; }
}

// ─────────────────────────────────────────────────────────────────────────────
// Save-request DTOs (UI → service)
// ─────────────────────────────────────────────────────────────────────────────

/// <summary>
/// Save request for a plan header.
/// </summary>
public class MfgProductionPlanEntryDto
{
    /// <summary>
    /// Unlike MfgProductionPlanDto, this save request has no Details list, so it carries the plan
    /// header alone.
    /// </summary>
    public long     MfgProductionPlanId { get; set; }   // 0 = new
    public DateOnly PlanDate            { get; set; }
    public long     FinishedItemId      { get; set; }
    public long     MfgBomId            { get; set; }
    public decimal  PlanQuantity        { get; set; }
    public DateOnly RequiredDate        { get; set; }
    public long     SourceGodownId      { get; set; }
    public long     DestinationGodownId { get; set; }
    /// <summary>
    /// Status is supplied by the caller in the save request rather than being fixed by this class.
    /// </summary>
    public MfgProductionPlanStatus Status { get; set; }
    public string?  Remarks             { get; set; }
}

// ─────────────────────────────────────────────────────────────────────────────
// Shortage-computation result
// ─────────────────────────────────────────────────────────────────────────────

public class MfgShortageResultDto
{
    public bool                              Success   { get; set; }
    public string                            Message   { get; set; } = "";
    /// <summary>
    /// Lines starts as an empty list, so HasShortage can be read safely even when no lines were
    /// added.
    /// </summary>
    public List<MfgProductionPlanDetailDto>  Lines     { get; set; } = new();

    /// <summary>
    /// Re-evaluated on every read; it is false for an empty list or when every line has
    /// ShortageQuantity 0 or less, and true as soon as one line has, for example, 2.5.
    /// </summary>
    public bool HasShortage => Lines.Any(x => x.ShortageQuantity > 0);
}

// ─────────────────────────────────────────────────────────────────────────────
// Purchase-suggestion helper line
// ─────────────────────────────────────────────────────────────────────────────

public class MfgPurchaseSuggestionDto
{
    /// <summary>
    /// Carries only the item, its unit and the shortage amount, with no price, supplier or date
    /// fields.
    /// </summary>
    public long    ComponentItemId   { get; set; }
    public string? ComponentItemName { get; set; }
    public decimal ShortageQuantity  { get; set; }
    public long    InvUnitId         { get; set; }
}
