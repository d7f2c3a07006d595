namespace IxneRex.Core.Enums.CTMS
{
    /// <summary>
    /// Cylinder tracks each physical cylinder; Quantity tracks counts only.
    /// </summary>
    public enum CtmTrackingMethod
    {
        /// <summary>Track by Cylinder (asset pool)</summary>
        Cylinder = 1,

        /// <summary>Track by Quantity only</summary>
        Quantity = 2
    }
}
