namespace IxneRex.Core.DTOs.Warehouse.Masters;

/// <summary>
/// Warehouse DTO scaffold only.
/// </summary>
public class WhRackDto
{
}
