/*
 * Maps each of the eight CtmMoveType values to a fixed five-letter code and back, so move types
 * can be stored or exchanged as short strings.
 */
namespace IxneRex.Core.Enums.CTMS;

public static class CtmMoveCodes
{
    public const string StockIn = "STKIN";
    public const string Sales = "SALES";
    public const string EmptyCylinderReturn = "ECRIN";
    public const string EmptyOutward = "MTOUT";
    public const string SalesReturn = "SARTN";
    public const string EmptyOutwardReturn = "EORTN";
    public const string DamageReturn = "DMRTN";
    public const string Scrap = "SCRAP";

    /// <summary>
    /// Returns an empty string for any value outside the eight listed, such as an integer cast to
    /// the enum that matches no member.
    /// </summary>
    public static string Code(CtmMoveType moveType) => moveType switch
    {
        CtmMoveType.StockIn => StockIn,
        CtmMoveType.Sales => Sales,
        CtmMoveType.EmptyCylinderReturn => EmptyCylinderReturn,
        CtmMoveType.EmptyOutward => EmptyOutward,
        CtmMoveType.SalesReturn => SalesReturn,
        CtmMoveType.EmptyOutwardReturn => EmptyOutwardReturn,
        CtmMoveType.DamageReturn => DamageReturn,
        CtmMoveType.Scrap => Scrap,
        _ => string.Empty
    };

    /// <summary>
    /// Matching is case-insensitive through ToUpperInvariant, so "sales" gives Sales. A null or
    /// unknown code, including the empty string that Code can return, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static CtmMoveType FromCode(string code) => code?.ToUpperInvariant() switch
    {
        StockIn => CtmMoveType.StockIn,
        Sales => CtmMoveType.Sales,
        EmptyCylinderReturn => CtmMoveType.EmptyCylinderReturn,
        EmptyOutward => CtmMoveType.EmptyOutward,
        SalesReturn => CtmMoveType.SalesReturn,
        EmptyOutwardReturn => CtmMoveType.EmptyOutwardReturn,
        DamageReturn => CtmMoveType.DamageReturn,
        Scrap => CtmMoveType.Scrap,
        _ => throw new ArgumentOutOfRangeException(nameof(code), code, "Unknown CTMS move code.")
    };
}
