namespace IxneRex.Core.Enums.Sales
{
    /// <summary>
    /// Whether a sales invoice line is a goods line or a service line.
    /// </summary>
    public enum SalesLineType
    {
        /// <summary>
        /// Starts at 1, matching PurchaseLineType.
        /// </summary>
        Goods = 1,
        Service = 2
    }
}
