/*
 * Draft states are numbered from 1, so the zero default matches no named state.
 */
namespace IxneRex.Core.Entities.CTMS
{
    public enum CtmEmptyReceiveDraftStatus
    {
        Open      = 1,
        Submitted = 2,
        Discarded = 3
    }
}
