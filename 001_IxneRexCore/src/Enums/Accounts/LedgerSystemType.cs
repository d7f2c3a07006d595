/*
 * Fixed role a ledger plays in postings. Values run from the regular ledger (0) through cash,
 * bank, sales and purchase, returns, output and input GST heads, TDS and TCS payable, round off
 * and the two discounts (19). Every member carries a DataAnnotations Display name, which can be
 * read through reflection to show a label in place of the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.Accounts
{
    /// <summary>
    /// Canonical system role of a ledger.
    /// </summary>
    public enum LedgerSystemType
    {
        /// <summary>
        /// None is zero, so a ledger whose role is never set defaults to the regular-ledger role.
        /// </summary>
        [Display(Name = "Regular Ledger")]
        None                = 0,

        [Display(Name = "Cash Account")]
        Cash                = 1,

        [Display(Name = "Bank Account")]
        Bank                = 2,

        [Display(Name = "Sales")]
        Sales               = 3,

        [Display(Name = "Purchase")]
        Purchase            = 4,

        [Display(Name = "Sales Return")]
        SalesReturn         = 5,

        [Display(Name = "Purchase Return")]
        PurchaseReturn      = 6,

        /// <summary>
        /// Output heads 7 to 10 and input heads 11 to 14 list CGST, SGST, IGST and CESS in the same
        /// order, so each input value is the output value plus 4. For example, OutputIGST 9 pairs
        /// with InputIGST 13. Renumbering any member changes the integer that converts to and from
        /// it.
        /// </summary>
        [Display(Name = "Output CGST")]
        OutputCGST          = 7,

        [Display(Name = "Output SGST")]
        OutputSGST          = 8,

        [Display(Name = "Output IGST")]
        OutputIGST          = 9,

        [Display(Name = "Output CESS")]
        OutputCESS          = 10,

        [Display(Name = "Input CGST")]
        InputCGST           = 11,

        [Display(Name = "Input SGST")]
        InputSGST           = 12,

        [Display(Name = "Input IGST")]
        InputIGST           = 13,

        [Display(Name = "Input CESS")]
        InputCESS           = 14,

        [Display(Name = "TDS Payable")]
        TDSPayable          = 15,

        [Display(Name = "TCS Payable")]
        TCSPayable          = 16,

        [Display(Name = "Round Off")]
        RoundOff            = 17,

        [Display(Name = "Discount Allowed")]
        DiscountAllowed     = 18,

        [Display(Name = "Discount Received")]
        DiscountReceived    = 19
    }
}
