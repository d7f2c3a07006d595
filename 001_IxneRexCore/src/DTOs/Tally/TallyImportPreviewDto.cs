namespace IxneRex.Core.DTOs.Tally;

/// <summary>Result of a TallyImport call. Message carries the Demo banner copy.</summary>
public class TallyImportPreviewDto
{
    public bool Success { get; set; }
    /// <summary>Why this is a scaffold flag — kept for Angular destructuring; always true today.</summary>
    public bool IsScaffold { get; set; } = true;
    public int RecordCount { get; set; }
    public string Message { get; set; } = "";
}
