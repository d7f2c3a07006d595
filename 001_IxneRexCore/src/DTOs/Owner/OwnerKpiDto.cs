namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// Headline figures of the owner dashboard.
/// </summary>
public class OwnerKpiDto
{
    public decimal SalesToday { get; set; }
    public int SalesInvoicesToday { get; set; }
    public decimal CollectionsToday { get; set; }
    public decimal OutstandingTotal { get; set; }
    public int OutstandingCustomers { get; set; }
    public int DeliveriesToday { get; set; }
}
