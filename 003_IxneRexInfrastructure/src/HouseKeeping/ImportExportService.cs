/*
 * Builds Excel templates for the master tables listed in MasterImportRegistry, turns an uploaded
 * workbook into a validated preview, and imports that preview's rows in the background.
 * ReadAndPreviewAsync reads the first sheet with ReadSheet, matches its headers to the table
 * definition's columns, and checks each row with ValidateRow against lookup maps and existing
 * codes loaded from the database. StartImport passes the same preview object to RunImportAsync,
 * which skips rows already marked with an error and checks the rest again in BuildEntityAsync. It
 * then saves entities in batches and reports counts to the progress store and to an ImportLog row.
 * Database work goes through CreateTenantScope, and because the entity type is known only from the
 * definition, generic queries are built by reflection and values are written through SetProperty.
 */
using System.Globalization;
using System.Reflection;
using ClosedXML.Excel;
using IxneRex.Core.DTOs.HouseKeeping;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Tenancy;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Infrastructure.HouseKeeping;

public class ImportExportService : IImportExportService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IImportProgressStore _progressStore;
    private readonly ITenantContext _tenantContext;
    /// <summary>
    /// Static, so every instance in the process shares one counter; it is seeded with the current
    /// Unix time in milliseconds when the type is first used, and StartImport increments it
    /// atomically to give each run its own id.
    /// </summary>
    private static long _lastRunId = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public ImportExportService(IServiceScopeFactory scopeFactory, IImportProgressStore progressStore,
        ITenantContext tenantContext)
    {
        _scopeFactory = scopeFactory;
        _progressStore = progressStore;
        _tenantContext = tenantContext;
    }

    /// <summary>
    /// Counts the existing rows of every registered table for the branch. The counts are awaited
    /// one at a time on a single context, in registry order.
    /// </summary>
    public async Task<List<ImportTableDto>> GetTablesAsync(long branchId)
    {
        using var scope = CreateTenantScope(_tenantContext.Tenant);
        var db = scope.ServiceProvider.GetRequiredService<ErpDbContext>();
        var result = new List<ImportTableDto>();
        foreach (var def in MasterImportRegistry.Tables)
        {
            long count = await CountAsync(db, def, branchId);
            result.Add(new ImportTableDto
            {
                TableKey = def.TableKey, DisplayName = def.DisplayName, Description = def.Description,
                RecordCount = count
            });
        }

        return result;
    }

    /// <summary>
    /// Returns the bytes of an .xlsx workbook: a "Data" sheet whose first row holds the
    /// definition's headers in column order, and an "Instructions" sheet with one row per column.
    /// The "Data" header row is the one ReadAndPreviewAsync expects to find in the upload.
    /// </summary>
    public byte[] ExportTemplate(string tableKey)
    {
        MasterTableDefinition def = MasterImportRegistry.Find(tableKey)
                                    ?? throw new InvalidOperationException("Unknown master table.");

        using var wb = new XLWorkbook();
        IXLWorksheet data = wb.AddWorksheet("Data");
        for (int i = 0; i < def.Columns.Count; i++)
        {
            ImportColumn col = def.Columns[i];
            IXLCell cell = data.Cell(1, i + 1);
            cell.Value = col.Header;
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#176d67");
            cell.Style.Font.FontColor = XLColor.White;
            cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            // The width is the header length plus 6, kept between 16 and 45. For example, "Name"
            // (4) gives 10 and is raised to 16, while a 50-character header gives 56 and is cut to
            // 45.
            data.Column(i + 1).Width = Math.Clamp(col.Header.Length + 6, 16, 45);
        }

        // Freezing row 1 keeps the headers visible while scrolling, and the reader treats that row
        // as the header row.
        data.SheetView.FreezeRows(1);

        IXLWorksheet ins = wb.AddWorksheet("Instructions");
        ins.Cell(1, 1).Value = "Column";
        ins.Cell(1, 2).Value = "Required";
        ins.Cell(1, 3).Value = "Data Type";
        ins.Cell(1, 4).Value = "Notes";
        foreach (string c in new[] { "A1", "B1", "C1", "D1" })
            ins.Cell(c).Style.Font.Bold = true;
        // Instruction rows start at row 2, under the bold header row, with one row per column in
        // the same order as the Data sheet.
        for (int i = 0; i < def.Columns.Count; i++)
        {
            ImportColumn col = def.Columns[i];
            int r = i + 2;
            ins.Cell(r, 1).Value = col.Header;
            ins.Cell(r, 2).Value = col.Required ? "Yes" : "No";
            ins.Cell(r, 3).Value = KindName(col);
            ins.Cell(r, 4).Value = col.Hint ?? string.Empty;
        }

        ins.Column(1).Width = 30;
        ins.Column(2).Width = 12;
        ins.Column(3).Width = 16;
        ins.Column(4).Width = 60;

        using var ms = new MemoryStream();
        wb.SaveAs(ms);
        return ms.ToArray();
    }

    /// <summary>
    /// Returns a preview rather than throwing when the file is wrong. An unreadable file or an
    /// empty header row ends the method early with a column error. Missing or extra columns are
    /// recorded, but every row is still validated. The returned object is what StartImport later
    /// receives, so row errors set here decide which rows the import skips.
    /// </summary>
    public async Task<ImportPreviewDto> ReadAndPreviewAsync(string tableKey, Stream stream, string fileName,
        long branchId, long companyId)
    {
        MasterTableDefinition def = MasterImportRegistry.Find(tableKey)
                                    ?? throw new InvalidOperationException("Unknown master table.");
        var preview = new ImportPreviewDto { TableKey = tableKey, TableName = def.DisplayName, FileName = fileName };

        (List<string> fileHeaders, var rows) = ReadSheet(stream);
        preview.Headers = fileHeaders;
        // A null row list is ReadSheet's signal that ClosedXML could not open the stream. This is
        // different from an empty list, which means the sheet has headers but no data rows.
        if (rows == null)
        {
            preview.ColumnErrors.Add(
                "Unable to read the Excel file. Make sure it is a valid .xlsx file and the headers are in the first row.");
            return preview;
        }

        if (fileHeaders.Count == 0)
        {
            preview.ColumnErrors.Add("The file has no header row. Download the template and use its header row.");
            return preview;
        }

        // Header matching ignores case. TryAdd keeps the first position when a header appears
        // twice, so a second copy of a header is never read.
        var fileIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < fileHeaders.Count; i++)
            fileIndex.TryAdd(fileHeaders[i], i);

        // A template column that is missing only adds a message here. Each row is still validated,
        // and a missing Required column then fails every row as "is required".
        foreach (ImportColumn c in def.Columns.Where(c => !fileIndex.ContainsKey(c.Header)))
            preview.ColumnErrors.Add($"Column '{c.Header}' is missing in the file.");
        // Blank headers are not reported, so empty header cells between columns create no message.
        // Extra columns stay in each row's Values but never reach Fields.
        foreach (string h in fileHeaders.Where(h =>
                     !string.IsNullOrWhiteSpace(h) && !def.Columns.Any(c => c.Header.Equals(h, StringComparison.OrdinalIgnoreCase))))
            preview.ColumnErrors.Add($"Column '{h}' is not part of the template and will be ignored.");

        preview.ColumnInfo = def.Columns.Select(c => new ImportColumnInfoDto
        {
            Header = c.Header, Required = c.Required, DataType = KindName(c), HelpText = c.Hint
        }).ToList();

        using var scope = CreateTenantScope(_tenantContext.Tenant);
        var db = scope.ServiceProvider.GetRequiredService<ErpDbContext>();

        Dictionary<string, Dictionary<string, long>> lookups = await BuildLookupMapsAsync(db, def, branchId, companyId);
        // The code column is the one bound to the definition's CodeProperty. When that column has
        // a LookupNameProperty, duplicates are checked against the existing values of that name
        // property instead of the code property.
        ImportColumn? codeCol = def.Columns.FirstOrDefault(c => c.Property == def.CodeProperty);
        HashSet<string> existingCodes = !string.IsNullOrWhiteSpace(codeCol?.LookupNameProperty)
            ? await LoadNamesByPropertyAsync(db, def, branchId, codeCol.LookupNameProperty!)
            : await LoadExistingCodesAsync(db, def, branchId);
        // Holds the values of rows accepted earlier in this file. With it, two new rows that share
        // a code are caught even though neither exists in the database yet.
        var seenCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach ((int rowNumber, var cells) in rows)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only template columns whose header is present in the file are placed in Fields. A
            // row shorter than the header list simply leaves that field out, and ValidateRow
            // treats it as empty.
            foreach (ImportColumn c in def.Columns)
                if (fileIndex.TryGetValue(c.Header, out int idx) && idx < cells.Count)
                    fields[c.Header] = cells[idx]?.Trim() ?? string.Empty;

            List<string> errors = ValidateRow(def, fields, lookups, existingCodes, seenCodes, branchId, companyId);
            var item = new ImportPreviewRowDto { RowNumber = rowNumber, Values = cells, Fields = fields };
            if (errors.Count > 0)
            {
                item.Error = string.Join(" | ", errors);
                // ValidateRow adds the duplicate message after all column checks, so it comes
                // first only when it is the only error. For example, a row with a repeated code
                // and a bad number is marked "Error", not "Duplicate".
                item.Status = errors[0].StartsWith("Duplicate", StringComparison.OrdinalIgnoreCase) ? "Duplicate" : "Error";
            }
            else
            {
                item.Status = "Valid";
                // The same key the import adds: the code column's value, so a repeat later in the
                // file is marked Duplicate.
                if (codeCol != null && fields.TryGetValue(codeCol.Header, out string? code) && !string.IsNullOrWhiteSpace(code))
                    seenCodes.Add(code.Trim());
            }

            preview.Rows.Add(item);
        }

        // Every row ReadSheet returned is counted. Each row has exactly one of the three statuses,
        // so valid, error and duplicate add up to the total.
        preview.TotalRecords = preview.Rows.Count;
        preview.ValidRecords = preview.Rows.Count(x => x.Status == "Valid");
        preview.ErrorRecords = preview.Rows.Count(x => x.Status == "Error");
        preview.DuplicateRecords = preview.Rows.Count(x => x.Status == "Duplicate");
        return preview;
    }

    /// <summary>
    /// Returns at once with the run id. The import itself runs on a thread-pool task that is not
    /// awaited, so callers follow it through the progress store under the tenant code and this id.
    /// </summary>
    public long StartImport(ImportPreviewDto preview, long branchId, long companyId, string userName)
    {
        long runId = Interlocked.Increment(ref _lastRunId);
        // The tenant is read here, on the calling thread, and passed in as a value, so the
        // background run uses the tenant that was current when the import started.
        ResolvedTenant tenant = _tenantContext.Tenant;
        _ = Task.Run(() => RunImportAsync(runId, preview, branchId, companyId, userName, tenant));
        return runId;
    }

    /// <summary>
    /// Returns at most the 200 most recent log rows for the branch, newest first by StartedOn. A
    /// null UserCreated is shown as an empty string.
    /// </summary>
    public async Task<List<ImportLogDto>> GetImportLogAsync(long branchId)
    {
        using var scope = CreateTenantScope(_tenantContext.Tenant);
        var db = scope.ServiceProvider.GetRequiredService<ErpDbContext>();
        return await db.ImportLogs.AsNoTracking()
            .Where(x => x.BranchId == branchId)
            .OrderByDescending(x => x.StartedOn)
            .Take(200)
            .Select(x => new ImportLogDto
            {
                ImportLogId = x.ImportLogId, TableName = x.TableName, FileName = x.FileName,
                TotalRecords = x.TotalRecords,
                ImportedRecords = x.ImportedRecords, SkippedRecords = x.SkippedRecords, ErrorRecords = x.ErrorRecords,
                Status = x.Status, StartedOn = x.StartedOn, CompletedOn = x.CompletedOn,
                UserCreated = x.UserCreated ?? string.Empty
            })
            .ToListAsync();
    }

    /// <summary>
    /// Runs in the background, so nothing awaits it; every failure has to be reported through the
    /// progress store and the log row. Rows that already carry an error from the preview are
    /// counted as skipped. The other rows are checked again against fresh lookups and existing
    /// codes before they are saved.
    /// </summary>
    private async Task RunImportAsync(long runId, ImportPreviewDto preview, long branchId, long companyId,
        string userName, ResolvedTenant tenant)
    {
        MasterTableDefinition? definition = MasterImportRegistry.Find(preview.TableKey);
        if (definition == null)
        {
            // An unknown table key ends the run before Start is called, so only Update is made for
            // this run id.
            _progressStore.Update(tenant.TenantCode, runId, p =>
            {
                p.Status = "Failed";
                p.ErrorMessage = "Unknown master table.";
            });
            return;
        }

        _progressStore.Start(tenant.TenantCode, runId, definition.TableKey, preview.Rows.Count);
        Core.Entities.HouseKeeping.ImportLog? log = null;
        try
        {
            using IServiceScope scope = CreateTenantScope(tenant);
            var db = scope.ServiceProvider.GetRequiredService<ErpDbContext>();

            log = new Core.Entities.HouseKeeping.ImportLog
            {
                BranchId = branchId, TableKey = definition.TableKey, TableName = definition.DisplayName,
                FileName = preview.FileName,
                TotalRecords = preview.Rows.Count, Status = "Running", StartedOn = DateTime.UtcNow,
                UserCreated = userName
            };
            db.ImportLogs.Add(log);
            // The log row is saved before any entity so that it shows "Running" during the import.
            // After this save it has the ImportLogId that the catch block uses to find it again.
            await db.SaveChangesAsync();

            Dictionary<string, Dictionary<string, long>> lookups =
                await BuildLookupMapsAsync(db, definition, branchId, companyId);

            ImportColumn? codeCol = definition.Columns.FirstOrDefault(c => c.Property == definition.CodeProperty);
            HashSet<string> existingCodes = !string.IsNullOrWhiteSpace(codeCol?.LookupNameProperty)
                ? await LoadNamesByPropertyAsync(db, definition, branchId, codeCol.LookupNameProperty!)
                : await LoadExistingCodesAsync(db, definition, branchId);
            // This set starts empty for the run; codes recorded during the preview are not carried
            // over. Rows are marked in it only as they are accepted here.
            var seenCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            int imported = 0, skipped = 0, failed = 0, processed = 0;
            var batch = new List<object>();
            string? codeHeader = definition.Columns.FirstOrDefault(c => c.Property == definition.CodeProperty)?.Header;

            foreach (ImportPreviewRowDto row in preview.Rows)
            {
                processed++;
                // Rows marked during the preview are not checked again. This includes "Duplicate"
                // rows, since their Error text is set as well.
                if (!string.IsNullOrWhiteSpace(row.Error))
                {
                    skipped++;
                    continue;
                }

                (object? entity, string? error) =
                    await BuildEntityAsync(db, definition, row, lookups, branchId, companyId, existingCodes, seenCodes);
                if (error != null || entity == null)
                {
                    failed++;
                    // The new error is written onto the preview row object. It is not saved
                    // anywhere except through the counts.
                    row.Error = error;
                }
                else
                {
                    SetProperty(entity, nameof(Core.Entities.Common.BaseEntity.UserCreated), userName);
                    batch.Add(entity);
                    imported++;
                    ImportColumn? nameCol = definition.Columns.FirstOrDefault(c =>
                        c.Property == definition.CodeProperty && !string.IsNullOrWhiteSpace(c.LookupNameProperty));
                    // Records the accepted row's code-column value so that a later row in the file
                    // repeating it fails ValidateRow's duplicate check. Each path adds the value
                    // of a column bound to CodeProperty.
                    if (nameCol != null && row.Fields.TryGetValue(nameCol.Header, out string? nameVal) &&
                        !string.IsNullOrWhiteSpace(nameVal))
                        seenCodes.Add(nameVal.Trim());
                    else if (codeHeader != null && row.Fields.TryGetValue(codeHeader, out string? codeVal) &&
                             !string.IsNullOrWhiteSpace(codeVal))
                        seenCodes.Add(codeVal.Trim());
                }

                // Entities are added and saved 100 at a time. For example, 250 valid rows are
                // saved after the 100th and the 200th, and the last 50 are saved after the loop.
                // Each batch that has been saved stays in the database even if a later batch
                // fails.
                if (batch.Count >= 100)
                {
                    db.AddRange(batch);
                    await db.SaveChangesAsync();
                    batch.Clear();
                }

                // Progress is published every fifth processed row and on the last row. For 12
                // rows, updates go out after rows 5, 10 and 12.
                if (processed % 5 == 0 || processed == preview.Rows.Count)
                    _progressStore.Update(tenant.TenantCode, runId, p =>
                    {
                        p.Current = processed;
                        p.Imported = imported;
                        p.Skipped = skipped;
                        p.Failed = failed;
                    });
            }

            if (batch.Count > 0)
            {
                db.AddRange(batch);
                await db.SaveChangesAsync();
            }

            _progressStore.Update(tenant.TenantCode, runId, p =>
            {
                p.Current = preview.Rows.Count;
                p.Imported = imported;
                p.Skipped = skipped;
                p.Failed = failed;
            });

            log.ImportedRecords = imported;
            log.SkippedRecords = skipped;
            log.ErrorRecords = failed;
            // Skipped rows do not count as errors for the status. Only rows that failed
            // BuildEntityAsync during this run turn it into "CompletedWithErrors".
            log.Status = failed > 0 ? "CompletedWithErrors" : "Success";
            log.CompletedOn = DateTime.UtcNow;
            await db.SaveChangesAsync();
            _progressStore.Complete(tenant.TenantCode, runId);
        }
        catch (Exception ex)
        {
            // The run is marked failed with the exception message, but batches saved before the
            // exception are not undone.
            _progressStore.Update(tenant.TenantCode, runId, p =>
            {
                p.Status = "Failed";
                p.ErrorMessage = ex.Message;
            });
            if (log != null)
            {
                using IServiceScope failScope = CreateTenantScope(tenant);
                var failDb = failScope.ServiceProvider.GetRequiredService<ErpDbContext>();
                Core.Entities.HouseKeeping.ImportLog? failedLog =
                    await failDb.ImportLogs.FirstOrDefaultAsync(x => x.ImportLogId == log.ImportLogId);
                if (failedLog != null)
                {
                    failedLog.Status = "Failed";
                    failedLog.CompletedOn = DateTime.UtcNow;
                    await failDb.SaveChangesAsync();
                }
            }
        }
    }

    /// <summary>
    /// Creates a new DI scope and sets the given tenant on that scope's TenantContext. Callers
    /// resolve ErpDbContext only after this returns, so the tenant is already set when the context
    /// is requested. The caller owns the scope and disposes it.
    /// </summary>
    private IServiceScope CreateTenantScope(ResolvedTenant tenant)
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        scope.ServiceProvider.GetRequiredService<TenantContext>().Set(tenant);
        return scope;
    }

    /// <summary>
    /// Returns either a new entity or an error message, never both. It runs ValidateRow again first
    /// and then parses each column into the entity's property. Parsing and lookup failures become a
    /// single error for the row, and the first failing column stops the build.
    /// </summary>
    private async Task<(object? entity, string? error)> BuildEntityAsync(ErpDbContext db, MasterTableDefinition d,
        ImportPreviewRowDto row,
        IReadOnlyDictionary<string, Dictionary<string, long>> lookups, long branchId, long companyId,
        HashSet<string> existingCodes, HashSet<string> seenCodes)
    {
        List<string> errors = ValidateRow(d, row.Fields, lookups, existingCodes, seenCodes, branchId, companyId);
        if (errors.Count > 0)
            return (null, string.Join(" | ", errors));

        object entity = d.Factory();
        // For branch-scoped tables, the branch id goes into the property the definition names,
        // whatever the file contains.
        if (d.BranchScoped)
            SetProperty(entity, d.BranchIdProperty, branchId);

        foreach (ImportColumn col in d.Columns)
        {
            string raw = row.Fields.TryGetValue(col.Header, out string? v) ? v?.Trim() ?? string.Empty : string.Empty;
            try
            {
                switch (col.Kind)
                {
                    case ImportValueKind.String:
                        // An empty cell leaves the property at whatever value the Factory gave it,
                        // rather than writing null or zero. The other kinds below follow the same
                        // rule.
                        if (!string.IsNullOrEmpty(raw))
                            SetProperty(entity, col.Property, raw);
                        break;
                    case ImportValueKind.Bool:
                        if (!string.IsNullOrEmpty(raw))
                            SetProperty(entity, col.Property, ParseBool(raw));
                        break;
                    case ImportValueKind.Decimal:
                        if (!string.IsNullOrEmpty(raw))
                            SetProperty(entity, col.Property,
                                decimal.Parse(raw, NumberStyles.Number, CultureInfo.InvariantCulture));
                        break;
                    case ImportValueKind.Int:
                        if (!string.IsNullOrEmpty(raw))
                            SetProperty(entity, col.Property,
                                int.Parse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture));
                        break;
                    case ImportValueKind.Enum:
                        if (!string.IsNullOrEmpty(raw))
                            SetProperty(entity, col.Property, ParseEnum(entity, col.Property, raw));
                        break;
                    case ImportValueKind.Lookup:
                        if (string.IsNullOrEmpty(raw))
                        {
                            // A blank financial-year cell can fall back to the value
                            // FinancialYearLookup returns for a null name. If that value is null,
                            // the property is left unset and no error is raised.
                            if (col.FallbackToCurrentFinancialYear)
                            {
                                long? fyId =
                                    await FinancialYearLookup.ResolveAsync(db, companyId, null);
                                if (fyId.HasValue)
                                    SetProperty(entity, col.Property, fyId.Value);
                            }
                        }
                        else if (col.LookupTableKey == "FINANCIAL_YEARS")
                        {
                            long? fyId = await FinancialYearLookup.ResolveAsync(db, companyId, raw);
                            if (!fyId.HasValue)
                                return (null, (col.Header + " '" + raw + "' not found in Financial Year."));
                            SetProperty(entity, col.Property, fyId.Value);
                        }
                        else
                        {
                            // Uses the same lookup maps that ValidateRow checked, so a value that
                            // passed the check normally resolves here to the matching id.
                            Dictionary<string, long>? map =
                                lookups.TryGetValue(col.LookupTableKey!, out var m) ? m : null;
                            if (map == null || !map.TryGetValue(raw, out long id))
                                return (null, col.Header + " '" + raw + "' not found.");
                            SetProperty(entity, col.Property, id);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing, reflection or lookups are reported with the column
                // header, for example "Price: <message>".
                return (null, $"{col.Header}: {ex.Message}");
            }
        }

        // Item groups store their full path. For example, a parent whose path is "Raw" and a row
        // named "Steel" give "Raw / Steel". A group with no parent gets just its own name.
        if (entity is InvItemGroup group)
        {
            group.FullPath = group.ParentGroupId.HasValue
                ? await ResolveGroupFullPathAsync(db, group.ParentGroupId.Value) + " / " + group.GroupName
                : group.GroupName;
        }

        return (entity, null);
    }

    /// <summary>
    /// Reads the parent group from the database without tracking. It uses the parent's FullPath
    /// when that is filled in, otherwise the parent's GroupName, and an empty string when the
    /// parent is not found, which gives a path like " / Steel".
    /// </summary>
    private static async Task<string> ResolveGroupFullPathAsync(ErpDbContext db, long parentGroupId)
    {
        InvItemGroup? parent = await db.InvItemGroups.AsNoTracking()
            .FirstOrDefaultAsync(x => x.InvItemGroupId == parentGroupId);
        return !string.IsNullOrWhiteSpace(parent?.FullPath) ? parent.FullPath : (parent?.GroupName ?? string.Empty);
    }

    /// <summary>
    /// Returns every problem found in the row rather than stopping at the first one. An empty cell
    /// is an error only for Required columns. A non-empty cell must parse, fit MaxLength or resolve
    /// through the lookup maps. The duplicate check on the code column is added last.
    /// </summary>
    private static List<string> ValidateRow(MasterTableDefinition d, IReadOnlyDictionary<string, string> fields,
        IReadOnlyDictionary<string, Dictionary<string, long>> lookups, HashSet<string> existingCodes,
        HashSet<string> seenCodes, long branchId, long companyId)
    {
        var errors = new List<string>();
        foreach (ImportColumn col in d.Columns)
        {
            string raw = fields.TryGetValue(col.Header, out string? v) ? v?.Trim() ?? string.Empty : string.Empty;
            switch (col.Kind)
            {
                case ImportValueKind.String:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (col.MaxLength.HasValue && raw.Length > col.MaxLength.Value)
                        errors.Add($"{col.Header} exceeds {col.MaxLength} characters.");

                    break;
                case ImportValueKind.Bool:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (!TryParseBool(raw, out _))
                        errors.Add(col.Header + " must be Yes/No or True/False.");

                    break;
                case ImportValueKind.Decimal:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (!decimal.TryParse(raw, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                        errors.Add(col.Header + " must be a number.");

                    break;
                case ImportValueKind.Int:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (!int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                        errors.Add(col.Header + " must be a whole number.");

                    break;
                case ImportValueKind.Enum:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (!TryParseEnum(raw, col.AllowedValues))
                        errors.Add(col.Header + " must be one of: " + col.AllowedValues + ".");

                    break;
                case ImportValueKind.Lookup:
                    if (string.IsNullOrEmpty(raw))
                    {
                        if (col.Required) errors.Add(col.Header + " is required.");
                    }
                    else if (col.LookupTableKey == "FINANCIAL_YEARS")
                    {
                        // Financial years are checked against the company's year names from
                        // BuildLookupMapsAsync, not against a registry table.
                        Dictionary<string, long>? fyMap = lookups.TryGetValue("FINANCIAL_YEARS", out var m) ? m : null;
                        // A missing map means BuildLookupMapsAsync did not load financial years.
                        // It loads them for every FINANCIAL_YEARS column, so this only happens if
                        // lookups came from elsewhere.
                        if (fyMap == null)
                            errors.Add(col.Header + " cannot be validated.");
                        else if (!fyMap.ContainsKey(raw))
                            errors.Add(col.Header + " '" + raw + "' not found in Financial Year.");
                    }
                    else
                    {
                        Dictionary<string, long>? map =
                            lookups.TryGetValue(col.LookupTableKey!, out var m) ? m : null;
                        MasterTableDefinition? target = MasterImportRegistry.Find(col.LookupTableKey!);
                        // A lookup table that is not registered, or whose code or id property
                        // could not be found, leaves no map. Every non-empty value in that column
                        // then fails with "cannot be validated".
                        if (map == null || target == null)
                            errors.Add(col.Header + " cannot be validated.");
                        else if (!map.ContainsKey(raw))
                            errors.Add($"{col.Header} '{raw}' not found in {target.DisplayName}.");
                    }

                    break;
            }
        }

        ImportColumn? codeCol = d.Columns.FirstOrDefault(c => c.Property == d.CodeProperty);
        if (codeCol != null)
        {
            string value = fields.TryGetValue(codeCol.Header, out string? v) ? v?.Trim() ?? string.Empty : string.Empty;
            // Both sets ignore case, so "abc" matches a stored "ABC". Empty codes are never
            // reported as duplicates.
            if (!string.IsNullOrEmpty(value) && (existingCodes.Contains(value) || seenCodes.Contains(value)))
                errors.Add("Duplicate: '" + value + "' already exists.");
        }

        return errors;
    }

    /// <summary>
    /// Accepts true, yes, 1 and y, and false, no, 0 and n, in any letter case and with surrounding
    /// spaces. Any other text returns false and sets value to false.
    /// </summary>
    private static bool TryParseBool(string raw, out bool value)
    {
        switch (raw.Trim().ToLowerInvariant())
        {
            case "true" or "yes" or "1" or "y":
                value = true;
                return true;
            case "false" or "no" or "0" or "n":
                value = false;
                return true;
            default:
                value = false;
                return false;
        }
    }

    /// <summary>
    /// Returns false for text TryParseBool does not recognise, so it must only be given values that
    /// already passed validation.
    /// </summary>
    private static bool ParseBool(string raw)
    {
        bool value;
        return TryParseBool(raw, out value) && value;
    }

    /// <summary>
    /// Any whole number passes, whether or not it appears in AllowedValues. For example, with
    /// "Active, Inactive", both "inactive" and "7" are accepted, but "Closed" is not.
    /// </summary>
    private static bool TryParseEnum(string raw, string? allowedValues)
    {
        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)) return true;
        if (string.IsNullOrWhiteSpace(allowedValues)) return false;
        return allowedValues.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Any(v => v.Equals(raw, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Finds the enum type of the named property, unwrapping Nullable. A number is converted with
    /// Enum.ToObject, which does not check that the number is defined. A name is parsed ignoring
    /// case, and an unknown name throws.
    /// </summary>
    private static object ParseEnum(object entity, string propertyName, string raw)
    {
        PropertyInfo prop = entity.GetType()
                                .GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance)
                            ?? throw new InvalidOperationException("Property '" + propertyName + "' not found.");
        Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int numeric))
            return Enum.ToObject(type, numeric);
        return Enum.Parse(type, raw, true);
    }

    /// <summary>
    /// Property names are matched through reflection, and a property that is missing or read-only
    /// is silently ignored. Other values are converted with Convert.ChangeType to the property's
    /// underlying type, so a long id fits a long? property and an int can fill a decimal property.
    /// Enum values are assigned without conversion because ParseEnum already built them.
    /// </summary>
    private static void SetProperty(object entity, string? propertyName, object? value)
    {
        PropertyInfo? prop = entity.GetType().GetProperty(propertyName!, BindingFlags.Public | BindingFlags.Instance);
        if (prop == null || !prop.CanWrite) return;
        Type target = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
        if (target.IsEnum)
        {
            prop.SetValue(entity, value);
            return;
        }

        if (value == null)
        {
            prop.SetValue(entity, null);
            return;
        }

        prop.SetValue(entity, Convert.ChangeType(value, target, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Builds one name-to-id map per lookup table used by the definition, keyed by LookupTableKey,
    /// ignoring case. Each key is loaded once, and a later column that uses the same key reuses the
    /// first map. Financial years come from the company's non-deleted years; other keys load the
    /// target table's rows for the branch, or all rows if the table is not branch-scoped.
    /// </summary>
    private async Task<Dictionary<string, Dictionary<string, long>>> BuildLookupMapsAsync(ErpDbContext db,
        MasterTableDefinition d, long branchId, long companyId)
    {
        var maps = new Dictionary<string, Dictionary<string, long>>(StringComparer.OrdinalIgnoreCase);
        foreach (ImportColumn col in d.Columns)
        {
            if (col.Kind != ImportValueKind.Lookup || string.IsNullOrWhiteSpace(col.LookupTableKey)) continue;
            if (col.LookupTableKey == "FINANCIAL_YEARS")
            {
                if (maps.ContainsKey("FINANCIAL_YEARS")) continue;
                List<Core.Entities.Administration.AdmFinancialYear> fyList = await db.AdmFinancialYears.AsNoTracking()
                    .Where(x => x.CompanyId == companyId && !x.IsDeleted)
                    .ToListAsync();
                // Years with a blank name are left out. ToDictionary throws if two names differ
                // only by case or surrounding spaces, because the keys are trimmed and compared
                // ignoring case.
                var fyDict = fyList
                    .Where(x => !string.IsNullOrWhiteSpace(x.FinancialYearName))
                    .ToDictionary(x => x.FinancialYearName!.Trim(), x => x.FinancialYearId,
                        StringComparer.OrdinalIgnoreCase);
                maps["FINANCIAL_YEARS"] = fyDict;
                continue;
            }

            if (maps.ContainsKey(col.LookupTableKey!)) continue;
            MasterTableDefinition? target = MasterImportRegistry.Find(col.LookupTableKey!);
            if (target == null) continue;

            List<object> rows = await LoadEntitiesAsync(db, target, branchId);
            PropertyInfo? codeProp = target.EntityType.GetProperty(target.CodeProperty!);
            PropertyInfo? idProp = target.EntityType.GetProperty(target.IdProperty);
            if (codeProp == null || idProp == null) continue;

            var dict = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            // A map is keyed by the column's LookupNameProperty when it has one, otherwise by the
            // target table's code. A column declared that way accepts names instead of codes.
            PropertyInfo? displayProp = !string.IsNullOrWhiteSpace(col.LookupNameProperty)
                ? target.EntityType.GetProperty(col.LookupNameProperty!)
                : codeProp;
            foreach (object row in rows)
            {
                string? key = displayProp?.GetValue(row) as string;
                if (string.IsNullOrWhiteSpace(key)) continue;
                object? idValue = idProp.GetValue(row);
                if (idValue != null)
                    dict.TryAdd(key.Trim(), (long)idValue);
            }

            maps[col.LookupTableKey!] = dict;
        }

        return maps;
    }

    /// <summary>
    /// Returns the existing codes that new rows must not repeat. The set ignores case, so storing
    /// codes in upper case does not change how they are compared. A table that is not branch-scoped
    /// and not listed below returns an empty set, so only repeats inside the file are caught.
    /// </summary>
    private async Task<HashSet<string>> LoadExistingCodesAsync(ErpDbContext db, MasterTableDefinition d, long branchId)
    {
        // The generic query is built by reflection because the entity type is known only at
        // runtime. A table with no code column (rates, rentals) has no codes to load.
        if (d.BranchScoped && !string.IsNullOrEmpty(d.CodeProperty))
        {
            MethodInfo method =
                GetType().GetMethod(nameof(LoadCodesByBranchAsync), BindingFlags.Instance | BindingFlags.NonPublic)!
                    .MakeGenericMethod(d.EntityType);
            return await ((Task<HashSet<string>>)method.Invoke(this, [db, branchId, d.CodeProperty])!);
        }

        switch (d.TableKey)
        {
            case "LOCATIONS":
                // Locations have no branch id of their own and are limited to the branch through
                // their godown. Racks below go through their location's godown in the same way.
                return await db.InvLocations.AsNoTracking().Include(x => x.Godown).Where(x => x.Godown.BranchId == branchId)
                    .Select(x => x.LocationCode!.ToUpper()).ToListAsync()
                    .ContinueWith(x => x.Result.ToHashSet(StringComparer.OrdinalIgnoreCase));
            case "RACKS":
                return await db.InvRacks.AsNoTracking().Include(x => x.Location).ThenInclude(x => x.Godown)
                    .Where(x => x.Location.Godown.BranchId == branchId).Select(x => x.RackCode!.ToUpper())
                    .ToListAsync().ContinueWith(x => x.Result.ToHashSet(StringComparer.OrdinalIgnoreCase));
            default:
                return new HashSet<string>();
        }
    }

    /// <summary>
    /// EF.Property lets the query name the column as a string, so one generic method serves any
    /// entity. Null values become empty strings in the set, and ValidateRow never compares empty
    /// values.
    /// </summary>
    private async Task<HashSet<string>> LoadCodesByBranchAsync<TEntity>(ErpDbContext db, long branchId,
        string codeProperty) where TEntity : Core.Entities.Common.BaseEntity
    {
        List<string?> codes = await db.Set<TEntity>().AsNoTracking().Where(e => e.BranchId == branchId)
            .Select(e => (EF.Property<string?>(e, codeProperty) ?? string.Empty).ToUpper()).ToListAsync();
        return codes.ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Works like LoadExistingCodesAsync but reads the given name property. Branch-scoped tables
    /// reuse LoadCodesByBranchAsync with the name in place of the code.
    /// </summary>
    private async Task<HashSet<string>> LoadNamesByPropertyAsync(ErpDbContext db, MasterTableDefinition d,
        long branchId, string nameProperty)
    {
        if (d.BranchScoped)
        {
            MethodInfo method =
                GetType().GetMethod(nameof(LoadCodesByBranchAsync), BindingFlags.Instance | BindingFlags.NonPublic)!
                    .MakeGenericMethod(d.EntityType);
            return await ((Task<HashSet<string>>)method.Invoke(this, [db, branchId, nameProperty])!);
        }

        switch (d.TableKey)
        {
            case "LOCATIONS":
                return await db.InvLocations.AsNoTracking().Include(x => x.Godown).Where(x => x.Godown.BranchId == branchId)
                    .Select(x => x.LocationName!.ToUpper()).ToListAsync()
                    .ContinueWith(x => x.Result.ToHashSet(StringComparer.OrdinalIgnoreCase));
            case "RACKS":
                return await db.InvRacks.AsNoTracking().Include(x => x.Location).ThenInclude(x => x.Godown)
                    .Where(x => x.Location.Godown.BranchId == branchId).Select(x => x.RackName!.ToUpper())
                    .ToListAsync().ContinueWith(x => x.Result.ToHashSet(StringComparer.OrdinalIgnoreCase));
            default:
                return new HashSet<string>();
        }
    }

    /// <summary>
    /// Chooses between the branch-filtered and the unfiltered generic loader through reflection. In
    /// both cases, the whole table is loaded into memory as untyped objects.
    /// </summary>
    private async Task<List<object>> LoadEntitiesAsync(ErpDbContext db, MasterTableDefinition d, long branchId)
    {
        if (d.BranchScoped)
        {
            MethodInfo method = GetType()
                .GetMethod(nameof(LoadBranchScopedEntities), BindingFlags.Instance | BindingFlags.NonPublic)!
                .MakeGenericMethod(d.EntityType);
            var task = (Task<List<object>>)method.Invoke(this, [db, branchId])!;
            return await task;
        }
        else
        {
            MethodInfo method =
                GetType().GetMethod(nameof(LoadAllEntities), BindingFlags.Instance | BindingFlags.NonPublic)!
                    .MakeGenericMethod(d.EntityType);
            var task = (Task<List<object>>)method.Invoke(this, [db])!;
            return await task;
        }
    }

    private async Task<List<object>> LoadBranchScopedEntities<TEntity>(ErpDbContext db, long branchId)
        where TEntity : Core.Entities.Common.BaseEntity
    {
        List<TEntity> list = await db.Set<TEntity>().AsNoTracking().Where(e => e.BranchId == branchId).ToListAsync();
        return list.Cast<object>().ToList();
    }

    private async Task<List<object>> LoadAllEntities<TEntity>(ErpDbContext db) where TEntity : Core.Entities.Common.BaseEntity
    {
        List<TEntity> list = await db.Set<TEntity>().AsNoTracking().ToListAsync();
        return list.Cast<object>().ToList();
    }

    /// <summary>
    /// Locations and racks are counted in the database through their godown's branch. Every other
    /// table is loaded in full by LoadEntitiesAsync and counted in memory.
    /// </summary>
    private async Task<long> CountAsync(ErpDbContext db, MasterTableDefinition d, long branchId)
    {
        switch (d.TableKey)
        {
            case "LOCATIONS":
                return await db.InvLocations.CountAsync(x => x.Godown.BranchId == branchId);
            case "RACKS":
                return await db.InvRacks.CountAsync(x => x.Location.Godown.BranchId == branchId);
            default:
                return (await LoadEntitiesAsync(db, d, branchId)).Count;
        }
    }

    /// <summary>
    /// Opens the first worksheet. Row 1 gives the headers, up to the last column that has any
    /// content. Each later row with at least one non-blank cell is returned with its spreadsheet
    /// row number. For example, data in rows 2 and 4 with row 3 empty gives rows numbered 2 and 4.
    /// Any exception returns a null row list.
    /// </summary>
    private static (List<string> headers, List<(int RowNumber, List<string> Cells)>? rows) ReadSheet(Stream stream)
    {
        try
        {
            using var wb = new XLWorkbook(stream);
            IXLWorksheet ws = wb.Worksheet(1);
            int lastCol = ws.LastColumnUsed()?.ColumnNumber() ?? 0;
            var headers = new List<string>();
            for (int c = 1; c <= lastCol; c++)
            {
                IXLCell cell = ws.Cell(1, c);
                headers.Add(cell.IsEmpty() ? string.Empty : cell.GetString().Trim());
            }

            // With no used rows the default is 1, so the data loop does not run and the list stays
            // empty.
            int lastRow = ws.LastRowUsed()?.RowNumber() ?? 1;
            var rows = new List<(int RowNumber, List<string> Cells)>();
            for (int r = 2; r <= lastRow; r++)
            {
                var cells = new List<string>();
                bool any = false;
                for (int c = 1; c <= lastCol; c++)
                {
                    string text = CellString(ws.Cell(r, c));
                    if (!string.IsNullOrWhiteSpace(text)) any = true;
                    cells.Add(text);
                }

                if (any) rows.Add((r, cells));
            }

            return (headers, rows);
        }
        catch
        {
            return (new List<string>(), null);
        }
    }

    /// <summary>
    /// Turns a cell into the text ValidateRow parses. Booleans become "true" or "false", which
    /// TryParseBool accepts. Dates become yyyy-MM-dd. Any other kind of value uses Excel's
    /// formatted text.
    /// </summary>
    private static string CellString(IXLCell cell)
    {
        if (cell.IsEmpty()) return string.Empty;
        XLCellValue cv = cell.Value;
        if (cv.IsBlank) return string.Empty;
        if (cv.IsText) return cv.GetText().Trim();
        // The shortest round-trip form is used, so 12 becomes "12" and 0.1 becomes "0.1".
        if (cv.IsNumber) return cv.GetNumber().ToString(CultureInfo.InvariantCulture);
        if (cv.IsBoolean) return cv.GetBoolean() ? "true" : "false";
        if (cv.IsDateTime) return cv.GetDateTime().ToString("yyyy-MM-dd");
        return cell.GetFormattedString().Trim();
    }

    /// <summary>
    /// Gives the data-type label shown on the template's Instructions sheet and in the preview's
    /// column info. Lookup columns are labelled as name or code references, depending on
    /// LookupNameProperty.
    /// </summary>
    private static string KindName(ImportColumn col)
    {
        return col.Kind switch
        {
            ImportValueKind.String => "Text",
            ImportValueKind.Bool => "Yes / No",
            ImportValueKind.Decimal => "Number",
            ImportValueKind.Int => "Whole number",
            ImportValueKind.Enum => "Choice (" + col.AllowedValues + ")",
            ImportValueKind.Lookup => !string.IsNullOrWhiteSpace(col.LookupNameProperty)
                ? "Name reference (must match an existing name)"
                : "Code reference",
            _ => "Text"
        };
    }
}
