/*
 * Builds a single-sheet Excel workbook from HSN summary rows and returns it as bytes. Row 1 holds
 * a merged title and row 2 a merged branch-and-period line, and row 3 stays blank. Row 4 holds the
 * styled headers, and data starts at row 5. The length of Headers sets the merge width, the header
 * loop and the column-width loop. The data columns are written by fixed position, so the two must
 * stay in step.
 */
using ClosedXML.Excel;
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Infrastructure.Services.Sales;

public static class Gstr1HsnExcelExportService
{
    private static readonly string[] Headers =
    {
        "S.No", "HSN/SAC", "Description", "UQC", "Quantity",
        "GST Rate", "Taxable Value", "CGST", "SGST", "IGST", "Cess", "Total Tax"
    };

    public static byte[] ExportToExcel(
        List<Gstr1HsnRowDto> rows, string branchName,
        string periodFrom, string periodTo)
    {
        using var wb = new XLWorkbook();
        var ws = wb.AddWorksheet("HSN Summary");

        ws.Cell(1, 1).Value = "GST - HSN-wise Summary";
        ws.Range(1, 1, 1, Headers.Length).Merge();
        ws.Cell(1, 1).Style.Font.Bold = true;
        ws.Cell(1, 1).Style.Font.FontSize = 14;
        ws.Cell(1, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

        ws.Cell(2, 1).Value = $"Branch: {branchName}  |  Period: {periodFrom} to {periodTo}";
        ws.Range(2, 1, 2, Headers.Length).Merge();
        ws.Cell(2, 1).Style.Font.Italic = true;
        ws.Cell(2, 1).Style.Font.FontColor = XLColor.FromHtml("#555555");

        for (int c = 0; c < Headers.Length; c++)
        {
            var cell = ws.Cell(4, c + 1);
            cell.Value = Headers[c];
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#176d67");
            cell.Style.Font.FontColor = XLColor.White;
            cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
        }

        // Data row i goes to sheet row i + 5, directly under the header row.
        for (int i = 0; i < rows.Count; i++)
        {
            var row = rows[i];
            int r = i + 5;
            ws.Cell(r, 1).Value = row.SerialNo;
            ws.Cell(r, 2).Value = row.HsnSacCode;
            ws.Cell(r, 3).Value = row.Description;
            ws.Cell(r, 4).Value = row.Uqc;
            // Decimal values are cast to double because they are stored as numeric cells; very
            // long decimals may lose precision.
            ws.Cell(r, 5).Value = (double)row.Quantity;
            ws.Cell(r, 6).Value = (double)row.GstRate;
            ws.Cell(r, 7).Value = (double)row.TaxableValue;
            ws.Cell(r, 8).Value = (double)row.CgstAmount;
            ws.Cell(r, 9).Value = (double)row.SgstAmount;
            ws.Cell(r, 10).Value = (double)row.IgstAmount;
            ws.Cell(r, 11).Value = (double)row.CessAmount;
            ws.Cell(r, 12).Value = (double)row.TotalTax;
        }

        // With 3 rows the data fills rows 5 to 7, so lastRow is 7. With no rows lastRow is 4, and
        // the block below is skipped so no range is built above its own start.
        int lastRow = rows.Count > 0 ? rows.Count + 4 : 4;
        if (lastRow >= 5)
        {
            // Column 5 holds quantity and column 6 the GST rate, each with two decimals; columns 7
            // to 12 hold amounts with thousand separators.
            ws.Range(5, 5, lastRow, 5).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 6, lastRow, 6).Style.NumberFormat.Format = "0.00";
            ws.Range(5, 7, lastRow, 12).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 1, lastRow, Headers.Length).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            ws.Range(5, 1, lastRow, Headers.Length).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
        }

        // Minimum column widths to prevent squished columns
        for (int c = 1; c <= Headers.Length; c++)
        {
            // Widths are fitted to the content and then clamped to between 12 and 35, so very long
            // descriptions do not widen the sheet past that limit.
            ws.Column(c).AdjustToContents();
            if (ws.Column(c).Width < 12) ws.Column(c).Width = 12;
            if (ws.Column(c).Width > 35) ws.Column(c).Width = 35;
        }
        // Freezing four rows keeps the title, subtitle and header row in view while scrolling.
        ws.SheetView.FreezeRows(4);

        using var stream = new MemoryStream();
        wb.SaveAs(stream);
        // The workbook is written to memory, and the bytes are copied out before the stream and
        // workbook are disposed.
        return stream.ToArray();
    }
}
