/*
 * Stores bank accounts for a ledger, which can hold several, each with its own AccLedgerBankId.
 * Create and update follow the same path. Validate rejects blank required fields,
 * ValidateAccountNumberAsync rejects an account number already held by another live row of the
 * same ledger, and Map copies the trimmed values onto the entity before it is written. GetAsync
 * returns either the account asked for by id or, when no id is given, the ledger's preferred
 * account.
 */
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Accounts;

namespace IxneRex.Core.Services;

public class AccLedgerBankService : IAccLedgerBankService
{
    private IReadService<AccLedgerBank> _readService;
    private IWriteService<AccLedgerBank> _writeService;

    public AccLedgerBankService(IReadService<AccLedgerBank> readService, IWriteService<AccLedgerBank> writeService)
    {
        _readService = readService;
        _writeService = writeService;
    }

    public async Task<AccLedgerBankDetailDto?> GetAsync(
        long accLedgerId,
        long? accLedgerBankId = null)
    {
        // Only live rows of this ledger are considered, so an accLedgerBankId that belongs to
        // another ledger or to a deleted row yields null.
        var query = (await _readService.GetAllAsync())
            .Where(x => x.AccLedgerId == accLedgerId && !x.IsDeleted);

        // Without an id, a default row wins first and then the lowest id. Rows 5 (not default) and
        // 9 (default) give 9, and if neither is default the result is 5. Nothing here clears
        // IsDefault on other rows, so if several are default the lowest id among them is returned.
        var entity = accLedgerBankId.HasValue
            ? query.FirstOrDefault(x => x.AccLedgerBankId == accLedgerBankId.Value)
            : query
                .OrderByDescending(x => x.IsDefault)
                .ThenBy(x => x.AccLedgerBankId)
                .FirstOrDefault();

        return entity == null
            ? null
            : ToDetailDto(entity);
    }

    public async Task<long> CreateAsync(AccLedgerBankCreateDto dto)
    {
        Validate(dto);
        // Runs after Validate, so AccountNo is already known to be non-blank when Trim is called
        // on it.
        await ValidateAccountNumberAsync(dto.AccLedgerId, dto.AccountNo);

        var entity = new AccLedgerBank();
        Map(dto, entity);

        await _writeService.AddAsync(entity);

        return entity.AccLedgerBankId;
    }

    public async Task UpdateAsync(AccLedgerBankUpdateDto dto)
    {
        Validate(dto);

        var entity = await _readService.GetByIdAsync(dto.AccLedgerBankId)
                     ?? throw new InvalidOperationException("Ledger bank details were not found.");

        // A deleted row, or one under another ledger, is treated as not found, so an id cannot
        // edit another ledger's account.
        if (entity.IsDeleted || entity.AccLedgerId != dto.AccLedgerId)
            throw new InvalidOperationException("Ledger bank details were not found.");

        // Excludes the row being edited, so saving it with its own unchanged number passes.
        await ValidateAccountNumberAsync(dto.AccLedgerId, dto.AccountNo, dto.AccLedgerBankId);

        Map(dto, entity);

        await _writeService.UpdateAsync(entity);
    }

    private async Task ValidateAccountNumberAsync(
        long ledgerId,
        string accountNo,
        long? excludedId = null)
    {
        // Compares against the trimmed input as an exact, case-sensitive string. Map stores
        // numbers trimmed, so " 123 " and "123" count as the same number.
        var exists = (await _readService.GetAllAsync()).Any(x =>
            x.AccLedgerId == ledgerId
            && (!excludedId.HasValue || x.AccLedgerBankId != excludedId.Value)
            && !x.IsDeleted
            && x.AccountNo == accountNo.Trim());

        if (exists)
            throw new InvalidOperationException(
                "This bank account number already exists for the ledger.");
    }

    /// <summary>
    /// Whitespace-only values count as missing. UpdateAsync passes its DTO here too, so both paths
    /// share these rules.
    /// </summary>
    private static void Validate(AccLedgerBankCreateDto dto)
    {
        if (string.IsNullOrWhiteSpace(dto.BankName))
            throw new InvalidOperationException("Bank name is required.");

        if (string.IsNullOrWhiteSpace(dto.AccountHolderName))
            throw new InvalidOperationException("Account holder name is required.");

        if (string.IsNullOrWhiteSpace(dto.AccountNo))
            throw new InvalidOperationException("Account number is required.");

        if (string.IsNullOrWhiteSpace(dto.IfscCode))
            throw new InvalidOperationException("IFSC code is required.");
    }

    private static void Map(AccLedgerBankCreateDto dto, AccLedgerBank entity)
    {
        entity.AccLedgerId = dto.AccLedgerId;
        entity.BankName = dto.BankName.Trim();
        // Null optional fields are handled two ways: BranchName, IfscCode and AccountType become
        // empty strings, while MicrCode, SwiftCode and UpiId stay null.
        entity.BranchName = dto.BranchName?.Trim() ?? string.Empty;
        entity.AccountHolderName = dto.AccountHolderName.Trim();
        entity.AccountNo = dto.AccountNo.Trim();
        entity.IfscCode = dto.IfscCode?.Trim() ?? string.Empty;
        entity.MicrCode = dto.MicrCode?.Trim();
        entity.SwiftCode = dto.SwiftCode?.Trim();
        entity.UpiId = dto.UpiId?.Trim();
        entity.AccountType = dto.AccountType?.Trim() ?? string.Empty;
        // IsDefault is copied as given; other rows of the same ledger keep their own flag.
        entity.IsDefault = dto.IsDefault;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks;
    }

    private static AccLedgerBankDetailDto ToDetailDto(AccLedgerBank entity)
    {
        return new AccLedgerBankDetailDto
        {
            AccLedgerBankId = entity.AccLedgerBankId,
            AccLedgerId = entity.AccLedgerId,
            BankName = entity.BankName,
            BranchName = entity.BranchName,
            AccountHolderName = entity.AccountHolderName,
            AccountNo = entity.AccountNo,
            IfscCode = entity.IfscCode,
            MicrCode = entity.MicrCode,
            SwiftCode = entity.SwiftCode,
            UpiId = entity.UpiId,
            AccountType = entity.AccountType,
            IsDefault = entity.IsDefault,
            IsActive = entity.IsActive,
            Remarks = entity.Remarks
        };
    }
}
