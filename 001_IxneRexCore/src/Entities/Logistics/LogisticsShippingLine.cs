/*
 * Shipping line master row per branch. The name is required; code, contact person, phone and email
 * are optional. Vessels name their line as text, not by this id.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Logistics;

// Shipping line master (ocean carrier) with its contact details.
public class LogisticsShippingLine : MasterEntity
{
    public long LogisticsShippingLineId { get; set; }
    public long BranchId { get; set; }

    public string ShippingLineName { get; set; } = string.Empty;
    public string? ShippingLineCode { get; set; }
    public string? ContactPerson { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }

    public string? Remarks { get; set; }
}
