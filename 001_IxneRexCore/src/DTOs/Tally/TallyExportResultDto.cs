namespace IxneRex.Core.DTOs.Tally;

/// <summary>Result of a TallyExport call. Message carries the Demo banner copy.</summary>
public class TallyExportResultDto
{
    public bool Success { get; set; }
    /// <summary>
    /// Defaults to an empty string rather than null, so callers can display it without a null
    /// check.
    /// </summary>
    public string Message { get; set; } = "";
}
