namespace IxneRex.Core.Enums.CTMS
{
    /// <summary>
    /// Current lifecycle status of a cylinder.
    /// </summary>
    public enum CtmCylinderStatus
    {
        /// <summary>
        /// Values start at 1; a cylinder is in exactly one of these places.
        /// </summary>
        AtStore = 1,
        WithParty = 2,
        InTransit = 3,
        AtFillingStation = 4,
        ForTesting = 5,
        Scrapped = 6,
        ReturnedToOwner = 7
    }
}
