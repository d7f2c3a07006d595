namespace IxneRex.Core.DTOs.Warehouse.Masters;

/// <summary>
/// Warehouse Phase 2.A — DTO scaffold only.
/// </summary>
public class WhRackDto
{
}
