/*
 * GST registration categories numbered 1 to 7. Zero matches no member.
 */
namespace IxneRex.Core.Enums
{
    public enum GstType
    {
        Registered = 1,

        Unregistered = 2,

        Composition = 3,
        
        Consumer = 4,

        SEZ = 5,

        Export = 6,

        Import = 7
    }
}
