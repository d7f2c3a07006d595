/*
 * Describes a rack within a location, with code, name, optional bin code and description.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvRack : BaseEntity
  {
    public long InvRackId { get; set; }

    /// <summary>
    /// Foreign key to the parent location, matching the Location navigation at the end.
    /// </summary>
    public long InvLocationId { get; set; }

    public string RackCode { get; set; } = string.Empty;

    public string RackName { get; set; } = string.Empty;

    public string? BinCode { get; set; }

    public string? Description { get; set; }

    public bool IsActive { get; set; } = true;


    public string? Remarks { get; set; }

    public InvLocation Location { get; set; } = null!;
  }
}
