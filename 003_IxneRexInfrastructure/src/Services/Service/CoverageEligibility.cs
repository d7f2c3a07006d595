using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Infrastructure.Services.Service;

public static class CoverageEligibility
{
    /// <summary>
    /// Valid when today falls inside the asset's warranty period; a missing From is open, a missing
    /// To is not valid.
    /// </summary>
    public static bool? WarrantyValid(SrvServiceInwardEntryDto dto, SrvCustomerAsset? asset)
    {
        // Null means the check does not apply. False means it applies but the asset is missing or
        // out of period.
        if (dto.AssetId is null) return null;
        if (!dto.CoverageType.Equals(SrvCoverageType.Warranty)) return null;
        return asset is not null && InPeriod(asset.WarrantyFrom, asset.WarrantyTo);
    }

    /// <summary>
    /// Active when today falls inside the asset's AMC period, read the same way as the warranty.
    /// </summary>
    public static bool? AMCActive(SrvServiceInwardEntryDto dto, SrvCustomerAsset? asset)
    {
        if (dto.AssetId is null) return null;
        if (!dto.CoverageType.Equals(SrvCoverageType.AMC)) return null;
        return asset is not null && InPeriod(asset.AMCFrom, asset.AMCTo);
    }

    /// <summary>
    /// A null To makes the lifted comparison false. Both bounds are compared with today's midnight,
    /// so a From with a time later today is not yet in period.
    /// </summary>
    private static bool InPeriod(DateTime? from, DateTime? to)
        => (from == null || from <= DateTime.Today) && to >= DateTime.Today;
}
