/*
 * Describes a storage place within a branch: its code, name, optional postal and contact fields,
 * and the locations it contains.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvGodown : BaseEntity
    {
        public long InvGodownId { get; set; }

        public long BranchId { get; set; }

        public string GodownCode { get; set; } = string.Empty;

        public string GodownName { get; set; } = string.Empty;

        public string? Address1 { get; set; }

        public string? Address2 { get; set; }

        public string? City { get; set; }

        public string? District { get; set; }

        public string? State { get; set; }

        public string? Country { get; set; }

        public string? PinCode { get; set; }

        public string? ContactPerson { get; set; }

        public string? MobileNo { get; set; }

        /// <summary>
        /// Default marker with no initializer, so it is false on a new instance; nothing here
        /// limits how many godowns per branch may be default.
        /// </summary>
        public bool IsDefault { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new godown can have locations added without a null check.
        /// </summary>
        public ICollection<InvLocation> Locations { get; set; } = new List<InvLocation>();
    }
}
