/*
 * Service reporting for a branch: a dashboard, plus five row-based reports that all take the same
 * SrvServiceReportFilterDto covering job status, inward register, parts usage, AMC expiry and
 * service revenue.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvReportService
{
    Task<SrvDashboardDto> GetDashboardAsync(long branchId);
    Task<List<SrvJobStatusRowDto>> JobStatusAsync(long branchId,SrvServiceReportFilterDto filter);
    Task<List<SrvInwardRegisterRowDto>> InwardRegisterAsync(long branchId,SrvServiceReportFilterDto filter);
    Task<List<SrvPartsUsageRowDto>> PartsUsageAsync(long branchId,SrvServiceReportFilterDto filter);
    Task<List<SrvAmcExpiryRowDto>> AmcExpiryAsync(long branchId,SrvServiceReportFilterDto filter);
    Task<List<SrvServiceRevenueRowDto>> ServiceRevenueAsync(long branchId,SrvServiceReportFilterDto filter);
}
