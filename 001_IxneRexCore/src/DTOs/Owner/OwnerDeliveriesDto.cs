namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// Today's vehicle loads by status and the cylinders delivered on them.
/// </summary>
public class OwnerDeliveriesDto
{
    public DateTime Date { get; set; }
    public int Total { get; set; }
    public int Completed { get; set; }
    public int Pending { get; set; }
    public int Cancelled { get; set; }
    public int CylindersDelivered { get; set; }
}
