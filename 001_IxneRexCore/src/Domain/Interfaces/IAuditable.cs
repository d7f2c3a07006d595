/*
 * Audit fields for creation and modification. ModifiedOn is nullable, so a record that was never
 * modified can leave it empty.
 */
using System;

namespace IxneRex.Core.Domain.Interfaces
{
    public interface IAuditable
    {
        string CreatedBy { get; set; }
        DateTime CreatedOn { get; set; }
        string ModifiedBy { get; set; }
        DateTime? ModifiedOn { get; set; }
    }
}
