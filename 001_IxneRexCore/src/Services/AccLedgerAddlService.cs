/*
 * Keeps one set of additional details per ledger. Rows are found by AccLedgerId, not by their own
 * key, and every lookup by ledger skips rows flagged IsDeleted. Create refuses a second live row
 * for the same ledger. Update loads by AccLedgerAddlId and checks that the row still belongs to
 * the given ledger. Map and ToDetailDto carry the same field pairing in opposite directions, so a
 * field added to one must be added to the other.
 */
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Accounts;

namespace IxneRex.Core.Services;

public class AccLedgerAddlService : IAccLedgerAddlService
{
    public AccLedgerAddlService(
        IReadService<AccLedgerAddl> readService,
        IWriteService<AccLedgerAddl> writeService)
    {
        ReadService = readService;
        WriteService = writeService;
    }

    public IReadService<AccLedgerAddl> ReadService { get; }

    public IWriteService<AccLedgerAddl> WriteService { get; }

    public Task<AccLedgerAddlDetailDto?> GetByLedgerIdAsync(long accLedgerId)
    {
        // Forwards to GetDetailAsync; null means the ledger has no live details row.
        return GetDetailAsync(accLedgerId);
    }

    private async Task<AccLedgerAddlDetailDto?> GetDetailAsync(long accLedgerId)
    {
        // Filters all rows in memory; if several live rows exist for one ledger, the first one
        // returned wins.
        var entity = (await ReadService.GetAllAsync())
            .FirstOrDefault(x => x.AccLedgerId == accLedgerId && !x.IsDeleted);

        return entity == null ? null : ToDetailDto(entity);
    }

    public async Task<long> CreateAsync(AccLedgerAddlCreateDto createDto)
    {
        // A ledger may have only one live row, but a soft-deleted row does not block creating a
        // new one.
        if (await ExistsAsync(createDto.AccLedgerId))
            throw new InvalidOperationException("Additional details already exist for this ledger.");

        var entity = new AccLedgerAddl();
        Map(createDto, entity);

        await WriteService.AddAsync(entity);

        return entity.AccLedgerAddlId;
    }

    public async Task UpdateAsync(AccLedgerAddlUpdateDto updateDto)
    {
        var entity = await ReadService.GetByIdAsync(updateDto.AccLedgerAddlId)
                     ?? throw new InvalidOperationException("Additional ledger details were not found.");

        // A deleted row, or one attached to a different ledger, is reported the same way as a
        // missing one, so a row id cannot be used to edit another ledger's details.
        if (entity.IsDeleted || entity.AccLedgerId != updateDto.AccLedgerId)
            throw new InvalidOperationException("Additional ledger details were not found.");

        // The update DTO is passed where Map expects the create DTO. Map leaves AccLedgerAddlId
        // untouched and rewrites AccLedgerId with the value just checked.
        Map(updateDto, entity);

        await WriteService.UpdateAsync(entity);
    }

    public async Task DeleteAsync(long accLedgerId)
    {
        var entity = (await ReadService.GetAllAsync())
            .FirstOrDefault(x => x.AccLedgerId == accLedgerId && !x.IsDeleted);

        // A ledger with no live row makes this a no-op rather than an error.
        if (entity != null)
        {
            await WriteService.DeleteAsync(entity);
        }
    }

    public async Task<bool> ExistsAsync(long accLedgerId)
    {
        return (await ReadService.GetAllAsync())
            .Any(x => x.AccLedgerId == accLedgerId && !x.IsDeleted);
    }

    private static void Map(AccLedgerAddlCreateDto dto, AccLedgerAddl entity)
    {
        entity.AccLedgerId = dto.AccLedgerId;
        entity.ShortName = dto.ShortName;
        // The DTO's license numbers go to numbered entity columns in this order: DLNo20B to 1,
        // DLNo21B to 2, DLNo20 to 3. ToDetailDto reverses the same pairing and must keep the same
        // order.
        entity.LicenseNo1 = dto.DLNo20B;
        entity.LicenseExpiryDate1 = dto.DLNo20BExpiry;
        entity.LicenseNo2 = dto.DLNo21B;
        entity.LicenseExpiryDate2 = dto.DLNo21BExpiry;
        entity.LicenseNo3 = dto.DLNo20;
        entity.LicenseExpiryDate3 = dto.DLNo20Expiry;
        entity.FssaiNo = dto.FssaiNo;
        entity.FssaiExpiryDate = dto.FssaiExpiryDate;
        entity.MsmeNo = dto.MsmeNo;
        entity.UdyamNo = dto.UdyamNo;
        entity.IeCode = dto.IeCode;
        entity.BusinessType = dto.BusinessType;
        entity.Territory = dto.Territory;
        entity.Remarks = dto.Remarks;
        entity.IsActive = dto.IsActive;
    }

    private static AccLedgerAddlDetailDto ToDetailDto(AccLedgerAddl entity)
    {
        return new AccLedgerAddlDetailDto
        {
            AccLedgerAddlId = entity.AccLedgerAddlId,
            AccLedgerId = entity.AccLedgerId,
            ShortName = entity.ShortName,
            DLNo20B = entity.LicenseNo1,
            DLNo20BExpiry = entity.LicenseExpiryDate1,
            DLNo21B = entity.LicenseNo2,
            DLNo21BExpiry = entity.LicenseExpiryDate2,
            DLNo20 = entity.LicenseNo3,
            DLNo20Expiry = entity.LicenseExpiryDate3,
            FssaiNo = entity.FssaiNo,
            FssaiExpiryDate = entity.FssaiExpiryDate,
            MsmeNo = entity.MsmeNo,
            UdyamNo = entity.UdyamNo,
            IeCode = entity.IeCode,
            BusinessType = entity.BusinessType,
            Territory = entity.Territory,
            Remarks = entity.Remarks,
            IsActive = entity.IsActive
        };
    }
}
