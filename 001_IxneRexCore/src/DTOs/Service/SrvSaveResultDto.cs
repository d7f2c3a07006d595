namespace IxneRex.Core.DTOs.Service;

/// <summary>Result of a save call — used only for the non-generic save methods.</summary>
public class SrvSaveResultDto
{
    public bool Success { get; set; }
    /// <summary>
    /// Nullable, so a result may carry no id.
    /// </summary>
    public long? Id { get; set; }
    public string Message { get; set; } = "";
}
