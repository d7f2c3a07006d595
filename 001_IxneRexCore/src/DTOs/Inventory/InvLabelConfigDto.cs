/*
 * Describes a label sheet in millimetres: label size, labels per row, gaps and four margins, plus
 * orientation, symbol type and which text lines print.
 */
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// A branch's label layout and printed content, in millimetres; a new one carries the defaults of
/// InvLabelConfig.
/// </summary>
public class InvLabelConfigDto
{
    public long Id { get; set; }
    public string? PrinterName { get; set; }
    public string? PrinterType { get; set; }
    public string? PaperSize { get; set; }
    /// <summary>
    /// Sizes are decimal, so fractional millimetres such as 50.5 keep their exact value.
    /// </summary>
    public decimal LabelWidthMm { get; set; } = 50;
    public decimal LabelHeightMm { get; set; } = 30;
    public int LabelsPerRow { get; set; } = 2;
    public decimal HorizontalGapMm { get; set; } = 3;
    public decimal VerticalGapMm { get; set; } = 2;
    public decimal LeftMarginMm { get; set; } = 5;
    public decimal RightMarginMm { get; set; } = 5;
    public decimal TopMarginMm { get; set; } = 5;
    public decimal BottomMarginMm { get; set; } = 5;
    /// <summary>
    /// Orientation and SymbolType have no initializer, so a new instance takes each enum's zero
    /// value.
    /// </summary>
    public LabelOrientation Orientation { get; set; }
    public LabelSymbolType SymbolType { get; set; }
    /// <summary>
    /// PayloadIsTrackId and the four Show flags all default to true, so a new layout prints every
    /// line until one is switched off.
    /// </summary>
    public bool PayloadIsTrackId { get; set; } = true;
    public bool ShowProductName { get; set; } = true;
    public bool ShowProductCode { get; set; } = true;
    public bool ShowPurchaseRef { get; set; } = true;
    public bool ShowTrackId { get; set; } = true;
    public string? Remarks { get; set; }
}
