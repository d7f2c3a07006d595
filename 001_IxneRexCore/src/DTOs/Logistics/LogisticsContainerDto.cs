/*
 * Carries a container master row as plain settable properties. ContainerNumber starts as an empty
 * string, and the optional text fields stay null until they are set.
 */
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// Container master row.
/// </summary>
public class LogisticsContainerDto
{
    public long Id { get; set; }
    public string ContainerNumber { get; set; } = string.Empty;
    public ContainerType ContainerType { get; set; }
    public string? ShippingLine { get; set; }
    public string? SealNo { get; set; }
    public string? CurrentLocation { get; set; }
    public string? Remarks { get; set; }
}
