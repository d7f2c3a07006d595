namespace IxneRex.Core.Models.Shared;

/// <summary>
/// One entry of a lookup list: the id and the text shown for it.
/// </summary>
public class LookupItem
{
    public long Id { get; set; }
    public string Text { get; set; } = string.Empty;
}
