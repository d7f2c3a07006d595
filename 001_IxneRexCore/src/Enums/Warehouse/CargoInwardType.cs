/*
 * Ways cargo comes into the warehouse, numbered 1 to 6. Four members carry Display names;
 * DomesticPurchase and Return have none.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums.Warehouse
{
    public enum CargoInwardType
    {
        DomesticPurchase = 1,
        [Display(Name = "Customer Cargo")] CustomerCargo = 2,
        [Display(Name = "Import - Duty Paid")] ImportDutyPaid = 3,
        [Display(Name = "Import - Into Bond")] ImportIntoBond = 4,
        [Display(Name = "Warehouse Transfer")] WarehouseTransfer = 5,
        Return = 6
    }
}
