/*
 * Turns manufacturing status enums into display labels and holds the Series string constants. Each
 * switch falls back to the enum's ToString. A member with no arm therefore shows its member name,
 * and an undefined numeric value shows its number.
 */
using IxneRex.Core.Enums.Manufacturing;

namespace IxneRex.Core.Constants.Manufacturing;

/// <summary>
/// UI / print / report labels for Manufacturing enums — display-only.
/// </summary>
public static class MfgEnumLabels
{
    public static string BomStatus(MfgBomStatus value) => value switch
    {
        MfgBomStatus.Draft => "Draft",
        MfgBomStatus.Active => "Active",
        MfgBomStatus.Inactive => "Inactive",
        _ => value.ToString()
    };

    public static string PlanStatus(MfgProductionPlanStatus value) => value switch
    {
        MfgProductionPlanStatus.Draft => "Draft",
        MfgProductionPlanStatus.Confirmed => "Confirmed",
        MfgProductionPlanStatus.Cancelled => "Cancelled",
        MfgProductionPlanStatus.Completed => "Completed",
        _ => value.ToString()
    };

    public static string ProductionStatus(MfgProductionStatus value) => value switch
    {
        MfgProductionStatus.Draft => "Draft",
        MfgProductionStatus.Posted => "Posted",
        MfgProductionStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    /// <summary>
    /// These are const, so their values are copied into calling code at compile time. Changing one
    /// means rebuilding the callers.
    /// </summary>
    public static class Series
    {
        public const string Module = "MFG";
        public const string Bom = "BOM";
        public const string ProductionPlan = "PLAN";
        public const string ProductionEntry = "PRODENTRY";
    }
}
