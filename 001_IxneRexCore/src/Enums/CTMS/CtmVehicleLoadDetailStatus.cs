/*
 * Detail states numbered 1 to 4. Each Display name is the same as its member name.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmVehicleLoadDetailStatus
    {
        [Display(Name = "Loaded")]     Loaded = 1,
        [Display(Name = "Delivered")]  Delivered = 2,
        [Display(Name = "Returned")]   Returned = 3,
        [Display(Name = "Cancelled")]  Cancelled = 4
    }
}
