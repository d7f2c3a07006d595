namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// The owner's one-screen view of a branch today: KPIs, deliveries, cylinders, production,
/// drivers and alerts.
/// </summary>
public class OwnerDashboardDto
{
    public string OwnerName { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public OwnerKpiDto Kpis { get; set; } = new();
    public OwnerDeliveriesDto Deliveries { get; set; } = new();
    public OwnerCylindersDto Cylinders { get; set; } = new();
    public OwnerProductionDto Production { get; set; } = new();
    public List<OwnerDriverStatusDto> Drivers { get; set; } = new();
    public List<OwnerAlertDto> Alerts { get; set; } = new();
}
