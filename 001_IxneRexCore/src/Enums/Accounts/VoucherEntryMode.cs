namespace IxneRex.Core.Enums.Accounts
{
    /// <summary>
    /// Whether a voucher is entered as double entry or as a single entry.
    /// </summary>
    public enum VoucherEntryMode
    {
        /// <summary>
        /// Starts at 1; 0 is not a valid mode.
        /// </summary>
        DoubleEntry =   1,

        SingleEntry =   2
    }
}
