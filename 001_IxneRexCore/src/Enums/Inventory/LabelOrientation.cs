/*
 * Label orientation. Portrait is zero and therefore the default.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum LabelOrientation
    {
        Portrait = 0,

        Landscape = 1
    }
}
