/*
 * Carries one bill of materials row for listing. It pairs the finished item and unit ids with
 * their display names, and adds a version number, effective dates and a status.
 */
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.DTOs.Manufacturing;

/// <summary>
/// One bill of materials in a list, with its number of component lines.
/// </summary>
public class MfgBomDto
{
    public long      MfgBomId             { get; set; }
    public string    BomCode              { get; set; } = "";
    public long      FinishedItemId       { get; set; }
    public string?   FinishedItemName     { get; set; }
    public long      FinishedItemUnitId   { get; set; }
    public string?   FinishedItemUnitName { get; set; }
    public int       Version              { get; set; }
    public DateOnly  EffectiveFrom        { get; set; }
    public DateOnly? EffectiveTo          { get; set; }
    public MfgBomStatus Status            { get; set; }
    /// <summary>
    /// This is a count carried with the row; the component lines themselves are not part of this
    /// type.
    /// </summary>
    public int       ComponentCount       { get; set; }
    public string?   Remarks              { get; set; }
}
