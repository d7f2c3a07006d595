/*
 * Production batch states numbered 1 to 5, each with a Display name. In value order they run
 * Draft, InProgress, Pending, Completed, Closed.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmProductionBatchStatus
    {
        [Display(Name = "Draft")]                  Draft = 1,
        [Display(Name = "In Progress")]            InProgress = 2,
        [Display(Name = "Pending")]                Pending = 3,
        [Display(Name = "Completed")]               Completed = 4,
        [Display(Name = "Closed")]                 Closed = 5
    }
}
