namespace IxneRex.Core.DTOs.Common;

/// <summary>
/// Search text and 1-based paging for list screens.
/// </summary>
public class SearchFilterDto
{
    public string? SearchText { get; set; }
    public int PageNo { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}
