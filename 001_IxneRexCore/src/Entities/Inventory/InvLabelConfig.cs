/*
 * Stores per-branch label printing layout: label size and gaps in millimetres, margins, printer
 * details, orientation, labels per row, which fields to show, symbol type and payload choice.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvLabelConfig : BaseEntity
    {
        public long InvLabelConfigId { get; set; }

        public long BranchId { get; set; }

        /// <summary>
        /// Size, gap and margin defaults are all millimetres: a 50 x 30 label, 3 mm horizontal and
        /// 2 mm vertical gaps, and 5 mm on every margin.
        /// </summary>
        public decimal LabelWidthMm { get; set; } = 50;

        public decimal LabelHeightMm { get; set; } = 30;

        public string? PrinterName { get; set; }

        public string? PrinterType { get; set; }

        public string? PaperSize { get; set; }

        public LabelOrientation Orientation { get; set; }

        /// <summary>
        /// Defaults to two labels across each row.
        /// </summary>
        public int LabelsPerRow { get; set; } = 2;

        public decimal HorizontalGapMm { get; set; } = 3;

        public decimal VerticalGapMm { get; set; } = 2;

        public decimal LeftMarginMm { get; set; } = 5;

        public decimal RightMarginMm { get; set; } = 5;

        public decimal TopMarginMm { get; set; } = 5;

        public decimal BottomMarginMm { get; set; } = 5;

        /// <summary>
        /// All four field-visibility flags start true.
        /// </summary>
        public bool ShowProductName { get; set; } = true;

        public bool ShowProductCode { get; set; } = true;

        public bool ShowPurchaseRef { get; set; } = true;

        public bool ShowTrackId { get; set; } = true;

        public LabelSymbolType SymbolType { get; set; }

        /// <summary>
        /// Starts true; the flag name says the printed symbol encodes the TrackId, but only the
        /// default is set here.
        /// </summary>
        public bool PayloadIsTrackId { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
