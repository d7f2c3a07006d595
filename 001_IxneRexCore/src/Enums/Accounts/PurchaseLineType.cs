namespace IxneRex.Core.Enums.Accounts
{
    /// <summary>
    /// Whether a purchase line is a goods line or a service line.
    /// </summary>
    public enum PurchaseLineType
    {
        /// <summary>
        /// Starts at 1, so a stored 0 matches no line type.
        /// </summary>
        Goods = 1,
        Service = 2
    }
}
