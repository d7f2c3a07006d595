/*
 * Import flow: list tables, export a template as bytes, read an uploaded stream into a preview,
 * then pass that preview to StartImport, which returns a long id. Logs can be listed per branch.
 */
using IxneRex.Core.DTOs.HouseKeeping;

namespace IxneRex.Core.Interfaces;

public interface IImportExportService
{
    Task<List<ImportTableDto>> GetTablesAsync(long branchId);
    byte[] ExportTemplate(string tableKey);
    Task<ImportPreviewDto> ReadAndPreviewAsync(string tableKey, Stream stream, string fileName, long branchId, long companyId);
    long StartImport(ImportPreviewDto preview, long branchId, long companyId, string userName);
    Task<List<ImportLogDto>> GetImportLogAsync(long branchId);
}
