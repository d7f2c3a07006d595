/*
 * Cylinder movement kinds, valued 1 to 7. Each member has a Display name ending in a five-letter
 * tag in parentheses, such as STKIN for StockIn. The numbering differs from CtmMoveType:
 * SalesReturn is 4 here but 5 there.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.CTMS
{
    /// <summary>
    /// What kind of cylinder movement: In, Sales, Empty Receipt, etc.
    /// </summary>
    public enum CtmCylinderMovementStatus
    {
        [Display(Name = "Stock In (STKIN)")]
        StockIn = 1,

        [Display(Name = "Sales (SALES)")]
        Sales = 2,

        [Display(Name = "Empty Receipt (ECRIN)")]
        EmptyReceipt = 3,

        [Display(Name = "Sales Return (SARTN)")]
        SalesReturn = 4,

        [Display(Name = "Damage Return (DMRTN)")]
        DamageReturn = 5,

        [Display(Name = "Scrap (SCRAP)")]
        Scrap = 6,

        [Display(Name = "Empty Out for Refilling (MTOUT)")]
        EmptyOutForRefilling = 7
    }
}
