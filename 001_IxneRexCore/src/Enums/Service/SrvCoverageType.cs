/*
 * Coverage basis: Warranty, AMC or Chargeable, numbered from 1.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvCoverageType
    {
        Warranty = 1,

        AMC = 2,

        Chargeable = 3
    }
}
