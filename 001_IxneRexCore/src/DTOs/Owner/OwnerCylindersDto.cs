namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// Cylinder counts by where they are and what state they are in.
/// </summary>
public class OwnerCylindersDto
{
    public int Total { get; set; }
    public int FilledStockIn { get; set; }
    public int EcrIn { get; set; }
    public int ExternalRefill { get; set; }
    public int WithParty { get; set; }
    public int OutForDelivery { get; set; }
    public int Scrapped { get; set; }
}
