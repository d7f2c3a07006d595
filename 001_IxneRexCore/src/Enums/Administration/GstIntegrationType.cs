/*
 * Three GST integration routes, numbered from 1. Zero matches none of them.
 */
namespace IxneRex.Core.Enums.Administration
{
    public enum GstIntegrationType
    {
        Gsp = 1,

        DirectIrp = 2,

        ApiProvider = 3
    }
}
