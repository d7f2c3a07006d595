namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// Today's production batches: target against completed, and batch counts by state.
/// </summary>
public class OwnerProductionDto
{
    public DateTime Date { get; set; }
    public int Target { get; set; }
    public int Completed { get; set; }
    public int ActiveBatches { get; set; }
    public int CompletedBatchesToday { get; set; }
    public int PendingBatches { get; set; }
}
