/*
 * Shared save outcome with an optional id, and a search request defaulting to page 1 of 20 rows.
 */
namespace IxneRex.Core.DTOs.CTMS;

public class CtmSaveResultDto
{
    public bool Success { get; set; }
    public string Message { get; set; } = "";
    public long? Id { get; set; }
    public bool RequiresLedgerBalanceConfirmation { get; set; }
}

public class CtmMasterSearchDto
{
    public string? SearchText { get; set; }
    public int PageNo { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}
