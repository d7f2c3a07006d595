/*
 * Describes a location inside a godown, identified by code and name, with the racks it contains.
 */
using IxneRex.Core.Entities.Common;
using System.Collections.Generic;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvLocation : BaseEntity
  {
    public long InvLocationId { get; set; }

    /// <summary>
    /// Foreign key to the owning godown; its navigation is the Godown property below.
    /// </summary>
    public long InvGodownId { get; set; }

    public string LocationCode { get; set; } = string.Empty;

    public string LocationName { get; set; } = string.Empty;

    public string? Description { get; set; }

    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }

    public InvGodown Godown { get; set; } = null!;

    /// <summary>
    /// Racks in this location; the list starts empty.
    /// </summary>
    public ICollection<InvRack> Racks { get; set; } = new List<InvRack>();
  }
}
