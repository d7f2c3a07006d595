/*
 * Inward cargo stages 1 to 7. CustomsHold (7) comes last by value, after Available.
 */
namespace IxneRex.Core.Enums.Warehouse
{
    public enum CargoInwardStatus
    {
        Draft = 1,
        GateReceived = 2,
        UnderInspection = 3,
        CustomsVerification = 4,
        WarehousedUnderBond = 5,
        Available = 6,
        CustomsHold = 7
    }
}
