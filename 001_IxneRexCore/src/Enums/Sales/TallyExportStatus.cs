/*
 * Export outcome: NotExported (zero, the default), Exported or Failed.
 */
namespace IxneRex.Core.Enums.Sales
{
    public enum TallyExportStatus
    {
        NotExported = 0,

        Exported = 1,

        Failed = 2
    }
}
