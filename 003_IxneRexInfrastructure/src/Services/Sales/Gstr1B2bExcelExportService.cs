/*
 * Builds a one-sheet B2B invoice workbook in memory and returns the saved file as bytes. Rows 1
 * and 2 hold a merged title and a branch and period line, row 4 holds the styled headers, and
 * invoice rows start at row 5. Each invoice gets one row for each distinct GST rate among its
 * items, or one zero-filled rate row when it has no items. Number formats and borders are applied
 * only when at least one data row exists. Columns are then sized and the top rows frozen.
 */
using ClosedXML.Excel;
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Infrastructure.Services.Sales;

public static class Gstr1B2bExcelExportService
{
    /// <summary>
    /// The header count sets the width of the merges, borders and column sizing, and the per-row
    /// writes for columns 1 to 11 follow this order.
    /// </summary>
    private static readonly string[] B2bHeaders =
    {
        "GSTIN/UIN of Recipient", "Invoice Number", "Invoice Date", "Invoice Value",
        "Place of Supply", "Reverse Charge", "Invoice Type", "E-Commerce GSTIN",
        "Rate", "Taxable Value", "Cess Amount"
    };

    public static byte[] ExportToExcel(List<Gstr1B2bInvoiceDto> invoices, string branchName, string periodFrom, string periodTo)
    {
        using var wb = new XLWorkbook();
        var ws = wb.AddWorksheet("b2b");

        ws.Cell(1, 1).Value = "GSTR-1 B2B Outward Supplies";
        ws.Range(1, 1, 1, B2bHeaders.Length).Merge();
        ws.Cell(1, 1).Style.Font.Bold = true;
        ws.Cell(1, 1).Style.Font.FontSize = 14;
        ws.Cell(1, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

        ws.Cell(2, 1).Value = $"Branch: {branchName}  |  Period: {periodFrom} to {periodTo}";
        ws.Range(2, 1, 2, B2bHeaders.Length).Merge();
        ws.Cell(2, 1).Style.Font.Italic = true;
        ws.Cell(2, 1).Style.Font.FontColor = XLColor.FromHtml("#555555");

        for (int i = 0; i < B2bHeaders.Length; i++)
        {
            var cell = ws.Cell(4, i + 1);
            cell.Value = B2bHeaders[i];
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#176d67");
            cell.Style.Font.FontColor = XLColor.White;
            cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        }

        // Next free sheet row. Every path below advances it once for each row it writes.
        int row = 5;
        foreach (var inv in invoices)
        {
            ws.Cell(row, 1).Value = inv.RecipientGstin;
            ws.Cell(row, 2).Value = inv.InvoiceNumber;
            ws.Cell(row, 3).Value = inv.InvoiceDate.ToString("dd-MM-yyyy");
            ws.Cell(row, 4).Value = inv.InvoiceValue;
            ws.Cell(row, 5).Value = inv.PlaceOfSupply;
            ws.Cell(row, 6).Value = inv.ReverseCharge;
            ws.Cell(row, 7).Value = inv.InvoiceType;
            ws.Cell(row, 8).Value = inv.ECommerceGstin ?? string.Empty;

            // A single item is written directly, with no grouping.
            if (inv.Items.Count == 1)
            {
                ws.Cell(row, 9).Value = (double)inv.Items[0].GstRate;
                ws.Cell(row, 10).Value = (double)inv.Items[0].TaxableValue;
                ws.Cell(row, 11).Value = (double)inv.Items[0].CessAmount;
                row++;
                continue;
            }

            if (inv.Items.Count > 1)
            {
                // Example: items at 18%, 5% and 18% with taxable values 100, 50 and 200 give two
                // rows. The 5% row shows 50 and the 18% row shows 300, in ascending rate order,
                // and only the first carries the invoice details.
                var rateGroups = inv.Items.GroupBy(i => i.GstRate).OrderBy(g => g.Key).ToList();
                bool first = true;
                foreach (var rg in rateGroups)
                {
                    decimal tv = rg.Sum(i => i.TaxableValue);
                    decimal cess = rg.Sum(i => i.CessAmount);

                    if (first)
                    {
                        ws.Cell(row, 1).Value = inv.RecipientGstin;
                        ws.Cell(row, 2).Value = inv.InvoiceNumber;
                        ws.Cell(row, 3).Value = inv.InvoiceDate.ToString("dd-MM-yyyy");
                        ws.Cell(row, 4).Value = inv.InvoiceValue;
                        ws.Cell(row, 5).Value = inv.PlaceOfSupply;
                        ws.Cell(row, 6).Value = inv.ReverseCharge;
                        ws.Cell(row, 7).Value = inv.InvoiceType;
                        ws.Cell(row, 8).Value = inv.ECommerceGstin ?? string.Empty;
                        first = false;
                    }
                    else
                    {
                        // Later rate rows leave columns 1 to 8 empty. All clears every option; the
                        // data type is no longer an option of its own.
                        ws.Range(row, 1, row, 8).Clear(XLClearOptions.All);
                    }

                    ws.Cell(row, 9).Value = (double)rg.Key;
                    ws.Cell(row, 10).Value = (double)tv;
                    ws.Cell(row, 11).Value = (double)cess;
                    row++;
                }
                continue;
            }

            // Reached only when the invoice has no items; the invoice details written above stay,
            // and the rate columns get zeros.
            ws.Cell(row, 9).Value = 0;
            ws.Cell(row, 10).Value = 0;
            ws.Cell(row, 11).Value = 0;
            row++;
        }

        // With an empty invoice list, row stays 5 and lastRow is 4, so the formatting block is
        // skipped.
        int lastRow = row - 1;
        if (lastRow >= 5)
        {
            ws.Range(5, 4, lastRow, 4).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 9, lastRow, 9).Style.NumberFormat.Format = "0.00";
            ws.Range(5, 10, lastRow, 11).Style.NumberFormat.Format = "#,##0.00";
            ws.Range(5, 1, lastRow, B2bHeaders.Length).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            ws.Range(5, 1, lastRow, B2bHeaders.Length).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
        }

        for (int c = 1; c <= B2bHeaders.Length; c++)
        {
            ws.Column(c).AdjustToContents();
            // Fitted widths are clamped to the range 12 to 40.
            if (ws.Column(c).Width < 12) ws.Column(c).Width = 12;
            if (ws.Column(c).Width > 40) ws.Column(c).Width = 40;
        }

        // Freezing four rows keeps the title and header rows visible while scrolling.
        ws.SheetView.FreezeRows(4);

        // ToArray copies the saved content before the stream is disposed at method exit.
        using var stream = new MemoryStream();
        wb.SaveAs(stream);
        return stream.ToArray();
    }
}
