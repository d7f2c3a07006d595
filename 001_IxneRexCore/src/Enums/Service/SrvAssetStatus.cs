/*
 * Asset states: active, inactive or scrapped, numbered from 1.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvAssetStatus
    {
        Active = 1,

        Inactive = 2,

        Scrapped = 3
    }
}
