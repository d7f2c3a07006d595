/*
 * Renders B2C sales rows into a single-sheet Excel workbook and returns the saved .xlsx bytes. Row
 * 1 holds a merged title, row 2 the branch and period, row 3 is blank, row 4 holds the headings,
 * and each DTO follows in list order from row 5. The Headers array sets both the heading text and
 * the width that the merges, borders and column sizing span. The top four rows are frozen.
 */
using ClosedXML.Excel;
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Infrastructure.Services.Sales;

public static class Gstr1B2cExcelExportService
{
    /// <summary>
    /// The order must match the column indexes written in the data loop, so adding or moving a
    /// heading means shifting those indexes and the number-format ranges.
    /// </summary>
    private static readonly string[] Headers =
    {
        "S.No", "Invoice Date", "Invoice No", "Customer Name",
        "GSTIN", "Place of Supply", "State Code",
        "Taxable Value", "GST Rate", "CGST", "SGST", "IGST", "Cess",
        "Invoice Total", "B2C Classification"
    };

    public static byte[] ExportToExcel(
        List<Gstr1B2cRowDto> rows, string branchName, string periodFrom, string periodTo)
    {
        using var wb = new XLWorkbook();
        var ws = wb.AddWorksheet("B2C Sales");

        // ── Title ──
        ws.Cell(1, 1).Value = "GST - B2C Sales Report";
        ws.Range(1, 1, 1, Headers.Length).Merge();
        ws.Cell(1, 1).Style.Font.Bold = true;
        ws.Cell(1, 1).Style.Font.FontSize = 14;
        ws.Cell(1, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

        // ── Branch / Period ──
        ws.Cell(2, 1).Value = $"Branch: {branchName}  |  Period: {periodFrom} to {periodTo}";
        ws.Range(2, 1, 2, Headers.Length).Merge();
        ws.Cell(2, 1).Style.Font.Italic = true;
        ws.Cell(2, 1).Style.Font.FontColor = XLColor.FromHtml("#555555");

        // ── Header Row ──
        for (int c = 0; c < Headers.Length; c++)
        {
            var cell = ws.Cell(4, c + 1);
            cell.Value = Headers[c];
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#176d67");
            cell.Style.Font.FontColor = XLColor.White;
            cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        }

        // ── Data Rows ──
        for (int r = 0; r < rows.Count; r++)
        {
            var row = rows[r];
            int excelRow = r + 5;

            ws.Cell(excelRow, 1).Value  = row.SerialNo;
            // The date is written as dd-MM-yyyy text, so Excel treats it as a string rather than a
            // date.
            ws.Cell(excelRow, 2).Value  = row.InvoiceDate.ToString("dd-MM-yyyy");
            ws.Cell(excelRow, 3).Value  = row.InvoiceNumber;
            ws.Cell(excelRow, 4).Value  = row.CustomerName;
            ws.Cell(excelRow, 5).Value  = row.CustomerGstin ?? string.Empty;
            ws.Cell(excelRow, 6).Value  = row.PlaceOfSupply;
            ws.Cell(excelRow, 7).Value  = row.StateCode;
            // Decimals are cast to double so the cells hold numbers that the formats below apply
            // to.
            ws.Cell(excelRow, 8).Value  = (double)row.TaxableValue;
            ws.Cell(excelRow, 9).Value  = (double)row.GstRate;
            ws.Cell(excelRow, 10).Value = (double)row.CgstAmount;
            ws.Cell(excelRow, 11).Value = (double)row.SgstAmount;
            ws.Cell(excelRow, 12).Value = (double)row.IgstAmount;
            ws.Cell(excelRow, 13).Value = (double)row.CessAmount;
            ws.Cell(excelRow, 14).Value = (double)row.InvoiceTotal;
            ws.Cell(excelRow, 15).Value = row.B2cClassification;
        }

        // ── Number formatting ──
        int lastRow = rows.Count > 0 ? rows.Count + 4 : 4;
        if (lastRow >= 5)
        {
            // Columns 8 and 10 to 14 get thousands separators, while column 9, the rate, gets
            // plain two decimals.
            ws.Range(5, 8, lastRow, 8).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 9, lastRow, 9).Style.NumberFormat.Format = "0.00";
            ws.Range(5, 10, lastRow, 14).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 1, lastRow, Headers.Length).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            ws.Range(5, 1, lastRow, Headers.Length).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
        }

        // ── Column widths ──
        for (int c = 1; c <= Headers.Length; c++)
        {
            // Auto-fitted widths are clamped to the range 12 to 35.
            ws.Column(c).AdjustToContents();
            if (ws.Column(c).Width < 12) ws.Column(c).Width = 12;
            if (ws.Column(c).Width > 35) ws.Column(c).Width = 35;
        }

        // ── Freeze header ──
        ws.SheetView.FreezeRows(4);

        // The workbook is saved to memory and returned as a byte array, and both disposables are
        // released when the method returns.
        using var ms = new MemoryStream();
        wb.SaveAs(ms);
        return ms.ToArray();
    }
}
