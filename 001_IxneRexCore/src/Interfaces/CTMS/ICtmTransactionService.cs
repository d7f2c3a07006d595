using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// CTMS stock movements: save, post, cancel and delete all take branch and user.
/// </summary>
public interface ICtmTransactionService
{
    /// <summary>
    /// Null when the id is missing or belongs to another branch.
    /// </summary>
    Task<CtmTransactionEntryDto?> GetAsync(long id, long branchId);
    Task<List<CtmTransactionEntryDto>> SearchAsync(long branchId, CtmMoveType? moveType, CtmTransactionStatus? status, int pageNo, int pageSize);
    Task<int> CountAsync(long branchId, CtmMoveType? moveType, CtmTransactionStatus? status);
    /// <summary>Create/update as a draft, posted by PostAsync - equivalent of sp_cm_SaveTransaction.</summary>
    Task<CtmTransactionResultDto> SaveAsync(CtmTransactionEntryDto dto, long branchId, string user);
    /// <summary>
    /// Saves header fields only, without touching lines or posting.
    /// </summary>
    Task<CtmTransactionResultDto> SaveHeaderAsync(CtmTransactionEntryDto dto, long branchId, string user);
    /// <summary>Post existing voucher by ctm_TransactionId - equivalent of sp_temp_cmPost_Voucher.
    /// On a fully-Dispatched outward load this also performs the
    /// sp_cm_VehicleLoad_Close step: release reservations, revert VanLoad
    /// cylinders to Available, flip batches Produce->TransactionPosted.</summary>
    Task<CtmTransactionResultDto> PostAsync(long id, long branchId, string user);
    /// <summary>Cancel an already-posted voucher - equivalent of sp_temp_cmCancel_Voucher.</summary>
    Task<CtmTransactionResultDto> CancelAsync(long id, long branchId, string user);
    /// <summary>
    /// Delete is distinct from Cancel, which reverses an already-posted voucher.
    /// </summary>
    Task<CtmTransactionResultDto> DeleteAsync(long id, long branchId, string user);
}
