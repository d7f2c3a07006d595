namespace IxneRex.Core.DTOs.CTMS;

/// <summary>
/// A filled cylinder a party holds, as offered for an empty receive.
/// </summary>
public class CtmEmptyHoldingDto
{
    public long CylinderId { get; set; }
    public string CylinderName { get; set; } = "";
    public string? QrCode { get; set; }
    public string? OriginalNo { get; set; }
    public long ItemId { get; set; }
    public string? ItemName { get; set; }
    public decimal Capacity { get; set; }
    public long? UnitId { get; set; }
    public string? UnitSymbol { get; set; }
}

/// <summary>
/// One driver's empty-return submission for a party; DraftId marks the draft it finishes.
/// </summary>
public class CtmEmptyReceiveRequestDto
{
    public long LedgerId { get; set; }
    public List<CtmEmptyReceiveLineDto> Cylinders { get; set; } = [];
    public long? DraftId { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// One scanned or typed cylinder key; NotInList marks a number entered by hand.
/// </summary>
public class CtmEmptyReceiveLineDto
{
    public string Key { get; set; } = "";
    public bool NotInList { get; set; }
}

/// <summary>
/// Outcome of an empty-return submission: counts received and logged as not-in-list, the receipt
/// number, and warnings that did not stop the submit.
/// </summary>
public class CtmEmptyReceiveResultDto
{
    public bool Success { get; set; }
    public string Message { get; set; } = "";
    public string? RefNo { get; set; }
    public int Accepted { get; set; }
    public int NotInList { get; set; }
    public List<string> Warnings { get; set; } = [];
}

/// <summary>
/// One not-in-list exception row for the office verification grid.
/// </summary>
public class CtmEmptyExceptionRowDto
{
    public long Id { get; set; }
    public DateTime CollectedOn { get; set; }
    public long LedgerId { get; set; }
    public string PartyName { get; set; } = "";
    public string CylinderNo { get; set; } = "";
    public long? MatchedCylinderId { get; set; }
    public string? DriverName { get; set; }
    public string? LoadRefNo { get; set; }
    public string? EcrinRefNo { get; set; }
    public int Status { get; set; }
    public string StatusName { get; set; } = "";
    public string? VerifiedBy { get; set; }
    public DateTime? VerifiedOn { get; set; }
    public string? VerificationRemarks { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// An empty-receive draft to save; DraftId 0 creates a new one.
/// </summary>
public class CtmEmptyDraftSaveDto
{
    public long DraftId { get; set; }
    public long LedgerId { get; set; }
    public List<CtmEmptyDraftLineDto> Lines { get; set; } = [];
    public string? Remarks { get; set; }
}

/// <summary>
/// One draft line, stored in the draft as JSON.
/// </summary>
public class CtmEmptyDraftLineDto
{
    public string Key { get; set; } = "";
    public bool NotInList { get; set; }
}

/// <summary>
/// One open draft in the driver's list.
/// </summary>
public class CtmEmptyDraftRowDto
{
    public long DraftId { get; set; }
    public long LedgerId { get; set; }
    public string PartyName { get; set; } = "";
    public int LineCount { get; set; }
    public DateTime DraftDate { get; set; }
    public string StatusName { get; set; } = "";
    public string? Remarks { get; set; }
}

/// <summary>
/// A draft with its lines, for Resume.
/// </summary>
public class CtmEmptyDraftDetailDto : CtmEmptyDraftRowDto
{
    public List<CtmEmptyDraftLineDto> Lines { get; set; } = [];
}

/// <summary>
/// One row of the driver's day summary per party and kind ("posted", "nin" or "draft").
/// </summary>
public class CtmEmptySummaryRowDto
{
    public string Kind { get; set; } = "";
    public long Id { get; set; }
    public long LedgerId { get; set; }
    public string PartyName { get; set; } = "";
    public int Count { get; set; }
    public DateTime LastTime { get; set; }
    public string? RefNo { get; set; }
    public string StatusName { get; set; } = "";
}
