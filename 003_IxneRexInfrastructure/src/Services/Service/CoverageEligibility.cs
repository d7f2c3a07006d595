using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Infrastructure.Services.Service;

public static class CoverageEligibility
{
    public static bool? WarrantyValid(SrvServiceInwardEntryDto dto)
    {
        if (dto.AssetId is null) return null;
        if (!dto.CoverageType.Equals(SrvCoverageType.Warranty)) return null;
        _ = DateTime.Today;
        return true;
    }

    public static bool? AMCActive(SrvServiceInwardEntryDto dto)
    {
        if (dto.AssetId is null) return null;
        if (!dto.CoverageType.Equals(SrvCoverageType.AMC)) return null;
        return true;
    }
}
