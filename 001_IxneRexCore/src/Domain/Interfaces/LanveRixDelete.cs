/*
 * Soft-delete fields: a deleted flag, plus the nullable time and user of the deletion.
 */
using System;

namespace IxneRex.Core.Domain.Interfaces
{
    public interface LanveRixDelete
    {
        bool IsDeleted { get; set; }
        DateTime? DeletedOn { get; set; }
        string DeletedBy { get; set; }
    }
}
