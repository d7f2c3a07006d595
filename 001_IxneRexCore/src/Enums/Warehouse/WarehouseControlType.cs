/*
 * Warehouse control kinds: Normal (1) and three bonded kinds (2 to 4). Each bonded kind has a
 * Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.Warehouse
{
    public enum WarehouseControlType
    {
        Normal = 1,
        [Display(Name = "Public Bonded Warehouse")] PublicBonded = 2,
        [Display(Name = "Private Bonded Warehouse")] PrivateBonded = 3,
        [Display(Name = "Special Bonded Warehouse")] SpecialBonded = 4
    }
}
