namespace IxneRex.Core.DTOs.Common;

/// <summary>
/// One page of a list with the count of all rows that matched.
/// </summary>
public class PagedResultDto<T>
{
    public List<T> Items { get; set; } = new();
    public int TotalCount { get; set; }
    public int PageNo { get; set; }
    public int PageSize { get; set; }
}
